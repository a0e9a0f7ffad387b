/*
 * Coin shop screen manager. On start it hides banner ads, switches the shared screen group to
 * subscreen2, publishes itself in the static instance and hides the remove-ads text when ads were
 * removed or the build type is not one of the two free types. The back button or Escape load the
 * screen name stored in the screen manager's userdata, close the shop's sub screen manager and, if
 * a popup opened the shop, reload that popup. When no screen is stored, Escape instead re-enables
 * input on both screen managers and destroys this object.
 */
using UnityEngine;

public class BuyMoreCoinScreenGUIItemManager : GUIItemsManager
{

    private ScreenManager subScreenManager;
    public GameObject removeadsText;

    /// <summary>
    /// Set near the end of Start, so it stays null until this screen's Start has run.
    /// </summary>
    public static BuyMoreCoinScreenGUIItemManager instance;

    // Use this for initialization
    void Start()
    {
        Init();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
        string[] scrnLoadArry = new string[1];
        scrnLoadArry[0] = "subscreen2";
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(scrnLoadArry);


        if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
        {
            removeadsText.SetActive(false);
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        instance = this;
        // The shop's own sub screen manager, which back and Escape close when they return to the
        // screen in userdata.
        subScreenManager = GameObject.Find("subScreenManagerShop(Clone)").GetComponent<ScreenManager>();
        // Schedules CustomType after 0.001 seconds instead of calling it directly, so the
        // build-type check runs on a later update than Start.
        Invoke("CustomType",0.001f);
    }

    void CustomType()
    {
        // The two free build types keep the remove-ads text as Start left it; every other listed
        // build type hides it.
        switch (ExternalInterfaceHandler.Instance.BuildType)
        {
            case eEXTERNAL_Build_Type.Free:
                break;
            case eEXTERNAL_Build_Type.FreeWithAlphonso:
                break;
            case eEXTERNAL_Build_Type.Premium:
                removeadsText.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.Custom:
                removeadsText.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.CustomWithQuit:
                removeadsText.SetActive(false);
                break;
            case eEXTERNAL_Build_Type.CustomWithIAP:
                removeadsText.SetActive(false);
                break;           
        }
    }

    public override void OnSelectedEvent(GUIItem item)
    {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			// A registered subScreenDelegate takes every selection, so the back button is handled
			// here only when none is set.
			if (_screenManager.subScreenDelegate != null)
			{
				_screenManager.subScreenDelegate(item);
			}
			else if (item.name == "BackButtonBuyCoin"  && (subScreenManager.mcurGUIItemsManager.meState == eGUI_ITEMS_MANAGER_STATE.Settled) && (_screenManager.userdata != string.Empty))
			{
                // Back acts only when the shop's sub screen manager has settled and a return
                // screen is stored; userdata is cleared after loading so a later back does not
                // reuse it.
                _screenManager.LoadScreen(_screenManager.userdata);
                _screenManager.userdata = string.Empty;
                subScreenManager.closeScreenManager();
				// A non-empty _sCallingPopUpScreen means a popup such as the lose screen opened
				// the shop, so that popup's screen manager is loaded again.
				if (GameManager.instance._sCallingPopUpScreen != string.Empty) 
					{
						GameManager.instance.loadScreenPopUpScreenManager();
						Debug.Log (GameManager.instance._sCallingPopUpScreen);
				}
			}
		}
    }

    public override void OnExitAnimationCompleted()
    {

        // Looks the scroll camera up by its clone name when GameManager holds no reference, and
        // caches it before turning it back on.
        if (GameManager.instance.scrollCam == null)
        {
            GameManager.instance.scrollCam = GameObject.Find("ScrollCamera(Clone)");
        }
        GameManager.instance.scrollCam.SetActive(true);


        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
    }

    public override void checkUserButtonInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if (_screenManager.userdata != string.Empty) 
			{
				_screenManager.LoadScreen (_screenManager.userdata);
				_screenManager.userdata = string.Empty;
				subScreenManager.closeScreenManager ();
				if (GameManager.instance._sCallingPopUpScreen != string.Empty) 
				{
					GameManager.instance.loadScreenPopUpScreenManager ();
					Debug.Log (GameManager.instance._sCallingPopUpScreen);
				}
			} else {
				// With no stored return screen there is nothing to load, so input is re-enabled on
				// the main and shop screen managers, the scroll camera is shown and this object is
				// destroyed.
				GameObject.Find ("ScreenManager").GetComponent<ScreenManager> ().EnableInput ();
				GameObject.Find ("subScreenManagerShop(Clone)").GetComponent<ScreenManager> ().EnableInput();
				GameManager.instance.scrollCam.SetActive (true);
                Destroy(this.gameObject);

			}
		}
    }

    public void disableRemoveAdsText()
    {
        removeadsText.SetActive(false);
    }
}
