/*
 * Pause popup manager. On Awake it requests a full-screen ad and hides the resume, retry and menu
 * buttons; half a second later it shows resume and menu again, leaving retry hidden. Menu gives up
 * and goes home. The resume button restarts ball generation, and both it and Escape return to the
 * match screen chosen by the isADSRemoved flag, with gameStateType set to Resume. Restart and
 * change paddle store a return screen in userdata before loading the next screen.
 */
using UnityEngine;

public class PauseScreenGamePlayGUIItemManager : GUIItemsManager
{

    public GameObject _GoResumeButton, _GoRetryButton, _GoMenuButton, _GoChangeBat;

    // Use this for initialization
    void Awake()
    {
        
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "2", null);
        DisableButtons();

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        // The buttons stay hidden for 0.5 seconds after Awake; EnableButtons then restores resume
        // and menu only.
        Invoke("EnableButtons", 0.5f);
        Debug.Log("PauseScreenCalled");
    }

    void Start()
    {
        Init();
        CustomType();
    }

    void DisableButtons()
    {
        _GoResumeButton.SetActive(false);
        _GoRetryButton.SetActive(false);
        _GoMenuButton.SetActive(false);
    }
    void EnableButtons()
    {
        _GoResumeButton.SetActive(true);
        _GoRetryButton.SetActive(false);
        _GoMenuButton.SetActive(true);
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            if (item.name == "MenuButtonGame")
            {
                GameManager.instance.gameModeState(GameManager.gameState.GiveUp);

                _screenManager.LoadScreen("HomeScreenButton");

            }
            else if (item.name == "ResumeButtonGame")
            {
                // BallGeneration.instance is checked first, so resuming with no ball generator
                // still returns to the match.
                if (BallGeneration.instance)
                {
                    BallGeneration.instance.Resume();
                }
                
                string gameScreen = null;

                // isADSRemoved 1 picks GameAreaScreen and 0 picks GameAreaScreenAids; any other
                // stored value leaves gameScreen null.
                if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
                {
                    gameScreen = "GameAreaScreen";
                }
                else if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
                {
                    gameScreen = "GameAreaScreenAids";
                }

                _screenManager.LoadScreen(gameScreen);

                // Assigned directly. The match screen's actOnGameState then sees Resume and makes the
                // gameModeState(Resume) call itself.
                GameManager.instance.gameStateType = GameManager.gameState.Resume;
            }
            else if (item.name == "RestartButtonGame")
            {
                string gameScreen = null;

                if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
                {
                    gameScreen = "GameAreaScreen";
                }
                else if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 0)
                {
                    gameScreen = "GameAreaScreenAids";
                }

                // userdata holds the match screen, which PlayerVsAIScreen loads half a second
                // after its entry animation ends.
                _screenManager.userdata = gameScreen;
                _screenManager.LoadScreen("PlayerVsAIScreen");

                
                
                GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
            }
            else if (item.name == "ChangePaddleButton")
            {
                // The shop's back button and Escape load the screen in userdata, which brings the
                // player back to this pause screen.
                _screenManager.userdata = "PauseScreenGamePlay";

                _screenManager.LoadScreen("ShopScreen");
            }
            
        }
    }

    public override void checkUserButtonInput()
    {
        // Unlike the resume button, Escape does not call BallGeneration.Resume.
        if (Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            // Back to the game screen the resume button picks by the stored ad flag.
            _screenManager.LoadScreen(DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1 ? "GameAreaScreen" : "GameAreaScreenAids");
            GameManager.instance.gameStateType = GameManager.gameState.Resume;
        }
        else if (Input.GetKeyDown(KeyCode.Space) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
            // Space sets userdata to GameAreaScreen whatever the ad flag is, unlike the restart
            // button.
            _screenManager.userdata = "GameAreaScreen"; 
            GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
            _screenManager.LoadScreen("LoadingEvlatecScreen");
            _screenManager.RemoveAllPersistantGameObjects();

        }
    }

    /// <summary>
    /// Only CustomWithIAP changes anything here, by showing the change-paddle button.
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
