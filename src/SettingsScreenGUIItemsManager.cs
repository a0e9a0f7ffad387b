/*
 * Settings screen in which each button name maps to one action. Actions include muting a source
 * through its volume and storing the choice in PlayerPrefs, or asking the external interface to
 * turn the mic on or off. In Custom builds the opt-out buttons are refreshed from the mic state
 * every half second, and they are also refreshed whenever a mic request's callback fires.
 */
using UnityEngine;

public class SettingsScreenGUIItemsManager : GUIItemsManager 
{
	public GameObject _OptOutOn;
	public GameObject _OptOutoff;
	void Start () 
	{
		Init ();
	
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			InvokeRepeating ("SetMicButtonStatus", 0f, 0.5f);
		}

		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);

	}
	
	public override void OnSelectedEvent(GUIItem item)
	{	

		if(item.name == "BackButton")
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
		else if(item.name == "Sound_0")
		{
			// Key "Sound" holds 1 while the MusicBox source is muted and 0 while it plays. Key
			// "Music" does the same for SoundFXBox.
			PlayerPrefs.SetInt("Sound", 1);
			GameObject.Find("MusicBox").GetComponent<AudioSource>().volume=0;
		}
		else if(item.name == "Sound_1")
		{
			PlayerPrefs.SetInt("Sound", 0);
			GameObject.Find("MusicBox").GetComponent<AudioSource>().volume=1;
		}
		
		else if(item.name == "Sfx_0")
		{
			PlayerPrefs.SetInt("Music", 1);
			GameObject.Find("SoundFXBox").GetComponent<AudioSource>().volume=0;
		}
		else if(item.name == "Sfx_1")
		{
			PlayerPrefs.SetInt("Music", 0);
			GameObject.Find("SoundFXBox").GetComponent<AudioSource>().volume=1;
		}
		else if(item.name == "OptoutOn")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "1", MicCallback);		
		}
		else if(item.name == "OptoutOff")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "0", MicCallback);		
		}
		else if(item.name == "Privacy Policy")
		{
			Application.OpenURL("http://studio.example/privacy-policy/");
		}
		
	}
	
	public override void checkUserButtonInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
	}

		
	void MicCallback(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		SetMicButtonStatus ();
	}

	void SetMicButtonStatus()
	{
		// When the mic is on, the off button is shown and the on button hidden, so only the
		// opposite choice can be tapped.
		bool micStatus = ExternalInterfaceHandler.Instance.IsMicOn;
		if(micStatus == true)
		{
			_OptOutoff.SetActive(true);
			_OptOutOn.SetActive(false);
		}
		else
		{
			_OptOutoff.SetActive(false);
			_OptOutOn.SetActive(true);
		}
	}
	
}
