using UnityEngine;

/// <summary>
/// Builds the screen prefabs of the main and pop-up ScreenManagers as GameObject hierarchies under
/// an inactive prefab holder: a root named as the screen with its manager, and one child per item
/// (a GUITexture with a GUIItemButton or GUIItemImage, or a GUIText with a GUIItemText), named as
/// the managers compare them. Positions are screen fractions, (0,0) bottom left, on 960 x 640.
/// The shop lives in GameScreensShop and the pop-ups in GameScreensPopUps.
/// </summary>
public static class GameScreens
{
	// Items built for the challenger and avatar screens; their managers hide the ones without data.
	public const int Challengers = 4;
	public const int Avatars = 4;
	// The settings' speed track (screen x fractions); the handle starts halfway, slider value 0.5.
	// GameManager._sliderSpeedvalue is a handle x on this track (HorozontalSlider moves it there).
	public const float SliderLeftX = 0.35f, SliderRightX = 0.8f, SliderStartX = 0.575f;

	public static GameObject[] MainScreens(Transform prefabHolder)
	{
		GameObject[] screens = {
			Home(prefabHolder), Challenge(prefabHolder), AvatarSelection(prefabHolder),
			Settings(prefabHolder, "SettingScreen"), Settings(prefabHolder, "SettingScreenForAlphasoo"),
			GameScreensShop.Shop(prefabHolder), Loading(prefabHolder), Versus(prefabHolder),
			GameArea(prefabHolder, "GameAreaScreen", false), GameArea(prefabHolder, "GameAreaScreenAids", true),
			Pause(prefabHolder) };
		// The prefabs' private constructors set the static instance; no match screen is live yet.
		GameAreaGUIItemManager.instance = null;
		return screens;
	}

	public static GameObject[] PopUpScreens(Transform prefabHolder)
	{
		return GameScreensPopUps.Screens(prefabHolder);
	}

	static GameObject Home(Transform holder)
	{
		HomeScrenGUIItemsManager m = NewScreen<HomeScrenGUIItemsManager>(holder, "HomeScreenButton");
		// The menu column: each button with its label, both with the entry animation whose end
		// height the editions change.
		m.play = Labelled(m, "Play", "PLAY", 0.70f, out m.playtext);
		m.Shop = Labelled(m, "Shop", "SHOP", 0.55f, out m.StoreText);
		m.settings = Labelled(m, "Setting", "SETTINGS", 0.40f, out m.settingstext);
		m._GoAchievement = Labelled(m, "Achievement", "ACHIEVEMENTS", 0.25f, out m._GoAchievementText);
		m.RemoveAds = Button(m, "RemoveAdsButton", 0.85f, 0.10f).gameObject;
		m.ReturnToMenu = Button(m, "Return To Menu", 0.15f, 0.10f).gameObject;
		m.playerAvtar = Button(m, "AvtarButton", 0.88f, 0.82f, 100, 100);
		m.objectPrefabArray = new GameObject[0];
		return m.gameObject;
	}

	static GameObject Labelled(Component screen, string name, string label, float y, out GameObject text)
	{
		text = Text(screen, name + "Text", 0.5f, y, label, 2).gameObject;
		EntryAnim(text);
		return EntryAnim(Button(screen, name, 0.5f, y, 220, 60).gameObject);
	}

	static GameObject Challenge(Transform holder)
	{
		ChallengeScreenGUIItemsManager m = NewScreen<ChallengeScreenGUIItemsManager>(holder, "ChallengeScreen");
		Text(m, "ChallengeTitle", 0.5f, 0.88f, "CHOOSE YOUR OPPONENT");
		m.challengerButtons = new GUIItemButton[Challengers];
		m.challengerTexts = new GUIText[Challengers];
		for (int i = 0; i < Challengers; i++)
		{
			float x = 0.2f + 0.2f * i;
			m.challengerButtons[i] = Button(m, "Challenger" + i, x, 0.55f, 140, 140);
			m.challengerTexts[i] = Text(m, "ChallengerName" + i, x, 0.36f, string.Empty);
		}
		Button(m, "BackButton", 0.1f, 0.08f);
		return m.gameObject;
	}

	static GameObject AvatarSelection(Transform holder)
	{
		AvatarSelectionGUIItemsManager m = NewScreen<AvatarSelectionGUIItemsManager>(holder, "AvatarSelectionScreen");
		m.avatarButtons = new GUIItemButton[Avatars];
		for (int i = 0; i < Avatars; i++)
		{
			m.avatarButtons[i] = Button(m, "Avatar" + i, 0.2f + 0.2f * i, 0.5f, 120, 120);
		}
		m.currentAvatar = Image(m, "CurrentAvatar", 0.5f, 0.25f, 100, 100, null);
		Button(m, "BackButton", 0.1f, 0.08f);
		Text(m, "NameLabel", 0.15f, 0.86f, "NAME");
		// The name field: Pos in screen fractions of GUI space (top left), i.e. the strip from
		// 0.82 to 0.9 of the height counted from the bottom.
		InputTextManager field = Node(m.transform, "NameField", 0.5f, 0.86f).AddComponent<InputTextManager>();
		field.numberorStringOnly = true;
		field.maxLetter = 12;
		field.Pos = new Rect(0.3f, 0.1f, 0.4f, 0.08f);
		field.myskin = new GUISkin();
		field.ipadFont = new Font("ipadFont");
		field.ipodFont = new Font("ipodFont");
		field.ipad3Font = new Font("ipad3Font");
		return m.gameObject;
	}

	static GameObject Settings(Transform holder, string name)
	{
		SettingsScreenGUIItemsManager m = NewScreen<SettingsScreenGUIItemsManager>(holder, name);
		Text(m, "SettingsTitle", 0.5f, 0.88f, "SETTINGS");
		Row(m, "MusicLabel", "MUSIC", 0.72f, "Sound_1", "Sound_0");
		Row(m, "EffectsLabel", "EFFECTS", 0.58f, "Sfx_1", "Sfx_0");
		// The speed slider: its handle between the two track ends.
		Text(m, "SpeedLabel", 0.2f, 0.44f, "SPEED");
		HorozontalSlider slider = Image(m, "SliderHandle", SliderStartX, 0.44f, 30, 40, null).gameObject.AddComponent<HorozontalSlider>();
		slider.leftTexture = Image(m, "SliderLeft", SliderLeftX, 0.44f, 20, 20, null).GetComponent<GUITexture>();
		slider.rightTexture = Image(m, "SliderRight", SliderRightX, 0.44f, 20, 20, null).GetComponent<GUITexture>();
		slider.gameObject.AddComponent<MenuItemExitAnim>()._EndPos = slider.transform.position;
		GUIItemButton[] mic = Row(m, "MicrophoneLabel", "MICROPHONE", 0.30f, "OptoutOn", "OptoutOff");
		m._OptOutOn = mic[0].gameObject;
		m._OptOutoff = mic[1].gameObject;
		Button(m, "Privacy Policy", 0.5f, 0.16f);
		Button(m, "BackButton", 0.1f, 0.08f);
		return m.gameObject;
	}

	static GUIItemButton[] Row(Component screen, string labelName, string label, float y, string on, string off)
	{
		Text(screen, labelName, 0.2f, y, label);
		return new GUIItemButton[] { Button(screen, on, 0.45f, y, 120, 50), Button(screen, off, 0.65f, y, 120, 50) };
	}

	static GameObject Loading(Transform holder)
	{
		LoadingOblazoGUIItemsManager m = NewScreen<LoadingOblazoGUIItemsManager>(holder, "LoadingEvlatecScreen");
		m.loadingTexture = Tex("Loading");
		m.LoadingWebTexture = Tex("LoadingWeb");
		m.ClickToStartTexture = Tex("ClickToStart");
		m.loadingPage = Image(m, "LoadingPage", 0.5f, 0.65f, 400, 160, Tex("LoadingPage")).gameObject;
		m.taptoPlay = Image(m, "TapToContinue", 0.5f, 0.32f, 260, 70, m.ClickToStartTexture).gameObject;
		texturePingPong blink = m.taptoPlay.AddComponent<texturePingPong>();
		blink.minAlpha = 0.2f;
		blink.maxAlpha = 1f;
		blink.changeSpeed = 0.05f;
		MyPingPongValue textBlink = Text(m, "TapText", 0.5f, 0.15f, "TAP TO CONTINUE").gameObject.AddComponent<MyPingPongValue>();
		textBlink.minAlpha = 0.2f;
		textBlink.maxAlpha = 1f;
		textBlink.changeSpeed = 0.05f;
		return m.gameObject;
	}

	static GameObject Versus(Transform holder)
	{
		PlayerVsAIScreenGUIItemsManager m = NewScreen<PlayerVsAIScreenGUIItemsManager>(holder, "PlayerVsAIScreen");
		m.PlayerImage = Image(m, "PlayerImage", 0.25f, 0.5f, 200, 200, null);
		m.AiImage = Image(m, "AiImage", 0.75f, 0.5f, 200, 200, null);
		m.playerPic = m.PlayerImage.gameObject;
		m.aiPic = m.AiImage.gameObject;
		Text(m, "VsText", 0.5f, 0.5f, "VS");
		return m.gameObject;
	}

	static GameObject GameArea(Transform holder, string name, bool ads)
	{
		GameAreaGUIItemManager m = NewScreen<GameAreaGUIItemManager>(holder, name);
		TextManager texts = m.gameObject.AddComponent<TextManager>();
		m.PlayerImage = Image(m, "PlayerImage", 0.04f, 0.86f, 60, 60, null);
		m.playerSet = Text(m, "PlayerSetText", 0.12f, 0.84f, "0");
		texts.playerNameText = Text(m, "PlayerNameText", 0.16f, 0.9f, "PLAYER");
		m.playerScore = Text(m, "PlayerScoreText", 0.2f, 0.84f, "0");
		m.aiSet = Text(m, "AiSetText", 0.58f, 0.84f, "0");
		texts.aiNameText = Text(m, "AiNameText", 0.62f, 0.9f, "AI");
		m.aiScore = Text(m, "AiScoreText", 0.66f, 0.84f, "0");
		m.AiImage = Image(m, "AiImage", 0.78f, 0.86f, 60, 60, null);
		Button(m, "PauseButtonGame", 0.93f, 0.88f, 80, 80);
		// The serve hint, shown by BatMovement when a serve is due.
		m.PullBackTextObj = Text(m, "PullBackText", 0.5f, 0.2f, "PULL RACKET BACK \n AND SWIPE UP").gameObject;
		m.PullBackTextObj.SetActive(false);
		m.swingForwardTextObj = Text(m, "SwingForwardText", 0.5f, 0.12f, "SWIPE FRONT TO SERVE").gameObject;
		m.swingForwardTextObj.SetActive(false);
		if (ads)
		{
			// A top banner in the 480 x 320 layout AdsScript scales from.
			AdsScript banner = Node(m.transform, "AdsBanner", 0.5f, 0.96f).AddComponent<AdsScript>();
			banner.AdsRect = new Rect(90, 0, 300, 25);
			banner.AdsImage = Tex("AdsBanner");
		}
		return m.gameObject;
	}

	static GameObject Pause(Transform holder)
	{
		PauseScreenGamePlayGUIItemManager m = NewScreen<PauseScreenGamePlayGUIItemManager>(holder, "PauseScreenGamePlay");
		Text(m, "PauseTitle", 0.5f, 0.8f, "PAUSED");
		m._GoResumeButton = Button(m, "ResumeButtonGame", 0.5f, 0.62f).gameObject;
		m._GoRetryButton = Button(m, "RestartButtonGame", 0.5f, 0.50f).gameObject;
		m._GoMenuButton = Button(m, "MenuButtonGame", 0.5f, 0.38f).gameObject;
		m._GoChangeBat = Button(m, "ChangePaddleButton", 0.5f, 0.26f).gameObject;
		m._GoChangeBat.SetActive(false);
		return m.gameObject;
	}

	// ---- building blocks, shared with GameScreensShop and GameScreensPopUps ----

	/// <summary>A screen root named as the screen under the (inactive) holder, with its manager.</summary>
	public static T NewScreen<T>(Transform holder, string name) where T : Component
	{
		return Node(holder, name, 0f, 0f).AddComponent<T>();
	}

	/// <summary>A child object at a screen position. Parented first, so it never wakes in the holder.</summary>
	public static GameObject Node(Transform parent, string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 1f);
		return go;
	}

	/// <summary>A button item: a GUITexture w x h pixels centred on (x, y) with its three state textures.</summary>
	public static GUIItemButton Button(Component screen, string name, float x, float y, float w = 160, float h = 50)
	{
		GUITexture texture = Node(screen.transform, name, x, y).AddComponent<GUITexture>();
		texture.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		texture.texture = Tex(name);
		GUIItemButton button = texture.gameObject.AddComponent<GUIItemButton>();
		button._texNormalState = (Texture2D)texture.texture;
		button._texSelectedState = Tex(name + " pressed");
		button._texHoverState = Tex(name + " hover");
		return button;
	}

	/// <summary>An image item centred on (x, y); a blank texture named as the item when none is given.</summary>
	public static GUIItemImage Image(Component screen, string name, float x, float y, float w, float h, Texture tex)
	{
		GUITexture texture = Node(screen.transform, name, x, y).AddComponent<GUITexture>();
		texture.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		texture.texture = tex != null ? tex : Tex(name);
		return texture.gameObject.AddComponent<GUIItemImage>();
	}

	/// <summary>A text item centred on (x, y); z above the items, so a label stands on its button.</summary>
	public static GUIText Text(Component screen, string name, float x, float y, string text, float z = 1f)
	{
		GameObject go = Node(screen.transform, name, x, y);
		go.transform.position = new Vector3(x, y, z);
		GUIText guiText = go.AddComponent<GUIText>();
		guiText.text = text;
		guiText.anchor = TextAnchor.MiddleCenter;
		guiText.alignment = TextAlignment.Center;
		go.AddComponent<GUIItemText>();
		return guiText;
	}

	public static Texture2D Tex(string name)
	{
		Texture2D tex = new Texture2D(2, 2);
		tex.name = name;
		return tex;
	}

	/// <summary>An entry animation ending where the item stands.</summary>
	public static GameObject EntryAnim(GameObject item)
	{
		item.AddComponent<MenuItemEntryAnim>()._EndPos = item.transform.position;
		return item;
	}
}
