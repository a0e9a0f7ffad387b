/*
 * Lose popup manager. On Awake it requests a full-screen ad and marks the game state as a rematch;
 * on Start it sends a rate-app request, switches the shared group to ScorePopManager and hides the
 * player's paddle. Menu or Escape give up and load the home screen. Restart and change-paddle
 * request a screen through GameManager and then animate this popup out, destroying it from the
 * exit callback. When the exit animation completes, the shared group is handed back to
 * mainManager.
 */
using UnityEngine;

public class LoseScreenGUIItemsManager : GUIItemsManager
{

    public GameObject _GoMenuButton, _GoRetryButton, _GoChangeBat;
    private GUIItemsManager _manager;


    // Use this for initialization
    void Awake()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
    }

    void Start()
    {


        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
        string[] scrnLoadArry = new string[1];
        scrnLoadArry[0] = "ScorePopManager";
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(scrnLoadArry);
        GameManager.instance._gPlayerPaddle.SetActive(false);

        CustomType();
    }

    void DisableButtons()
    {
        _GoMenuButton.SetActive(false);
        _GoRetryButton.SetActive(false);
        _GoChangeBat.SetActive(false);
    }

    void Enablebuttons()
    {
        _GoMenuButton.SetActive(true);
        _GoRetryButton.SetActive(true);
        _GoChangeBat.SetActive(true);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            Debug.Log("----- In Derived class event handle : " + item.name);

            if (item.name == "MenuButtonGame")
            {
                GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
                GameManager.instance.loadScreenMainScreenManager("HomeScreenButton", string.Empty);
            }
            else if (item.name == "RestartButtonGame")
            {
                ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

                string gameScreen = null;

                // isADSRemoved picks the match screen: 1 gives GameAreaScreen, 0 gives
                // GameAreaScreenAids, and any other value leaves gameScreen null.
                if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
                {
                    gameScreen = "GameAreaScreen";
                }
                else if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
                {
                    gameScreen = "GameAreaScreenAids";
                }

                GameManager.instance.loadScreenMainScreenManager("PlayerVsAIScreen", gameScreen);

                GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
                // The popup starts its own exit only after the next screen has been requested, and
                // it is destroyed from the exit callback.
                InitiateAutoCloseScreen();
            }
            else if (item.name == "ChangePaddleButton")
            {
                GameManager.instance.loadScreenMainScreenManager("ShopScreen", null);
                // Set after the shop is requested; the shop's back handling reloads the popup
                // screen manager whenever this is non-empty.
                GameManager.instance._sCallingPopUpScreen = "LoseScreen";
                InitiateAutoCloseScreen();
            }

        }
    }

    void InitiateAutoCloseScreen()
    { 
        // Fetches this same component from its own GameObject, registers the destroy callback and
        // then sets State to Exiting.
        _manager = gameObject.GetComponent<LoseScreenGUIItemsManager>();
        _manager.onExitCompleteCallBack = managerExitCallBack;
        _manager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
    }

    void managerExitCallBack()
    {
        Destroy(this.gameObject);
     
    }
    public override void OnExitAnimationCompleted()
    {
        // Hands the shared screen group back to mainManager once this popup has animated out.
        string[] scrnLoadArry = new string[1];
        scrnLoadArry[0] = "mainManager";
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(scrnLoadArry);
    }

    public override void checkUserButtonInput()
    {
        // Escape works in any manager state, unlike the buttons, which need Settled.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
            GameManager.instance.loadScreenMainScreenManager("HomeScreenButton", string.Empty);

        }
    }

    /// <summary>
    /// Only CustomWithIAP changes anything: it shows the change-paddle button, and other build
    /// types leave it as the scene set it.
    /// </summary>
    private void CustomType()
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
                break;
            case eEXTERNAL_Build_Type.CustomWithQuit:
                break;
            case eEXTERNAL_Build_Type.CustomWithIAP:
                _GoChangeBat.SetActive(true);
                break;
        }
    }

}
