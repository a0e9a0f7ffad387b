/*
 * Drives the game through scripted taps, drags, key presses and waits, then checks which screen
 * each screen manager shows, what the screen listing contains, what was requested of PhoneServices
 * and what the preferences file holds. Main and PopUp name the current GUI item of the main and
 * pop-up screen managers, so assertions compare plain prefab names. ToMatch, Serve and LastPoint
 * are shared step sequences, and LastPoint needs a match already running because it raises the
 * score and then plays one serve. Each test calls Start first, and the edition test calls it again
 * before each item so that every tap begins from the home screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using E = eEXTERNAL_Build_Type;

/// <summary>The game's flow as a player meets it: boot, home, to a match, its end, pause, saved progress.</summary>
public class GameFlowTests : GameTest
{
	static string Main { get { return Name(GameManager.instance._mainScreenManager); } }
	static string PopUp { get { return Name(GameManager.instance._popUpScreenManager); } }
	/// <summary>
	/// Strips "(Clone)" so an instantiated screen compares equal to its prefab name; a manager with
	/// no current item gives "none".
	/// </summary>
	static string Name(ScreenManager m) { return m.mcurGUIItemsManager ? m.mcurGUIItemsManager.name.Replace("(Clone)", "") : "none"; }
	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// The last three seconds cover the versus screen, which the ToMatch test sees give way to the
	/// match after about two.
	/// </summary>
	void ToMatch(int challenger = 0) { Do("tap Play", "wait 1", "tap Challenger" + challenger, "wait 0.5", "tap TapToContinue", "wait 3"); }
	/// <summary>
	/// A short drag down taking 0.2 seconds, then a longer upward drag across the screen taking
	/// 0.15 seconds, both in screen pixels.
	/// </summary>
	void Serve() { Do("drag 480 173 480 120 0.2", "drag 480 120 480 400 0.15"); }

	// Shortcut: the score set one point short of the set; the player serves and the point ends by itself.
	void LastPoint(bool playerWins)
	{
		// Ten means the set ends at eleven; only the side meant to win is raised, and the other
		// score is left as it is.
		if (playerWins) ScoreManager.instance.ScorePlayer = 10; else ScoreManager.instance.ScoreAi = 10;
		if (playerWins) AIController.instance.pointStamina = 0.01f;     // a worn-out opponent misses the serve
		Serve();
		Do("wait 3");
		// The set-end pop-up comes before the result screen, and tapping its TapButton moves on to
		// that result.
		Assert.Equal("SetScreen", PopUp);
		Do("tap TapButton", "wait 1");
	}

	[Fact]
	public void Boot_SignsInAndShowsHomeWithMusic()
	{
		Start();
		// Only the first four requests are compared, in order, so requests made after sign-in
		// don't affect this check.
		Assert.Equal(new[] { "InitExternalSDK", "Hide_Banner_Ads", "Initialize", "SignIn" }, PhoneServices.Requests.Take(4));
		Assert.Equal("HomeScreenButton", Main);
		Assert.Contains("[gui] Play [Play]", Screen());
		Assert.Contains("[sound] Table Tennis Menu Tune", Out.ToString());
	}

	static readonly Dictionary<string, string> Opens = new Dictionary<string, string> { { "Play", "ChallengeScreen" }, { "Shop", "ShopScreen" },
		{ "AvtarButton", "AvatarSelectionScreen" }, { "Setting", "SettingScreen" }, { "Alphasoo", "SettingScreenForAlphasoo" } };
	static readonly string[] HomeItems = { "Play", "Shop", "Setting", "Achievement", "RemoveAdsButton", "AvtarButton", "Return To Menu" };

	[Theory]
	[InlineData(E.Free, "Play,Shop,Setting,Achievement,RemoveAdsButton,AvtarButton")]
	[InlineData(E.Premium, "Play,Shop,Setting,Achievement,AvtarButton")]
	[InlineData(E.Custom, "Play,Setting,AvtarButton")]
	[InlineData(E.CustomWithQuit, "Play,Setting,AvtarButton,Return To Menu")]
	[InlineData(E.CustomWithIAP, "Play,Shop,Setting,AvtarButton")]
	public void Home_EditionItemsAndWhatEachDoes(E edition, string items)
	{
		string[] shown = items.Split(',');
		Start(edition);
		// One flag per known home item, in HomeItems order, so an item shown when it shouldn't be
		// fails as surely as a missing one.
		Assert.Equal(HomeItems.Select(i => shown.Contains(i)), HomeItems.Select(Visible));
		foreach (string item in shown)
		{
			Start(edition);
			Do("tap " + item, "wait 1");
			switch (item)
			{
				case "Achievement": Assert.Contains("Show_Achievement", PhoneServices.Requests); break;
				// The purchase request goes out and the button is still visible afterwards, with
				// the home screen still in front.
				case "RemoveAdsButton": Assert.Contains("InAppNonConsumable 1", PhoneServices.Requests); Assert.True(Visible(item)); break;
				case "Return To Menu": Assert.True(Application.HasQuit); break;
				// Items that open a screen end their pass here through continue, which skips the
				// home check below; in the Free edition Setting opens the Alphasoo settings screen
				// instead.
				default: Assert.Equal(Opens[item == "Setting" && edition == E.Free ? "Alphasoo" : item], Main); continue;
			}
			Assert.Equal("HomeScreenButton", Main);
		}
	}

	[Fact]
	public void ToMatch_PickChallengerTapVersusThenMatchAtZero()
	{
		Start();
		Do("tap Play", "wait 1", "tap Challenger1", "wait 1");
		Assert.Equal("ChallengeScreen", Main);                 // Steady Sam is still locked
		Do("tap Challenger0", "wait 2");
		Assert.Equal("LoadingEvlatecScreen", Main);            // waits for the tap
		Do("tap TapToContinue", "wait 0.3");
		string versus = Screen();
		Assert.Equal("PlayerVsAIScreen", Main);
		Assert.Contains("[gui] PlayerImage [Avatar0]", versus);
		Assert.Contains("[gui] AiImage [AIPic Rookie Ray]", versus);
		Do("wait 2");
		string match = Screen();
		Assert.Equal("GameAreaScreenAids", Main);
		foreach (string item in new[] { "PlayerImage [Avatar0]", "AiImage [AIPic Rookie Ray]", "PlayerScoreText \"0\"", "AiScoreText \"0\"", "AiNameText \"Rookie Ray\"" })
			Assert.Contains("[gui] " + item, match);
	}

	[Fact]
	public void Win_PaysSavesDefeatsAndUnlocksNext_AchievementOnce()
	{
		Start();
		ToMatch();
		LastPoint(true);
		Do("wait 1");
		Assert.Equal("WinScreen", PopUp);
		Assert.Contains("[gui] RewardCoinText \"500\"", Screen());
		// A first win pays 500 on top of the starting 1000 coins, so 1500 is saved.
		Assert.Contains("TotalCoin\t1500", File.ReadAllText(Prefs));
		Do("tap MenuButtonGame", "wait 1", "tap Play", "wait 1");
		string list = Screen();
		Assert.Contains("Rookie Ray\\nDEFEATED", list);
		Assert.Contains("Steady Sam\\nCHALLENGE", list);
		Do("tap Challenger0", "wait 0.5", "tap TapToContinue", "wait 3");
		LastPoint(true);
		Do("wait 1");
		// Beating the same challenger again pays only 100, for 1500 + 100 = 1600, and achievement
		// "2" is reported just once across both wins.
		Assert.Contains("[gui] RewardCoinText \"100\"", Screen());
		Assert.Contains("TotalCoin\t1600", File.ReadAllText(Prefs));
		Assert.Equal(new[] { "2" }, PhoneServices.Achievements);
		Do("tap MenuButtonGame", "wait 1", "tap Play", "wait 1", "tap Challenger1", "wait 1");
		// Steady Sam is unlocked now, so tapping him reaches the loading screen instead of staying
		// on the challenge list.
		Assert.Equal("LoadingEvlatecScreen", Main);
	}

	[Fact]
	public void Lose_ChangePaddleAndBack_RetryAtZero_MenuGoesHome()
	{
		Start(E.CustomWithIAP);
		ToMatch();
		LastPoint(false);
		Assert.Equal("LoseScreen", PopUp);
		Do("tap ChangePaddleButton", "wait 1");
		Assert.Equal("ShopScreen", Main);
		// Opening the shop hides the lose pop-up, and ShopBackButton brings it back with its
		// buttons.
		Assert.False(Visible("LoseScreen(Clone)"));
		Do("tap ShopBackButton", "wait 1");
		Assert.Equal("LoseScreen", PopUp);
		Assert.True(Visible("ChangePaddleButton"));
		// A restart must give a fresh match: score and sets back at zero and a new ball in play.
		Do("tap RestartButtonGame", "wait 4");
		string match = Screen();
		Assert.Equal("GameAreaScreenAids", Main);
		Assert.Contains("[gui] AiScoreText \"0\"", match);
		Assert.Contains("[gui] AiSetText \"0\"", match);
		Assert.Contains("[body] Ball(Clone)", match);
		LastPoint(false);
		Do("tap MenuButtonGame", "wait 1");
		Assert.Equal("HomeScreenButton", Main);
		Assert.False(Visible("LoseScreen(Clone)"));
	}

	[Fact]
	public void Pause_StopsResumesRestartsGivesUp_EscapeAndSpace()
	{
		Start();
		ToMatch();
		Serve();
		Do("wait 0.2", "tap PauseButtonGame");
		// Positions are read right after pausing and compared again after a second, so the pause
		// must freeze the ball and the opponent exactly.
		Vector3 ball = At("Ball(Clone)"), ai = At("AIPlayer(Clone)");
		Do("wait 1");
		Assert.Equal("PauseScreenGamePlay", Main);
		Assert.Equal(ball, At("Ball(Clone)"));
		Assert.Equal(ai, At("AIPlayer(Clone)"));
		Do("tap ResumeButtonGame", "wait 0.5");
		Assert.Equal("GameAreaScreenAids", Main);
		Assert.True(At("Ball(Clone)").z > ball.z);              // the same ball flies on
		Do("wait 4");
		// Four more seconds after resuming end the point, so one side shows a score of 1.
		Assert.Matches("(Player|Ai)ScoreText \"1\"", Screen());
		Do("tap PauseButtonGame", "wait 1", "key Escape", "wait 1");
		Assert.Equal("GameAreaScreenAids", Main);               // Escape resumes to the screen the button picks
		Do("tap PauseButtonGame", "wait 1", "key Space", "wait 1");
		// From the pause screen, Space restarts the match through the loading screen.
		Assert.Equal("LoadingEvlatecScreen", Main);
		Do("tap TapToContinue", "wait 3");
		Assert.Matches("(?s)PlayerScoreText \"0\".*AiScoreText \"0\"", Screen());
		// The restart put a new opponent in: no destroyed object is left listening to the match's events.
		foreach (FieldInfo f in typeof(EventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			foreach (Delegate d in ((Delegate)f.GetValue(null))?.GetInvocationList() ?? new Delegate[0])
				Assert.True(!(d.Target is UnityEngine.Object o) || o, f.Name + ": " + d.Target);
		// During the match, Escape opens the pause screen.
		Do("key Escape", "wait 1");
		Assert.Equal("PauseScreenGamePlay", Main);
		Do("tap MenuButtonGame", "wait 1");
		Assert.Equal("HomeScreenButton", Main);
		// Going home removes the ball.
		Assert.False(Visible("Ball(Clone)"));
		ToMatch();
		// Space in a running match restarts it without going through the pause screen first.
		Do("key Space", "wait 1");
		Assert.Equal("LoadingEvlatecScreen", Main);
	}

	[Fact]
	public void SavedProgress_DefaultsFirstThenLoadedOnNextStart()
	{
		Start();
		// A first start writes the defaults: 1000 coins, name Player, the first avatar and paddle,
		// challenger 0 at status 2 and challenger 1 at 0.
		string saved = File.ReadAllText(Prefs);
		foreach (string kv in new[] { "TotalCoin\t1000", "PlayerName\tPlayer", "PlayerImageIndex\t0", "selectedPaddleIndex\t0", "challengerData.challengerstat0\t2", "challengerData.challengerstat1\t0" })
			Assert.Contains(kv, saved);
		// What a played game leaves saved: coins, name, avatar, the second paddle in use, the first challenger beaten.
		PlayerPrefs.SetInt("TotalCoin", 2345);
		PlayerPrefs.SetString("PlayerName", "Ann");
		PlayerPrefs.SetInt("PlayerImageIndex", 2);
		PlayerPrefs.SetInt("selectedPaddleIndex", 1);
		// With selectedPaddleIndex 1 the shop below is expected to show BuyButtonText2 as Selected
		// and BuyButtonText1 as Select.
		PlayerPrefs.SetInt("Paddle.batStatusType1", 2);
		// Challenger statuses are saved as strings, unlike the integer keys; the list below shows
		// "1" as DEFEATED and "2" as CHALLENGE, which matches the default of 2 for the first
		// challenger.
		PlayerPrefs.SetString("challengerData.challengerstat0", "1");
		PlayerPrefs.SetString("challengerData.challengerstat1", "2");
		// The second Start must load these values instead of writing the defaults again.
		Start();
		Assert.Contains("[gui] AvtarButton [Avatar2]", Screen());
		Do("tap Shop", "wait 1");
		string shop = Screen();
		Assert.Contains("CoinText \"2345\"", shop);
		Assert.Contains("BuyButtonText1 \"Select\"", shop);
		Assert.Contains("BuyButtonText2 \"Selected\"", shop);
		Do("tap ShopBackButton", "wait 1", "tap Play", "wait 1");
		string list = Screen();
		Assert.Contains("Rookie Ray\\nDEFEATED", list);
		Assert.Contains("Steady Sam\\nCHALLENGE", list);
		// Challenger1 can be entered only because the saved status unlocked it, and the match then
		// shows the saved name.
		Do("tap Challenger1", "wait 0.5", "tap TapToContinue", "wait 3");
		Assert.Contains("PlayerNameText \"Ann\"", Screen());
	}
}
