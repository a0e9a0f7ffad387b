/*
 * Shop screen with player and stadium tabs whose option screens load into a sub screen manager,
 * created once after the entry animation. The more-coins button instantiates a coin-purchase
 * screen whose item presses come back to delegateFunction. That method turns buy buttons into
 * in-app product numbers and closes the coin screen on back. The back button and Escape return to
 * the screen named in userdata, close the sub screen manager and may reopen a stored pop-up.
 */
using UnityEngine;

public class ShopScreenGUIItemsManager : GUIItemsManager {

	public GameObject _SubscreenManagerPrefab;
	
	ScreenManager subScreenManager;
	bool createdSubScreen = false;
	
	GameObject bg;
	public GameObject[] objectPrefabArray;
	
	
	public GameObject SubScreenPrefab;
	 
	 public ScreenManager _subScreenManager;
	 public GameObject coinScreenObj;
	
	public GameObject moreCoinButton;
	
	 public GameObject _GoCoinStore;
	
	void Awake()
    {
		// Tab index 0 is used for the player tab and 1 for the stadium tab throughout this class,
		// matching this registration order.
		setAsTabButton("ShopPlayerButton");
		setAsTabButton("ShopStadiumButton");
		
        setTabButtonActive(0, true);
        setTabButtonActive(1, false);
    }
	void Start()
    {
        Init();
	
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty,null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
		
	 	// Defers CustomType by a short delay, so it runs after Start has returned.
	 	Invoke("CustomType",0.001f);
	}
	
	
	/// <summary>
	/// Only the Custom build types change the coin store object. It is hidden for Custom and
	/// CustomWithQuit and shown for CustomWithIAP, while the other types leave it as set in the
	/// scene.
	/// </summary>
	void CustomType()
	{
		switch (ExternalInterfaceHandler.Instance.BuildType) 
		{
		case eEXTERNAL_Build_Type.Free:
	
			break;
			
		case eEXTERNAL_Build_Type.FreeWithAlphonso:
	
			break;
		case eEXTERNAL_Build_Type.Premium:
		
			break;
			
		case eEXTERNAL_Build_Type.Custom:
			_GoCoinStore.SetActive(false);
			break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
			_GoCoinStore.SetActive(false);
			break;
			
		case eEXTERNAL_Build_Type.CustomWithIAP:
			_GoCoinStore.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Receives presses from the coin-purchase screen. The product numbers are not in coin order:
	/// 60000 coins maps to 6 and 75000 to 5.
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
			
					// Restores the main and first sub screen manager group before closing the coin
					// screen, then clears the delegate so the closed manager no longer calls back
					// here.
					string[] screenManagers = {"mainManager","subscreen1"};
					SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(screenManagers);
					_subScreenManager.closeScreenManager();		
					_subScreenManager.subScreenDelegate = null;

			}
			// Runs after every press, including names that match no branch.
			TextManager.instance.scoreUpdation();
	}
	public override void OnSelectedEvent(GUIItem item){
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
				//LOAD SCREENS BASSED ON SELECTED ITEM NAME.
				
					if(item.name=="ShopPlayerButton")				
								{
								subScreenManager.LoadScreen("ShopPlayerOptionScreen");
									setTabButtonActive(0, true);
        							setTabButtonActive(1, false);
								}
								else if(item.name=="ShopStadiumButton")				
								{	subScreenManager.LoadScreen("ShopStadiumOptionsScreen");
									setTabButtonActive(0, false);
        							setTabButtonActive(1, true);
								}
				else if(item.name=="shopmoreCoin")				
					{
						// The scroll camera is hidden while the coin screen is open.
						GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
						GameManager.instance.scrollCam.SetActive(false);
						coinScreenObj = Instantiate(SubScreenPrefab);
						_subScreenManager = coinScreenObj.GetComponent<ScreenManager>();
						_subScreenManager.subScreenDelegate=delegateFunction;
						// defaultScreen is assigned after Instantiate has already run the new
						// object's Awake, so it only matters if the manager reads it later.
						_subScreenManager.defaultScreen = "BuyMoreCoinsScreen";
						
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"BuyMoreCoins",null);
					}
					else if(item.name=="ShopBackButton")				
								{
								// Back only acts once the sub screen's current manager has settled
								// and userdata names a return screen. Clearing userdata after
								// LoadScreen makes a repeated press do nothing.
								if(subScreenManager.mcurGUIItemsManager.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
				          	{
									if(_screenManager.userdata!=string.Empty)
									{
				          			_screenManager.LoadScreen(_screenManager.userdata);
									_screenManager.userdata = string.Empty;
					          		subScreenManager.closeScreenManager();
										// A non-empty _sCallingPopUpScreen means a pop-up opened
										// the shop, so it is loaded again.
										if(GameManager.instance._sCallingPopUpScreen!=string.Empty){
											GameManager.instance.loadScreenPopUpScreenManager();
											Debug.Log(GameManager.instance._sCallingPopUpScreen);
										}
									if(GameObject.Find ("ShopScreen(Clone)")!=null){	
											GameObject.Find("ShopScreen(Clone)").SetActive(false);
									}
					          		}
							 	}
							
					}
			}
	}

    //this function is use to exit from screen when settled state by Update on escap key.
	public override void checkUserButtonInput ()
	{
		// Checks this manager's state and interaction flag rather than the sub screen's state,
		// unlike the back button.
		if(Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled && !itemManagerInteractionDisabled)
			{
				
				if(_screenManager.userdata!=string.Empty){
					_screenManager.LoadScreen(_screenManager.userdata);
					_screenManager.userdata = string.Empty;
					subScreenManager.closeScreenManager();
					if(GameManager.instance._sCallingPopUpScreen!=string.Empty){
					GameManager.instance.loadScreenPopUpScreenManager();
					Debug.Log(GameManager.instance._sCallingPopUpScreen);
					}
					if(GameObject.Find ("ShopScreen(Clone)")!=null){	
							GameObject.Find("ShopScreen(Clone)").SetActive(false);
					}
				}
			}
	}
	
	
    //this function is to create subscreen manager for this screen.
	public override void OnEntryAnimationCompleted()
    {
		GameManager.instance._gPlayerPaddle.SetActive(false);
		
        // The flag keeps a second entry-animation completion from creating another sub screen
        // manager.
        if (!createdSubScreen)
        {
            createSubScreen();
        }
    }

    void createSubScreen()
    {
        // Set before the prefab check, so a missing prefab is not retried and subScreenManager
        // stays null.
        createdSubScreen = true;
        if (_SubscreenManagerPrefab != null)
        {
            GameObject subScrnObj = Instantiate(_SubscreenManagerPrefab);
            subScreenManager = subScrnObj.GetComponent<ScreenManager>();
        }
    }
}
