using UnityEngine;

/// <summary>
/// The shop's prefabs: "ShopScreen" (its tabs, coin store button, back and coin total), the sub
/// screen manager "subScreenManagerShop" (group subscreen1) with the paddle and stadium screens, the
/// coin screen's sub screen manager "subScreenManagerCoins" (group subscreen2, default screen set
/// by whoever opens it) and the "ScrollCamera" the scroll screens instantiate. The shop's items
/// stand in the top row and the bottom corners, the tab contents between them.
/// </summary>
public static class GameScreensShop
{
	static readonly string[] CoinPacks = { "2000", "5000", "12000", "25000", "60000", "75000" };

	public static GameObject Shop(Transform holder)
	{
		GameObject scrollCamera = GameScreens.Node(holder, "ScrollCamera", 0.5f, 0.5f);
		scrollCamera.AddComponent<Camera>();
		GameObject coins = SubManager(holder, "subScreenManagerCoins", "subscreen2", string.Empty, CoinScreen(holder));

		ShopScreenGUIItemsManager m = GameScreens.NewScreen<ShopScreenGUIItemsManager>(holder, "ShopScreen");
		GameScreens.Button(m, "ShopPlayerButton", 0.2f, 0.9f);
		GameScreens.Button(m, "ShopStadiumButton", 0.4f, 0.9f);
		m.gameObject.AddComponent<TextManager>().coinText = GameScreens.Text(m, "CoinText", 0.6f, 0.92f, "0");
		m._GoCoinStore = GameScreens.Button(m, "shopmoreCoin", 0.85f, 0.9f).gameObject;
		m.moreCoinButton = m._GoCoinStore;
		GameScreens.Button(m, "ShopBackButton", 0.1f, 0.08f);
		m.objectPrefabArray = new GameObject[0];
		m.SubScreenPrefab = coins;
		m._SubscreenManagerPrefab = SubManager(holder, "subScreenManagerShop", "subscreen1", "ShopPlayerOptionScreen",
			PaddleScreen(holder, scrollCamera, coins), StadiumScreen(holder, scrollCamera, coins));
		return m.gameObject;
	}

	static GameObject SubManager(Transform holder, string name, string group, string defaultScreen, params GameObject[] screens)
	{
		ScreenManager manager = GameScreens.NewScreen<ScreenManager>(holder, name);
		manager._groupName = group;
		manager._screenPrefabs = screens;
		manager.defaultScreen = defaultScreen;
		return manager.gameObject;
	}

	/// <summary>Six paddles, three to a page: the buy button, its label and the price above it.</summary>
	static GameObject PaddleScreen(Transform holder, GameObject scrollCamera, GameObject coins)
	{
		ShopPlayerScrollGUIItemManager m = GameScreens.NewScreen<ShopPlayerScrollGUIItemManager>(holder, "ShopPlayerOptionScreen");
		m._scrollCameraPrefab = scrollCamera;
		m._fPageWidth = 1f;
		m._iPageCount = 2;
		m.SubScreenPrefab = coins;
		m.BuyButtonText = new GUIItemText[6];
		m.requiredCoinText = new GUIItemText[6];
		for (int i = 0; i < 6; i++)
		{
			float x = 0.2f + 0.3f * (i % 3) + (i / 3) * m._fPageWidth;
			GameScreens.Button(m, "PaddleBuyButton" + (i + 1), x, 0.3f);
			m.BuyButtonText[i] = GameScreens.Text(m, "BuyButtonText" + (i + 1), x, 0.3f, "BUY", 2).GetComponent<GUIItemText>();
			m.requiredCoinText[i] = GameScreens.Text(m, "RequiredCoinText" + (i + 1), x, 0.45f, string.Empty).GetComponent<GUIItemText>();
			GameScreens.Text(m, "PaddleName" + (i + 1), x, 0.6f, "PADDLE " + (i + 1));
		}
		return m.gameObject;
	}

	static GameObject StadiumScreen(Transform holder, GameObject scrollCamera, GameObject coins)
	{
		shopStadiumScrollGUIItemsManager m = GameScreens.NewScreen<shopStadiumScrollGUIItemsManager>(holder, "ShopStadiumOptionsScreen");
		m._scrollCameraPrefab = scrollCamera;
		m._fPageWidth = 1f;
		m._iPageCount = 1;
		m.SubScreenPrefab = coins;
		GameScreens.Image(m, "Stadium2Image", 0.25f, 0.47f, 240, 140, null);
		m._stadium2txt = GameScreens.Text(m, "Stadium2Text", 0.66f, 0.47f, string.Empty);
		m.BuyButtonStadium2 = GameScreens.Button(m, "BuyButtonStadium2", 0.3f, 0.3f).gameObject;
		m.SelecteButtonStadium2 = GameScreens.Button(m, "SelectButtonStadium2", 0.5f, 0.3f).gameObject;
		m.selectedButtonStadium2 = GameScreens.Button(m, "SelectedButtonStadium2", 0.7f, 0.3f).gameObject;
		m.selectedButtonStadium2.SetActive(false);
		return m.gameObject;
	}

	/// <summary>
	/// The coin packs in two rows with the remove-ads note above them, between the shop's top row and
	/// the tab contents, so nothing of the shop lies under them; back at the bottom right.
	/// </summary>
	static GameObject CoinScreen(Transform holder)
	{
		BuyMoreCoinScreenGUIItemManager m = GameScreens.NewScreen<BuyMoreCoinScreenGUIItemManager>(holder, "BuyMoreCoinsScreen");
		for (int i = 0; i < CoinPacks.Length; i++)
		{
			float x = 0.2f + 0.3f * (i % 3), y = i < 3 ? 0.78f : 0.68f;
			GameScreens.Button(m, "BuyButton" + CoinPacks[i] + "Coin", x, y);
			GameScreens.Text(m, "Coins" + CoinPacks[i] + "Text", x, y, CoinPacks[i] + " COINS", 2);
		}
		m.removeadsText = GameScreens.Text(m, "RemoveAdsText", 0.5f, 0.84f, "ANY PURCHASE REMOVES THE ADS").gameObject;
		GameScreens.Button(m, "BackButtonBuyCoin", 0.9f, 0.08f);
		return m.gameObject;
	}
}
