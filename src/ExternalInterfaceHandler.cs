/// <summary>
/// The bridge to the phone's services (ads, purchases, sign-in, achievements, analytics, rating,
/// microphone opt-in, quit): each request goes to PhoneServices and its answer to the callback.
/// </summary>
public class ExternalInterfaceHandler {

	public delegate void RequestCallback(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result);

	static ExternalInterfaceHandler mInstance;

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new ExternalInterfaceHandler();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The edition the game runs as.
	/// </summary>
	public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Free;

	/// <summary>
	/// Whether full-screen ads may show when the game comes back from the background.
	/// </summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;

	bool mbMicOn;

	/// <summary>
	/// The microphone opt-in, as the last MicStatus request set it ("1" on, "0" off).
	/// </summary>
	public bool IsMicOn
	{
		get { return mbMicOn; }
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE requestType, string requestedID, RequestCallback callback)
	{
		string result = PhoneServices.Answer(requestType.ToString(), requestedID);
		if (requestType == eEXTERNAL_REQ_TYPE.MicStatus)
		{
			mbMicOn = requestedID == "1";
		}
		if (callback != null)
		{
			callback(requestType, requestedID, result);
		}
	}
}
