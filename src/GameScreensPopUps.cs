/*
 * Builds the pop-up screen prefabs under the inactive prefab holder, using the Node, Text, Button
 * and Image helpers from GameScreens. Screens returns ten roots: win, lose and set screens whose
 * items are wired to their managers, five one-line notices made by Notice, the advantage pop-up
 * and the score pop-up. The notices and the score pop-up all take the shared Delay as their
 * manager's _fDelayTime. Nothing built here wakes, because every root sits under the inactive
 * holder.
 */
using UnityEngine;

/// <summary>
/// The pop-up screens ScoreManager opens on the pop-up ScreenManager during a match. They stand in
/// the middle of the screen, clear of the match screen's pause button (top right) and hint text.
/// </summary>
public static class GameScreensPopUps
{
	// Seconds a notice stays fully on screen before it closes itself.
	const float Delay = 1.5f;

	public static GameObject[] Screens(Transform holder)
	{
		// This array's order is the order GameScreens.PopUpScreens hands to the pop-up manager's
		// _screenPrefabs. Each lambda sets _fDelayTime on its concrete manager type, so Notice,
		// which only knows T as a GUIItemsManager, never touches the field itself.
		return new GameObject[] {
			Win(holder), Lose(holder), Set(holder),
			Notice(holder, "FaultScreen", "FAULT", (faultScreenGUIItemsManager s) => s._fDelayTime = Delay),
			Notice(holder, "DeuceScreen", "DEUCE", (DeuceScreenGUIItemsManager s) => s._fDelayTime = Delay),
			Notice(holder, "SetPointScreen", "SET POINT", (SetPointGUIItemsManager s) => s._fDelayTime = Delay),
			Notice(holder, "MatchPointScreen", "MATCH POINT", (MatchPointGUIItemsManager s) => s._fDelayTime = Delay),
			Notice(holder, "ServeChangeScreen", "SERVE CHANGE", (ServeChangeGUIItemsManager s) => s._fDelayTime = Delay),
			Advantage(holder), ScorePopUp(holder) };
	}

	static GameObject Win(Transform holder)
	{
		WinScreenGUIItemsManager m = GameScreens.NewScreen<WinScreenGUIItemsManager>(holder, "WinScreen");
		GameScreens.Text(m, "WinTitle", 0.5f, 0.72f, "YOU WIN");
		GameScreens.Text(m, "RewardLabel", 0.4f, 0.58f, "REWARD");
		m.rewardCoinText = GameScreens.Text(m, "RewardCoinText", 0.58f, 0.58f, "0");
		m._GoMenuButton = GameScreens.Button(m, "MenuButtonGame", 0.35f, 0.38f).gameObject;
		m._GoRetryButton = GameScreens.Button(m, "RestartButtonGame", 0.65f, 0.38f).gameObject;
		return m.gameObject;
	}

	static GameObject Lose(Transform holder)
	{
		LoseScreenGUIItemsManager m = GameScreens.NewScreen<LoseScreenGUIItemsManager>(holder, "LoseScreen");
		GameScreens.Text(m, "LoseTitle", 0.5f, 0.72f, "YOU LOSE");
		m._GoMenuButton = GameScreens.Button(m, "MenuButtonGame", 0.25f, 0.38f).gameObject;
		m._GoRetryButton = GameScreens.Button(m, "RestartButtonGame", 0.5f, 0.38f).gameObject;
		// Shown by the CustomWithIAP edition only.
		m._GoChangeBat = GameScreens.Button(m, "ChangePaddleButton", 0.75f, 0.38f).gameObject;
		// It starts inactive, so the screen shows only menu and retry until something switches it
		// on.
		m._GoChangeBat.SetActive(false);
		return m.gameObject;
	}

	static GameObject Set(Transform holder)
	{
		SetScreenGUIItemsManager m = GameScreens.NewScreen<SetScreenGUIItemsManager>(holder, "SetScreen");
		GameScreens.Text(m, "SetTitle", 0.5f, 0.8f, "SET");
		// With a null texture, GameScreens.Image gives it a blank texture named "WinnerImage".
		m.winnerImage = GameScreens.Image(m, "WinnerImage", 0.5f, 0.56f, 140, 140, null);
		GameScreens.Button(m, "TapButton", 0.5f, 0.3f);
		return m.gameObject;
	}

	static GameObject Advantage(Transform holder)
	{
		AdvantagepopUpGUIItemsManager m = GameScreens.NewScreen<AdvantagepopUpGUIItemsManager>(holder, "AdvantageScreen");
		GameScreens.Text(m, "AdvantageText", 0.5f, 0.65f, "ADVANTAGE");
		// The label starts empty, matching Name on the next line.
		m.NameText = GameScreens.Text(m, "NameText", 0.5f, 0.55f, string.Empty).gameObject;
		m.Name = string.Empty;
		return m.gameObject;
	}

	static GameObject ScorePopUp(Transform holder)
	{
		ScorePopUpGamePlayGUIItemsManager m = GameScreens.NewScreen<ScorePopUpGamePlayGUIItemsManager>(holder, "ScorePopUpScreen");
		m.scoreServer = GameScreens.Text(m, "ScoreServer", 0.42f, 0.6f, "0").GetComponent<GUIItemText>();
		GameScreens.Text(m, "ScoreDash", 0.5f, 0.6f, "-");
		m.scoreReciver = GameScreens.Text(m, "ScoreReceiver", 0.58f, 0.6f, "0").GetComponent<GUIItemText>();
		// This uses the same Delay as the five notices, so a score flash stays on screen as long
		// as a FAULT or DEUCE notice.
		m._fDelayTime = Delay;
		return m.gameObject;
	}

	/// <summary>A notice pop-up: one line of text; setDelay sets the manager's own _fDelayTime.</summary>
	static GameObject Notice<T>(Transform holder, string name, string text, System.Action<T> setDelay) where T : GUIItemsManager
	{
		T m = GameScreens.NewScreen<T>(holder, name);
		// The text child's name comes from the screen name. For example, "FaultScreen" gives
		// "FaultText" and "SetPointScreen" gives "SetPointText".
		GameScreens.Text(m, name.Replace("Screen", "Text"), 0.5f, 0.6f, text);
		setDelay(m);
		return m.gameObject;
	}
}
