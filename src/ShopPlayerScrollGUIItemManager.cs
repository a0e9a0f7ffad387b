/*
 * Paddle shop in a scrolling page. Start labels each paddle's buy button from its status and shows
 * its cost, and a tap on PaddleBuyButtonN once settled calls getbuttonClick with index N-1.
 * getbuttonClick buys a locked paddle when coins suffice and selects an owned one. In builds other
 * than Custom or CustomWithQuit it opens a coin-purchase sub screen when coins run short, and taps
 * on that sub screen arrive through delegateFunction.
 */
using UnityEngine;

public class ShopPlayerScrollGUIItemManager : ScrollAndPaging {
	
	public GameObject SubScreenPrefab;
	public ScreenManager _subScreenManager;
	public GameObject coinScreenObj;

	public GUIItemText[] BuyButtonText;
	public GUIItemText[] requiredCoinText;
	// Use this for initialization
	void Start () 
	{
		InitScroll ();
		
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

		// The scroll camera is stored on GameManager here and looked up again just before the coin
		// screen hides it.
		GameManager.instance.scrollCam = GameObject.Find ("ScrollCamera(Clone)");
		// BuyButtonText and requiredCoinText are indexed by paddle, so each must hold at least
		// Paddle.Length entries. A locked paddle keeps the label set in the scene.
		for (int i=0; i<playerScript.instance.Paddle.Length; i++)
		{
			if(playerScript.instance.Paddle[i].batStatusType == playerScript.PaddleProperties.batStatus.purchased)
			{
				BuyButtonText[i].GetComponent<GUIText>().text="Select";
			}
			else if(playerScript.instance.Paddle[i].batStatusType ==playerScript.PaddleProperties.batStatus.active)
			{
				BuyButtonText[i].GetComponent<GUIText>().text = "Selected";
			}
			requiredCoinText[i].GetComponent<GUIText>().text=playerScript.instance.Paddle[i]._Cost+" Coins";
		}
	    
	} 

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if (item.name == "PaddleBuyButton1")
			{
				getbuttonClick(0);
			}
			else if (item.name == "PaddleBuyButton2")
			{
				getbuttonClick(1);
			}
			else if (item.name == "PaddleBuyButton3")
			{
				getbuttonClick(2);
			}
			else if (item.name == "PaddleBuyButton4")
			{
				getbuttonClick(3);
			}
			else if (item.name == "PaddleBuyButton5")
			{
				getbuttonClick(4);
			}
			else if (item.name == "PaddleBuyButton6")
			{
				getbuttonClick(5);
			}
			
		}
	}
	
	/// <summary>
	/// Receives taps from the coin sub screen created in getbuttonClick. Each coin pack name passes
	/// its InAppCalling argument exactly as written. The back button closes the sub screen and
	/// unhooks this handler.
	/// </summary>
	public void delegateFunction(GUIItem item)
	{
		Debug.Log ("----- In Derived class event handle : " + item.name);
		if (item.name == "BuyButton2000Coin")
		{
			GameManager.instance.InAppCalling(1);
		}
		else if (item.name == "BuyButton5000Coin")
		{
			GameManager.instance.InAppCalling(2);
		}
		else if (item.name == "BuyButton12000Coin")
		{
			GameManager.instance.InAppCalling(3);
		}
		else if (item.name == "BuyButton25000Coin")
		{
			GameManager.instance.InAppCalling(4);
		}
		else if (item.name == "BuyButton60000Coin")
		{
			GameManager.instance.InAppCalling(6);
		}
		else if (item.name == "BuyButton75000Coin")
		{
			GameManager.instance.InAppCalling(5);
		}
		else if (item.name == "BackButtonBuyCoin")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty , null);
			string[] _loadGUIItemGroup = { "mainManager","subscreen1"};
			SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(_loadGUIItemGroup);

			_subScreenManager.closeScreenManager();
			_subScreenManager.subScreenDelegate = null;
		}
		// This runs after any item, matched or not, so the coin display is refreshed after every
		// tap on the sub screen.
		TextManager.instance.scoreUpdation ();
	}
	
	void getbuttonClick(int i)
	{
		// In Custom and CustomWithQuit builds a paddle is bought here only when it is locked and
		// TotalCoin covers _Cost. Otherwise this branch changes nothing.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit)
		{
			if(playerScript.instance.Paddle[i].batStatusType==playerScript.PaddleProperties.batStatus.locked && playerScript.instance.TotalCoin>=playerScript.instance.Paddle[i]._Cost)
			{
				// Relabels whichever paddle is active as Select. This method does not change that
				// paddle's status.
				for(int j=0; j<playerScript.instance.Paddle.Length;j++)
				{
					if(playerScript.instance.Paddle[j].batStatusType==playerScript.PaddleProperties.batStatus.active)
					{
						BuyButtonText[j].GetComponent<GUIText>().text="Select";
					}
				}
				BuyButtonText[i].GetComponent<GUIText>().text="Selected";
				playerScript.instance.Paddle[i].batStatusType=playerScript.PaddleProperties.batStatus.active;
				// Example: with 500 coins and a cost of 300, TotalCoin drops to 200 before the
				// display is refreshed and the purchase is saved.
				playerScript.instance.TotalCoin-=playerScript.instance.Paddle[i]._Cost;
				TextManager.instance.scoreUpdation();
				playerScript.instance.savedPurchasedPaddle(i);
				playerScript.instance.activatePaddle(i);
					
			}
		} else
		{
			// In non-Custom builds a locked paddle is bought if affordable, and otherwise the coin
			// screen opens. An owned paddle is selected for free, and the active paddle fails both
			// checks, so nothing happens.
			if(playerScript.instance.Paddle[i].batStatusType==playerScript.PaddleProperties.batStatus.locked )
			{
				if(playerScript.instance.TotalCoin>=playerScript.instance.Paddle[i]._Cost)
				{
					for(int j=0; j<playerScript.instance.Paddle.Length;j++)
					{
						if(playerScript.instance.Paddle[j].batStatusType==playerScript.PaddleProperties.batStatus.active)
						{
							BuyButtonText[j].GetComponent<GUIText>().text="Select";
						}
					}
					BuyButtonText[i].GetComponent<GUIText>().text="Selected";
					playerScript.instance.Paddle[i].batStatusType=playerScript.PaddleProperties.batStatus.active;
					playerScript.instance.TotalCoin-=playerScript.instance.Paddle[i]._Cost;
					TextManager.instance.scoreUpdation();
					playerScript.instance.savedPurchasedPaddle(i);
					playerScript.instance.activatePaddle(i);
				}
				else
				{
					// Hides the scroll camera, then creates the coin screen from SubScreenPrefab.
					// Its ScreenManager is hooked to delegateFunction, with BuyMoreCoinsScreen as
					// the screen to open.
					GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
					GameManager.instance.scrollCam.SetActive(false);
					coinScreenObj = Instantiate(SubScreenPrefab);
					_subScreenManager = coinScreenObj.GetComponent<ScreenManager>();
					_subScreenManager.subScreenDelegate = delegateFunction;
					_subScreenManager.defaultScreen = "BuyMoreCoinsScreen";
				}
			}
			else if(playerScript.instance.Paddle[i].batStatusType==playerScript.PaddleProperties.batStatus.purchased)
			{
				for(int j=0; j<playerScript.instance.Paddle.Length;j++)
				{
					if(playerScript.instance.Paddle[j].batStatusType==playerScript.PaddleProperties.batStatus.active)
					{
						BuyButtonText[j].GetComponent<GUIText>().text="Select";
					}
				}
				BuyButtonText[i].GetComponent<GUIText>().text="Selected";
				// Selecting an owned paddle costs nothing and changes no stored status here. Only
				// the labels and activatePaddle are involved.
				playerScript.instance.activatePaddle(i);
			}
				
		}
		

		
		// In the Custom builds these checks follow the branch above and read the status as that
		// branch left it: a paddle still locked had too few coins, and that does nothing, so only
		// an owned paddle is selected here. The other builds were handled in full by their own branch.
		if((ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit) && playerScript.instance.Paddle[i].batStatusType!=playerScript.PaddleProperties.batStatus.locked)
		if(playerScript.instance.Paddle[i].batStatusType==playerScript.PaddleProperties.batStatus.locked ) 
		{
			if(playerScript.instance.TotalCoin>=playerScript.instance.Paddle[i]._Cost)
			{
				for(int j=0; j<playerScript.instance.Paddle.Length;j++)
				{
					if(playerScript.instance.Paddle[j].batStatusType==playerScript.PaddleProperties.batStatus.active)
					{
						BuyButtonText[j].GetComponent<GUIText>().text="Select";
					}
				}
				BuyButtonText[i].GetComponent<GUIText>().text="Selected";
				playerScript.instance.Paddle[i].batStatusType=playerScript.PaddleProperties.batStatus.active;
				playerScript.instance.TotalCoin-=playerScript.instance.Paddle[i]._Cost;
				TextManager.instance.scoreUpdation();
				playerScript.instance.savedPurchasedPaddle(i);
				playerScript.instance.activatePaddle(i);
			}
			else
			{
				GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
				GameManager.instance.scrollCam.SetActive(false);
				coinScreenObj = Instantiate(SubScreenPrefab);
				_subScreenManager = coinScreenObj.GetComponent<ScreenManager>();
				_subScreenManager.subScreenDelegate = delegateFunction;
				_subScreenManager.defaultScreen = "BuyMoreCoinsScreen";
			}
		}
		else if(playerScript.instance.Paddle[i].batStatusType==playerScript.PaddleProperties.batStatus.purchased)
		{
			for(int j=0; j<playerScript.instance.Paddle.Length;j++)
			{
				if(playerScript.instance.Paddle[j].batStatusType==playerScript.PaddleProperties.batStatus.active)
				{
					BuyButtonText[j].GetComponent<GUIText>().text="Select";
				}
			}
			BuyButtonText[i].GetComponent<GUIText>().text="Selected";
			// This is the same selection as in the non-Custom branch: the labels move and no coins
			// are charged.
			playerScript.instance.activatePaddle(i);
		}
	}
}
