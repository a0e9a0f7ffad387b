/*
 * Stadium page of a scrolling shop list handling one purchasable stadium. Start sets the buy,
 * select and selected buttons from GameManager flags. Buying deducts coins when the total is
 * enough, or otherwise opens the coin-purchase screen, whose presses come back to
 * delegateFunction. Selecting adds the stadium scene and hides the first stadium.
 */
using UnityEngine;


public class shopStadiumScrollGUIItemsManager : ScrollAndPaging {

	 public GameObject SubScreenPrefab;
	 
	 public ScreenManager _subScreenManager;
	 public GameObject coinScreenObj;
	 public GUIText _stadium2txt;
	 
	 public GameObject BuyButtonStadium2;
	public GameObject SelecteButtonStadium2;
	public GameObject selectedButtonStadium2;

	void Start () {
		InitScroll();
		
		// With checksceneloaded2 at 1, only the buy button is hidden. Otherwise buy shows and both
		// select buttons hide. stadiumActiveValue 1 then forces the selected state, so 0 and 1
		// show buy and selected together.
		if(GameManager.instance.checksceneloaded2==1)
		{
			BuyButtonStadium2.SetActive(false);
		}
		else
		{
			BuyButtonStadium2.SetActive(true);
			SelecteButtonStadium2.SetActive(false);
			selectedButtonStadium2.SetActive(false);
		}
		if(GameManager.instance.stadiumActiveValue ==1)
		{
			SelecteButtonStadium2.SetActive(false);
			selectedButtonStadium2.SetActive(true);
		}
	 	
  		_stadium2txt.text = "Staples Arena - With the finest \nquality of indoor stadium, \nexperience the best and only \nthe best at Staples.";
	}
	public override void OnSelectedEvent(GUIItem item){
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name=="BuyButtonStadium2")				
								{
									// With 5000 coins and a requirement of 3000, 2000 remain and
									// select appears. With 2000 coins, the coin screen opens
									// instead.
									if(playerScript.instance.TotalCoin>=GameManager.instance.shopStadium2CoinReq)
									{
									playerScript.instance.TotalCoin-=GameManager.instance.shopStadium2CoinReq;
									TextManager.instance.scoreUpdation();
									SelecteButtonStadium2.SetActive(true);
									BuyButtonStadium2.SetActive(false);
								}
								else{
									
									GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
									// The scroll camera stays hidden until the coin screen's back
									// button re-enables it.
									GameManager.instance.scrollCam.SetActive(false);
									coinScreenObj = Instantiate(SubScreenPrefab);
									_subScreenManager = coinScreenObj.GetComponent<ScreenManager>();
									_subScreenManager.subScreenDelegate=delegateFunction;
									_subScreenManager.defaultScreen = "BuyMoreCoinsScreen";
										ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"BuyMoreCoins",null);
									}
					
								}
								else if(item.name=="SelectButtonStadium2")				
								{
										// Additive loading keeps the current scene.
										// stadiumActiveValue 1 makes Start show the selected
										// button next time.
										Application.LoadLevelAdditive("Stadium2Scene");
										gameComponent.instance.stadium[0].SetActive(false);
										SelecteButtonStadium2.SetActive(false);
										selectedButtonStadium2.SetActive(true);
										GameManager.instance.stadiumActiveValue =1;
										Debug.Log("here");
								}
	
		}
	}
	
	/// <summary>
	/// Same product mapping as the shop screen: 60000 coins calls 6 and 75000 calls 5.
	/// </summary>
	public void delegateFunction(GUIItem item){
		
	  if(item.name=="BuyButton2000Coin")
	  	{
				GameManager.instance.InAppCalling(1);
		}
		else if(item.name=="BuyButton5000Coin")
	  	{
			GameManager.instance.InAppCalling(2);
		}
		
		else if(item.name=="BuyButton12000Coin")
	  	{
			GameManager.instance.InAppCalling(3);
			
		}
		else if(item.name=="BuyButton25000Coin")
	  	{
			GameManager.instance.InAppCalling(4);
			}
			else if(item.name=="BuyButton60000Coin")
	  	{
				GameManager.instance.InAppCalling(6);
		}
			else if(item.name=="BuyButton75000Coin")
	  	{
				GameManager.instance.InAppCalling(5);
		}
		else if(item.name=="BackButtonBuyCoin")
			{	
			
					string[] screenManagers = {"mainManager","subscreen1"};
					SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(screenManagers);
					_subScreenManager.closeScreenManager();		
					_subScreenManager.subScreenDelegate = null;
					// Looks the camera up again when the stored reference is null, because the
					// back branch needs it to re-enable the camera.
					if(GameManager.instance.scrollCam==null){
					GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
					}
					GameManager.instance.scrollCam.SetActive(true);
			}

	}
}
