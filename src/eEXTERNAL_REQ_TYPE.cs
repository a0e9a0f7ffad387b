/// <summary>
/// The requests the game sends to the phone's services.
/// </summary>
public enum eEXTERNAL_REQ_TYPE {
	InitExternalSDK,
	Initialize,
	SignIn,
	Hide_Banner_Ads,
	Show_Banner_Top_Ads,
	Show_FullScreen_Ads,
	InAppNonConsumable,     // id "1": remove the ads
	InAppConsumable,        // a coin pack, id "1" to "6"
	Send_Achievement,
	Show_Achievement,
	Send_Flurry,
	RateApplication,
	MicStatus,
	ApplicationQuit
}
