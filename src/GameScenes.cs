using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's scenes, built in code in place of the engine's scene files: 0 boots (LoadingScreen),
/// 1 is the game, "Stadium2Scene" is the second stadium, loaded on top of scene 1 from the shop.
/// Objects are made inactive, wired, then woken in order, so each Awake finds its inspector
/// values and the singletons that later Starts read exist. The match objects (table, input
/// surfaces, paddles, ball, profiles) are in GameScenesMatch.
/// </summary>
public static class GameScenes
{
	public const int UserControlLayer = 8;

	public static void Register()
	{
		Application.RegisterScene(0, "LoadingScene", BuildBoot);
		Application.RegisterScene(1, "GameScene", BuildGame);
		Application.RegisterScene(2, "Stadium2Scene", BuildStadium2);
	}

	static void BuildBoot()
	{
		Wake(Camera("Main Camera"), New("LoadingScreen", typeof(LoadingScreen)));
	}

	static void BuildStadium2()
	{
		GameObject stadium = New("Stadium2", typeof(CheckSceneLoaded2));
		stadium.AddComponent<MeshRenderer>().material = Mat("Staples Arena");
		Wake(stadium);
	}

	static void BuildGame()
	{
		List<GameObject> scene = new List<GameObject>();
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		GameObject cam = Camera("Main Camera");
		cam.transform.position = new Vector3(0f, 1.3f, -3.3f);
		cam.transform.rotation = Quaternion.Euler(18f, 0f, 0f);
		scene.Add(cam);

		GameObject stadium = New("Stadium1");
		stadium.AddComponent<MeshRenderer>().material = Mat("Stadium1");
		scene.Add(stadium);

		// Sound first: SoundManagerImplementation finds these two by name when it first wakes.
		GameObject musicBox = New("MusicBox", typeof(AudioSource), typeof(MusicPlayer));
		GameObject sfxBox = New("SoundFXBox", typeof(AudioSource), typeof(SoundPlayer));
		musicBox.GetComponent<AudioSource>().loop = true;
		scene.Add(musicBox);
		scene.Add(sfxBox);

		DataSaveDevice save = New("DataSaveDevice", typeof(DataSaveDevice)).GetComponent<DataSaveDevice>();
		GameManager gameManager = New("GameManager", typeof(GameManager)).GetComponent<GameManager>();
		scene.Add(save.gameObject);
		scene.Add(gameManager.gameObject);

		GameScenesMatch match = new GameScenesMatch(prefabs.transform, save, gameManager);
		scene.AddRange(match.Build());

		gameComponent component = New("gameComponent", typeof(gameComponent)).GetComponent<gameComponent>();
		component.stadium.Add(stadium);
		scene.Add(component.gameObject);

		GameObject trail = Prefab(prefabs.transform, "SwipeTrail", typeof(TrailRenderer), typeof(TrailTest));
		TrailManager trails = New("TrailManager", typeof(TrailManager)).GetComponent<TrailManager>();
		trails.swipeTrailPrefab = trail;
		scene.Add(trails.gameObject);

		scene.Add(New("SharedScreenManagerHandler", typeof(SharedScreenManagerHandler)));
		ScreenManager main = New("ScreenManager", typeof(ScreenManager)).GetComponent<ScreenManager>();
		main._groupName = "mainManager";
		main.defaultScreen = "HomeScreenButton";
		main._screenPrefabs = GameScreens.MainScreens(prefabs.transform);
		ScreenManager popUp = New("PopUpScreenManager", typeof(ScreenManager)).GetComponent<ScreenManager>();
		popUp._groupName = "ScorePopManager";
		popUp.defaultScreen = string.Empty;
		popUp._screenPrefabs = GameScreens.PopUpScreens(prefabs.transform);

		gameManager._mainScreenManager = main;
		gameManager._popUpScreenManager = popUp;
		gameManager._gPlayerPaddle = match.paddle;
		gameManager.shopStadium2CoinReq = 1500;
		gameManager._sliderSpeedvalue = GameScreens.SliderStartX;
		gameManager.SliderValue = 0.5f;

		SoundManager1 sounds = New("SoundManager1", typeof(AudioSource), typeof(SoundManager1)).GetComponent<SoundManager1>();
		sounds._MainScreenManager = main;
		sounds._dataSavedevice = save;
		sounds.addCoinSound = Clip("add coin");
		sounds.BallBounceSound = Clip("ball bounce");
		sounds.AIBallReturnSound = Clip("smashShot");
		sounds.BallHitNetSound = Clip("ball net");
		sounds.BallHitEnvSound = Clip("ball floor");
		sounds.BallGenerationsound = Clip("BallGeneration");
		sounds.faultSound = Clip("fault");
		sounds.guiSound = Clip("Table Tennis Menu Tune");
		sounds.gamePlaySound = Clip("gameplay bg crowd");
		sounds.SetWinSound = Clip("set win");
		sounds.SetLostSound = Clip("Set loss");
		sounds.GameWinSound = Clip("game win");
		sounds.GameLostSound = Clip("game lost");
		sounds.normalButtonSound = Clip("button");
		sounds.DeuceSound = Clip("deuce");
		sounds.serveSound = Clip("player hit normal shot ");
		sounds.setPointSound = Clip("set point");
		sounds.serveChangeSound = Clip("serve change");
		sounds.matchPointSound = Clip("match point");
		sounds.ShotSound = new AudioClip[] { Clip("player hit normal shot "), Clip("smashShot"), Clip("player hit spin sound") };

		scene.Add(sounds.gameObject);
		scene.Add(main.gameObject);
		scene.Add(popUp.gameObject);
		Wake(scene.ToArray());
	}

	// ---- building blocks, shared with GameScenesMatch ----

	/// <summary>A scene object, inactive until Wake, so no Awake runs before its fields are set.</summary>
	public static GameObject New(string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (System.Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>A prefab: an object under the inactive holder, so it never wakes.</summary>
	public static GameObject Prefab(Transform holder, string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = holder;
		foreach (System.Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	public static void Wake(params GameObject[] objects)
	{
		foreach (GameObject go in objects)
		{
			go.SetActive(true);
		}
	}

	static GameObject Camera(string name)
	{
		GameObject go = New(name, typeof(Camera));
		go.tag = "MainCamera";
		go.GetComponent<Camera>().fieldOfView = 60f;
		return go;
	}

	public static Material Mat(string textureName)
	{
		Material material = new Material(Shader.Find("Diffuse"));
		material.mainTexture = GameScreens.Tex(textureName);
		return material;
	}

	static AudioClip Clip(string name)
	{
		return Resources.Load(name) as AudioClip;
	}
}
