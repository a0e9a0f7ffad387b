using UnityEngine;

/// <summary>
/// Challenger list opened by Play on the home screen. Items "Challenger0".."ChallengerN" stand for
/// ChallengerStatus's challengers by index; items without a challenger are hidden. A challenger that
/// isn't invincible is picked: its opponent is generated and the loading screen leads to the match.
/// </summary>
public class ChallengeScreenGUIItemsManager : GUIItemsManager
{
	public GUIItemButton[] challengerButtons;
	public GUIText[] challengerTexts;

	void Start()
	{
		ChallengerStatus.challengerStatusData[] data = ChallengerStatus.instance.challengerData;
		for (int i = 0; i < challengerButtons.Length; i++)
		{
			if (i >= data.Length)
			{
				challengerButtons[i].gameObject.SetActive(false);
				challengerTexts[i].gameObject.SetActive(false);
				continue;
			}
			challengerTexts[i].text = data[i].AIName + "\n" + statusText(data[i].challengerstat);
			// The portrait of the challenger's profile, in every state of the button.
			for (int j = 0; j < AIManager.instance.AI.Length; j++)
			{
				if (AIManager.instance.AI[j].AIname == data[i].AIName && AIManager.instance.AI[j].AIpic is Texture2D)
				{
					Texture2D pic = (Texture2D)AIManager.instance.AI[j].AIpic;
					challengerButtons[i].GetComponent<GUITexture>().texture = pic;
					challengerButtons[i]._texNormalState = pic;
					challengerButtons[i]._texSelectedState = pic;
					challengerButtons[i]._texHoverState = pic;
				}
			}
		}
		Init();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}

	string statusText(ChallengerStatus.challengerStatusData.challengerStat stat)
	{
		switch (stat)
		{
			case ChallengerStatus.challengerStatusData.challengerStat.invincible:
				return "LOCKED";
			case ChallengerStatus.challengerStatusData.challengerStat.defeated:
				return "DEFEATED";
			default:
				return "CHALLENGE";
		}
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			return;
		}
		int index;
		if (item.name == "BackButton")
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
		else if (item.name.StartsWith("Challenger") && int.TryParse(item.name.Substring("Challenger".Length), out index))
		{
			ChallengerStatus.challengerStatusData[] data = ChallengerStatus.instance.challengerData;
			// Extra items and invincible challengers do nothing.
			if (index >= data.Length || data[index].challengerstat == ChallengerStatus.challengerStatusData.challengerStat.invincible)
			{
				return;
			}
			ChallengerStatus.instance._iselectedChallengerIndex = index;
			AIManager.instance.generateAI(data[index].AIName);
			// The loading screen goes on to the versus screen, which loads the match screen named here.
			if (DataSaveDevice.instance.getIntDataFromDevice("isADSRemoved") == 1)
			{
				_screenManager.userdata = "GameAreaScreen";
			}
			else
			{
				_screenManager.userdata = "GameAreaScreenAids";
			}
			_screenManager.LoadScreen("LoadingEvlatecScreen");
		}
	}

	public override void checkUserButtonInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			_screenManager.LoadScreen("HomeScreenButton");
		}
	}
}
