/*
 * Tests the screen framework by building screen prefabs in memory, handing them to a ScreenManager
 * and stepping the engine, then checking the current screen's state, the positions of its buttons
 * and the entries that LogScreen writes to a shared list. The constructor resets the engine, gives
 * each test its own prefs file and clears the list, so nothing carries over between tests. One
 * test covers group switching, where only the active manager group takes taps. The last test sends
 * coin purchases through GameManager, with PhoneServices.Paid deciding whether a purchase goes
 * through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenFrameworkTests
{
	// A screen that logs what the framework tells it; with tabs, its items T0 and T1 are tabs.
	public class LogScreen : GUIItemsManager
	{
		/// <summary>
		/// Every LogScreen clone writes to this one static list, and the tests compare its whole
		/// contents, so the list must be cleared before each test.
		/// </summary>
		public static List<string> Log = new List<string>();
		public bool tabs;
		/// <summary>
		/// The tabs flag is set on the prefab by ScreenPrefab, so the clone only sees true here if
		/// its copy kept that field. T0 starts as the active tab.
		/// </summary>
		void Awake()
		{
			if (tabs)
			{
				setAsTabButton("T0");
				setAsTabButton("T1");
				setTabButtonActive(0, true);
				setTabButtonActive(1, false);
			}
		}
		void Start() { Init(); }
		public override void OnSelectedEvent(GUIItem item)
		{
			// Each entry is the clone's name and the item's name, for example "Lose(Clone) Retry".
			Log.Add(name + " " + item.name);
			if (tabs)
			{
				// Exactly one tab stays active. Tapping T1 turns T0 off and T1 on, and the tab
				// test reads this back through the texture names.
				setTabButtonActive(0, item.name == "T0");
				setTabButtonActive(1, item.name == "T1");
			}
		}
		public override void OnEntryAnimationCompleted() { Log.Add(name + " in"); }
		public override void OnExitAnimationCompleted() { Log.Add(name + " out"); }
	}

	/// <summary>
	/// Parent of every prefab built by ScreenPrefab. The holder is inactive, so
	/// GameObject.Find("Play") finds the clone's button and not the prefab's.
	/// </summary>
	readonly Transform prefabs;

	public ScreenFrameworkTests()
	{
		Engine.Reset();
		// A fresh file name for each test keeps saved coins and the ads flag from leaking between
		// tests.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		// Purchases fail unless a test sets Paid itself.
		PhoneServices.Paid = false;
		LogScreen.Log.Clear();
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		prefabs = holder.transform;
	}

	// A screen prefab whose buttons move in from below to y = 0.5, side by side.
	GameObject ScreenPrefab(string name, bool tabs, params string[] buttons)
	{
		GameObject root = new GameObject(name);
		root.transform.parent = prefabs;
		root.AddComponent<LogScreen>().tabs = tabs;
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject item = new GameObject(buttons[i]);
			item.transform.parent = root.transform;
			// Buttons sit 0.3 apart starting at x 0.2 (0.2, 0.5, 0.8) and start at y -0.5. The
			// entry animation moves each one to the same x at y 0.5.
			item.transform.position = new Vector3(0.2f + 0.3f * i, -0.5f, 0f);
			item.AddComponent<GUITexture>().pixelInset = new Rect(-40, -20, 80, 40);
			GUIItemButton button = item.AddComponent<GUIItemButton>();
			// The two states have named textures, so a test can tell which state a button shows
			// from texture.name.
			button._texNormalState = new Texture2D(1, 1) { name = "normal" };
			button._texSelectedState = new Texture2D(1, 1) { name = "selected" };
			item.AddComponent<MenuItemEntryAnim>()._EndPos = new Vector3(0.2f + 0.3f * i, 0.5f, 0f);
		}
		return root;
	}

	static ScreenManager Manager(string group, string defaultScreen, params GameObject[] screens)
	{
		ScreenManager manager = new GameObject(group).AddComponent<ScreenManager>();
		manager._groupName = group;
		manager._screenPrefabs = screens;
		manager.defaultScreen = defaultScreen;
		return manager;
	}

	[Fact]
	public void ScreenEntersAndIsReplacedUnknownNamesChangeNothing()
	{
		ScreenManager manager = Manager("mainManager", "Home", ScreenPrefab("Home", false, "Play"), ScreenPrefab("Shop", false, "Back"));
		// A single step creates the default screen, which is then still Entering.
		Engine.Step();
		GUIItemsManager home = manager.mcurGUIItemsManager;
		Assert.Equal("Home(Clone)", home.name);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Entering, home.State);
		Engine.Run(0.5f);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, home.State);
		Assert.Equal(0.5f, GameObject.Find("Play").transform.position.y, 3);

		// An unknown name and a null both leave the current screen in place, as the same-instance
		// check shows.
		manager.LoadScreen("Nowhere");
		manager.LoadScreen(null);
		Engine.Run(0.5f);
		Assert.Same(home, manager.mcurGUIItemsManager);

		manager.LoadScreen("Shop");
		// The old screen starts its exit at once. Half a second later it has been destroyed, so
		// Unity's overloaded == reports it as null, and Shop has entered.
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Exiting, home.State);
		Engine.Run(0.5f);
		Assert.True(home == null);
		Assert.Equal("Shop(Clone)", manager.mcurGUIItemsManager.name);
		Assert.Equal(new[] { "Home(Clone) in", "Home(Clone) out", "Shop(Clone) in" }, LogScreen.Log);
	}

	[Fact]
	public void OnlyTheActiveGroupTakesTapsAndExitsCallBack()
	{
		new GameObject("Shared").AddComponent<SharedScreenManagerHandler>();
		ScreenManager main = Manager("mainManager", "Home", ScreenPrefab("Home", false, "Shop", "Play"));
		ScreenManager popUp = Manager("ScorePopManager", "Lose", ScreenPrefab("Lose", false, "Retry"));
		Engine.Run(0.5f);
		// Only the ScorePopManager group takes taps from here on, so "tap Play" on the main screen
		// logs nothing.
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new[] { "ScorePopManager" });
		LogScreen.Log.Clear();
		Player.Execute("tap Play");
		Player.Execute("tap Retry");
		Assert.Equal(new[] { "Lose(Clone) Retry" }, LogScreen.Log);

		GUIItemsManager lose = popUp.mcurGUIItemsManager;
		lose.onExitCompleteCallBack = () => LogScreen.Log.Add("callback");
		// Setting the state directly, without LoadScreen, still lets the exit finish. The log
		// shows the callback running after OnExitAnimationCompleted.
		lose.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new[] { "mainManager" });
		Player.Execute("tap Play");
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Lose(Clone) Retry", "Home(Clone) Play", "Lose(Clone) out", "callback" }, LogScreen.Log);

		// Closing removes both the manager and the screen it created.
		main.closeScreenManager();
		Engine.Run(0.5f);
		Assert.True(main == null);
		Assert.Null(GameObject.Find("Home(Clone)"));
	}

	[Fact]
	public void TabsShowWhichIsSelected()
	{
		Manager("subscreen1", "Shop", ScreenPrefab("Shop", true, "T0", "T1"));
		Engine.Run(0.5f);
		Assert.Equal("selected", GameObject.Find("T0").GetComponent<GUITexture>().texture.name);
		Player.Execute("tap T1");
		Assert.Equal("normal", GameObject.Find("T0").GetComponent<GUITexture>().texture.name);
		Assert.Equal("selected", GameObject.Find("T1").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void CoinPackPaidAddsCoinsAndRemovesAdsUnpaidChangesNothing()
	{
		GameObject game = new GameObject("Game");
		game.AddComponent<GameManager>();
		playerScript player = game.AddComponent<playerScript>();
		player._dataSaveDevice = game.AddComponent<DataSaveDevice>();
		// The smallest setup playerScript needs here: one avatar texture and no paddles.
		player._tAvtarImage = new Texture[1];
		player.Paddle = new playerScript.PaddleProperties[0];
		player.TotalCoin = 100;
		Engine.Step();

		// Unpaid, the request is still sent (it appears in Requests), but neither the coins nor
		// the ads flag change.
		GameManager.instance.InAppCalling(1);
		Assert.Equal(100, player.TotalCoin);
		Assert.Equal(0, PlayerPrefs.GetInt("isADSRemoved"));

		PhoneServices.Paid = true;
		// Pack 6 adds 60000 coins: 100 + 60000 = 60100. The total is also saved, and ads are
		// removed.
		GameManager.instance.InAppCalling(6);
		// Reset straight away so later purchases fail again.
		PhoneServices.Paid = false;
		Assert.Equal(60100, player.TotalCoin);
		Assert.Equal(60100, PlayerPrefs.GetInt("TotalCoin"));
		Assert.Equal(1, PlayerPrefs.GetInt("isADSRemoved"));
		Assert.Equal(new[] { "InAppConsumable 1", "InAppConsumable 6" }, PhoneServices.Requests.GetRange(PhoneServices.Requests.Count - 2, 2));
	}
}
