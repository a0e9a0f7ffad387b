/*
 * Tracks each challenger's status and stores it through DataSaveDevice as a string under
 * "challengerData.challengerstat" plus the array index: "0" for invincible, "1" for defeated and
 * "2" for firstTimeWin. On a first launch, Start writes the inspector statuses out; on later
 * launches it reads them back. setChallengerStatus moves the progression forward by one challenger
 * and sends achievement requests. Start depends on DataSaveDevice having set firstTime in its
 * Awake, which Unity runs before any Start.
 */
using UnityEngine;

public class ChallengerStatus : MonoBehaviour {

	[System.Serializable]
	public class challengerStatusData
	{
		public enum challengerStat
		{
			invincible,
			defeated,
			firstTimeWin,
		}
		public string AIName;

		public int _iSetValue;
		public int _iRewardCoinInvincible;
		public int _iRewardCoinDefeted;
		
		public challengerStat challengerstat;
	}
	public challengerStatusData[] challengerData;
	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static ChallengerStatus instance;


	public DataSaveDevice _dataSavedevice;
	/// <summary>
	/// Must be a valid index into challengerData before setChallengerStatus is called.
	/// </summary>
	public int _iselectedChallengerIndex;
	int michampionvalue;
	int challengerdefedCount;
	
	void Awake()
	{
		instance = this;
	}
	void Start () {

		// firstTime 0 means nothing is stored yet. The inspector values become the saved state,
		// and michampionvalue is reset to 0 so the ten-defeats achievement can still fire.
		if(_dataSavedevice.firstTime == 0)
		{
			for(int i = 0; i < challengerData.Length; i++)
			{
				if(challengerData[i].challengerstat == challengerStatusData.challengerStat.defeated)
				{
					_dataSavedevice.saveDataInDevice("challengerData.challengerstat"+ i, "1");
				}
				else if(challengerData[i].challengerstat == challengerStatusData.challengerStat.invincible)
				{
					_dataSavedevice.saveDataInDevice("challengerData.challengerstat"+ i, "0");
				}
				else if(challengerData[i].challengerstat == challengerStatusData.challengerStat.firstTimeWin)
				{
					_dataSavedevice.saveDataInDevice("challengerData.challengerstat"+ i, "2");
				}
			}
			_dataSavedevice.saveIntDataInDevice("michampionvalue", 0);
		}
		else if(_dataSavedevice.firstTime == 1)
		{
			// A stored value other than "0", "1" or "2" leaves that challenger's inspector status
			// in place. This includes a missing key, which reads back as an empty string.
			for(int i = 0; i < challengerData.Length; i++)
			{
				if(_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat"+ i) == "1")
				{
					challengerData[i].challengerstat = challengerStatusData.challengerStat.defeated;
				}
				else if(_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat"+ i) == "0")
				{
					challengerData[i].challengerstat = challengerStatusData.challengerStat.invincible;
				}
				else if(_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat"+ i) == "2")
				{
					challengerData[i].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
				}
			}
		}
	}
	
	public void setChallengerStatus()
	{
		challengerdefedCount = 0;
		// Only a firstTimeWin challenger advances the chain. For example, with 5 challengers and
		// index 2, challenger 2 becomes defeated ("1") and challenger 3 becomes firstTimeWin
		// ("2"). At the last index, no next challenger is touched.
		if(challengerData[_iselectedChallengerIndex].challengerstat == challengerStatusData.challengerStat.firstTimeWin)
		{
			int i = _iselectedChallengerIndex + 1;
			challengerData[_iselectedChallengerIndex].challengerstat = challengerStatusData.challengerStat.defeated;
			_dataSavedevice.saveDataInDevice("challengerData.challengerstat"+ _iselectedChallengerIndex, "1");
			if(i < challengerData.Length)
			{
				challengerData[i].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
				_dataSavedevice.saveDataInDevice("challengerData.challengerstat"+ i, "2");
			}
		}
        // Runs on every call, whatever the branch above did. The stored mifirsttimewin flag makes
        // achievement "2" go out only once per device.
        if(_dataSavedevice.getIntDataFromDevice("mifirsttimewin") != 1)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "2", null);
            _dataSavedevice.saveIntDataInDevice("mifirsttimewin", 1);
        }
		// Counts defeated challengers while michampionvalue is still 0. The stored value is reread
		// on each pass, so once the count reaches exactly 10 and achievement "7" is sent, the flag
		// turns to 1 and counting stops. With fewer than 10 defeated, nothing is sent.
		for(int i = 0; i < challengerData.Length; i++)
		{
			if(challengerData[i].challengerstat == challengerStatusData.challengerStat.defeated && _dataSavedevice.getIntDataFromDevice("michampionvalue") == 0)
			{
				challengerdefedCount = challengerdefedCount + 1;
				
				if(challengerdefedCount == 10)
				{
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "7", null);
					_dataSavedevice.saveIntDataInDevice("michampionvalue",1);
				}
			}
		}
	}
}
