/*
 * Win screen shown after a match. Awake hides the menu and retry buttons and requests a
 * full-screen ad. Start credits the reward coins for the selected challenger's status, saves them
 * and shows the buttons half a second later. Menu gives up and goes home, and retry reloads the
 * match against the AI. Both then switch this manager to Exiting so its object is destroyed when
 * the exit finishes.
 */
using UnityEngine;

public class WinScreenGUIItemsManager : GUIItemsManager {
	public GameObject _GoMenuButton;
	public GameObject _GoRetryButton;
	GUIItemsManager _manager;
	
	public GUIText  rewardCoinText;
	
	void Awake()
    {
        // Hidden in Awake so they cannot be pressed before Enablebuttons runs 0.5 s after Start.
        DisableButtons();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"3",null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Activate;
		
    }
	void Start()
    {
        Init();
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication,string.Empty,null);
		
        // Only ScorePopManager is active while this screen shows. OnExitAnimationCompleted
        // restores mainManager.
        string[] screenManagers = { "ScorePopManager" };
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(screenManagers);

        // The status is read here, before OnEntryAnimationCompleted calls setChallengerStatus.
        // firstTimeWin credits _iRewardCoinInvincible and defeated credits _iRewardCoinDefeted.
        // Any other status adds no coins and leaves the text unchanged.
        if (ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin)
        {
                rewardCoinText.text = ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex]._iRewardCoinInvincible.ToString();
                playerScript.instance.TotalCoin += ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex]._iRewardCoinInvincible;
        }
        else if (ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.defeated)
        {
                rewardCoinText.text = ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex]._iRewardCoinDefeted.ToString();
                playerScript.instance.TotalCoin += ChallengerStatus.instance.challengerData[ChallengerStatus.instance._iselectedChallengerIndex]._iRewardCoinDefeted;
        }

        // The coin total is saved whichever branch ran.
        playerScript.instance.savingCoinValue();

       
		GameManager.instance._gPlayerPaddle.SetActive(false);
		
		Invoke("Enablebuttons",0.5f);
	}
	
	
	
	void DisableButtons()
	{
		_GoMenuButton.SetActive(false); 
		_GoRetryButton.SetActive(false); 
	}
	void Enablebuttons()
	{
		_GoMenuButton.SetActive(true); 
		_GoRetryButton.SetActive(true); 
	}
	
	public override void OnSelectedEvent(GUIItem item){
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : "+item.name);
				//LOAD SCREENS BASSED ON SELECTED ITEM NAME.
				if(item.name=="MenuButtonGame")
				{
					GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
                    GameManager.instance.loadScreenMainScreenManager("HomeScreenButton",string.Empty);
					InitiateAutoCloseScreen();
				}
				else if(item.name=="RestartButtonGame"){
					// Retry picks the game area screen from the stored isADSRemoved flag: 1 gives
					// GameAreaScreen and 0 gives GameAreaScreenAids. Any other value leaves
					// gameScreen null.
					string gameScreen=null;
						if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved")==1){
							 gameScreen ="GameAreaScreen";
						}
						else if(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved")==0){
							gameScreen ="GameAreaScreenAids";
						}
						
			
					// The screen load is started first, then this screen's exit, then the rematch
					// state, and the background ads are switched off last.
					GameManager.instance.loadScreenMainScreenManager("PlayerVsAIScreen",gameScreen);
					
					InitiateAutoCloseScreen();
					GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
					
					ExternalInterfaceHandler.Instance.ExternalBackGroundAds =eEXTERNAL_BackGround_FullAds.Deactivate;
				}
		}
	}
	
	void InitiateAutoCloseScreen()
    {
		// Sets the callback before the state, so the exit completion finds managerExitCallBack
		// already in place.
		_manager = this.gameObject.GetComponent<WinScreenGUIItemsManager>();
		_manager.onExitCompleteCallBack = managerExitCallBack;
		_manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	void managerExitCallBack(){
		// Destroys the whole win screen object, not only this component.
		Destroy(gameObject);
	}
	
	public override void OnExitAnimationCompleted()
    {
		string[] screenManagers = {"mainManager"};
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(screenManagers);
	}
	
	
	public override void OnEntryAnimationCompleted()
    {
        ChallengerStatus.instance.setChallengerStatus();
    }
	
	
	#region Overriden Functions
    //this function is use to exit from screen by Update on escap key.
	public override void checkUserButtonInput ()
	{
		// Escape acts in any manager state and runs give-up and home load without switching this
		// manager to Exiting.
		if(Input.GetKeyDown(KeyCode.Escape))
			{
					GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
                    GameManager.instance.loadScreenMainScreenManager("HomeScreenButton",string.Empty);
			}
	}
    #endregion
}
