/*
 * Start-up scene script. It initialises the external SDK and hides ads at once, then after three
 * seconds sends initialize and sign-in requests, and it loads scene index 1 when the sign-in
 * callback fires, whatever status that callback reports.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    // Use this for initialization

    void Start()
    {       

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);

        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        Invoke("LoadGamePlay", 3);

    }

    void LoadGamePlay()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);

        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn, string.Empty, SignInCallBack);
    }

    void SignInCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
        Application.LoadLevel(1);
    }
}
