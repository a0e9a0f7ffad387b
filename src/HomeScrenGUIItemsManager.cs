/*
 * Main menu manager. On start it destroys leftover win and lose screens, hides banner ads, uses
 * the player's image for all three avatar button states, starts the menu music and shows the
 * remove-ads button unless the RemoveAdsButton pref is 1. After Init, CustomType hides buttons and
 * changes their entry-animation end heights to suit the build type. Selections either load other
 * screens, mostly clearing _sCallingPopUpScreen, or send purchase, achievement and quit requests.
 * A successful purchase callback hides the remove-ads button and stores the flag.
 */
using UnityEngine;


public class HomeScrenGUIItemsManager : GUIItemsManager
{
    public delegate void callBackOnExitAnimation();


    public GameObject[] objectPrefabArray;
    public callBackOnExitAnimation mCallBack;
    public AudioClip guiSound;

    private GameObject bg;

    public GameObject RemoveAds,_GoAchievement,_GoAchievementText, ReturnToMenu, Shop, play, playtext, StoreText, settings, settingstext;
    public GUIItemButton playerAvtar;
    // Use this for initialization
    void Start()
    {
        Destroy(GameObject.Find("LoseScreen(Clone)"));
        Destroy(GameObject.Find("WinScreen(Clone)"));
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

        playerAvtar.GetComponent<GUITexture>().texture = playerScript.instance._tPlayerImage;
        // The as casts give null when the player image is not a Texture2D.
        playerAvtar._texNormalState= playerScript.instance._tPlayerImage as Texture2D;
        playerAvtar._texSelectedState= playerScript.instance._tPlayerImage as Texture2D;
        playerAvtar._texHoverState = playerScript.instance._tPlayerImage as Texture2D;
        SoundManager.Instance.PlayBGMusic("Table Tennis Menu Tune");
        // PlayerPrefs.GetInt returns 0 for a missing key, so the button shows until a purchase has
        // stored 1.
        if(PlayerPrefs.GetInt("RemoveAdsButton") == 1)
        {
            RemoveAds.SetActive(false); 
        }
        else
        {
            RemoveAds.SetActive(true);
        } 
        Init();
        // CustomType runs after the RemoveAds choice above, so for build types that hide that
        // button the pref no longer matters.
        CustomType(); 
}

    private void CustomType()
    {
        // The y values are MenuItemEntryAnim end positions; each layout gives a button and its
        // text label the same height so they stay aligned when other buttons are hidden. The two
        // free build types only hide the quit button.
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
            case eEXTERNAL_Build_Type.Free:
                ReturnToMenu.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.FreeWithAlphonso:
                ReturnToMenu.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.Premium:
                RemoveAds.SetActive(false);
                ReturnToMenu.SetActive(false);
                _GoAchievement.GetComponent<MenuItemEntryAnim>()._EndPos.y= 0.18f;
                _GoAchievementText.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.18f;

                Shop.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.5f;
                StoreText.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.5f;

                settings.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.33f;
                settingstext.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.33f;
                break;
            case eEXTERNAL_Build_Type.Custom:
                RemoveAds.SetActive(false);
                _GoAchievement.SetActive(false);
                _GoAchievementText.SetActive(false);
                Shop.SetActive(false);
                StoreText.SetActive(false);
                ReturnToMenu.SetActive(false);

                play.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.54f;
                playtext.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.54f;
                settings.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.32f;
                settingstext.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.32f;
                break;
            case eEXTERNAL_Build_Type.CustomWithQuit:
                RemoveAds.SetActive(false);
                _GoAchievement.SetActive(false);
                _GoAchievementText.SetActive(false);
                Shop.SetActive(false);
                StoreText.SetActive(false);
                ReturnToMenu.SetActive(true);
                break;
            // CustomWithIAP keeps the shop but drops remove-ads and achievements, so the shop and
            // settings rows get new heights.
            case eEXTERNAL_Build_Type.CustomWithIAP:
                Shop.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.43f;
                StoreText.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.43f;

                settings.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.22f;
                settingstext.GetComponent<MenuItemEntryAnim>()._EndPos.y = 0.22f;

                RemoveAds.SetActive(false);
                _GoAchievement.SetActive(false);
                _GoAchievementText.SetActive(false);
                Shop.SetActive(true);
                StoreText.SetActive(true);
                ReturnToMenu.SetActive(false);
                break;
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if( item.name == "Tournament")
			{
                _screenManager.LoadScreen("TournamentListScreen");
            }
            else if (item.name == "Play")
			{
				 _screenManager.LoadScreen("ChallengeScreen");
				 GameManager.instance._sCallingPopUpScreen=string.Empty;
			} 
			 else if ( item.name == "Shop" )
			 {
                // Storing HomeScreenButton in userdata lets the shop's back handling load the home
                // screen again.
                _screenManager.userdata="HomeScreenButton";
				 GameManager.instance._sCallingPopUpScreen=string.Empty;
				 _screenManager.LoadScreen("ShopScreen");
			} 
			else if (item.name == "AvtarButton")
			{
				 _screenManager.LoadScreen("AvatarSelectionScreen");
				 GameManager.instance._sCallingPopUpScreen=string.Empty;
			 } 
			 else if ( item.name == "Setting" )
			 {
                // Only the Free build type gets a separate settings screen; every other type uses
                // SettingScreen.
                if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Free)
                {
                    _screenManager.LoadScreen("SettingScreenForAlphasoo");
                    GameManager.instance._sCallingPopUpScreen = string.Empty;
                }
                else
                {
                    _screenManager.LoadScreen("SettingScreen");
                    GameManager.instance._sCallingPopUpScreen = string.Empty;
                }
               		} 
            else if(item.name =="RemoveAdsButton" )
            {
                // Requests non-consumable purchase "1"; ReceivedStatus matches that ID when the
                // result arrives.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", ReceivedStatus);

            }
            else if (item.name == "Achievement")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement, string.Empty, null);
            }
            else if (item.name == "Return To Menu")
            {
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
            }


        }
    }

    public override void OnExitAnimationCompleted()
    {
        // Puts the state back to Settled after the exit animation; OnSelectedEvent ignores
        // selections in any other state.
        meState = eGUI_ITEMS_MANAGER_STATE.Settled;
    }

    public override void OnEntryAnimationCompleted()
    {
        // Resets the state to None so the match screen's actOnGameState takes its None branch and
        // starts ball generation.
        GameManager.instance.setGameState(GameManager.gameState.None);
    }

    /// <summary>
    /// Only a result of exactly "true" counts. For purchase "1" it hides the button and writes the
    /// RemoveAdsButton pref that Start reads next time, and other request types and IDs are
    /// ignored.
    /// </summary>
    private void ReceivedStatus(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
    {
        Debug.Log("request type------>" + requestType);

        if (result == "true")
        {

            switch (requestType)
            {
                case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                    {
                        switch (requestedID)
                        {
                            case "1":
                                RemoveAds.SetActive(false);
                                PlayerPrefs.SetInt("RemoveAdsButton", 1);
                                break;
                        }
                    }
                    break;
            }

        }


    }
}
