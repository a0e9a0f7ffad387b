using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene 1's match objects for GameScenes: the table, net and floor, the pointer's input surfaces,
/// the player's paddle, the player's profile, the challengers, the opponent's prefab and profiles,
/// the ball's prefab and generator and the score. Metres; the player's half is z &lt; 0 (see
/// DESIGN.md "The table"). The values make a point playable: the serve line is z = -1.6, the
/// opponent stands at z = 1.8 and aims its returns at z = -0.8.
/// </summary>
public class GameScenesMatch
{
	public GameObject paddle;

	Transform mPrefabs;
	DataSaveDevice mSave;
	GameManager mGameManager;
	List<GameObject> mScene = new List<GameObject>();

	// The paddle's trigger box: it stands on the input plane's height, the ball waits just above it.
	public static readonly Vector3 PaddleSize = new Vector3(0.35f, 0.3f, 0.2f);
	public const float PaddleHeight = 0.2f;
	public const float MaxForwardZ = -1f;

	public GameScenesMatch(Transform prefabs, DataSaveDevice save, GameManager gameManager)
	{
		mPrefabs = prefabs;
		mSave = save;
		mGameManager = gameManager;
	}

	public List<GameObject> Build()
	{
		Solid("Table", new Vector3(0f, -0.05f, 0f), new Vector3(1.525f, 0.1f, 2.74f), 0.85f);
		Solid("Net", new Vector3(0f, 0.07625f, 0f), new Vector3(1.83f, 0.1525f, 0.01f), 0.3f);
		Solid("Floor", new Vector3(0f, -0.81f, 0f), new Vector3(20f, 0.1f, 20f), 0.5f);
		InputSurfaces();

		paddle = GameScenes.New("PlayerPaddle", typeof(Rigidbody), typeof(BoxCollider), typeof(BatMovement));
		paddle.transform.position = new Vector3(0f, PaddleHeight, -1.6f);
		Kinematic(paddle);
		Trigger(paddle, PaddleSize);
		Mesh(paddle.transform, "PaddleMesh", "PlayerPaddle");
		// Not woken with the scene: the match screen shows it (playerScript.setPaddlePos), the
		// result screens and the shop hide it.

		playerScript player = Profile(paddle.GetComponent<BatMovement>());
		BatMovement bat = paddle.GetComponent<BatMovement>();
		bat.userControlLayer = 1 << GameScenes.UserControlLayer;
		bat.speed = 1f;
		bat._fhighestHightReachedServe = 0.4f;
		bat._fbatInitialYPos = PaddleHeight;
		bat._fbatfinalYPos = PaddleHeight;
		bat._fPositionDiffBallPaddle = -0.15f;
		bat.mplayerScript = player;
		bat.mGameManager = mGameManager;

		Challengers();
		Opponents();
		BallGenerator(bat);
		mScene.Add(GameScenes.New("ScoreManager", typeof(ScoreManager)));
		return mScene;
	}

	/// <summary>Table, net and floor: boxes with their tag and bounciness.</summary>
	void Solid(string name, Vector3 centre, Vector3 size, float bounciness)
	{
		GameObject go = GameScenes.New(name, typeof(BoxCollider));
		go.tag = name;
		go.transform.position = centre;
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.size = size;
		PhysicMaterial material = new PhysicMaterial();
		material.bounciness = bounciness;
		box.material = material;
		mScene.Add(go);
	}

	/// <summary>
	/// What the pointer's ray hits (triggers on the control layer, so the ball flies through them):
	/// a plane at the paddle's height behind the table's end, up to MaxForwardZ, where the paddle goes
	/// where the pointer points; past that, a wall standing on it, which holds the paddle at
	/// MaxForwardZ in a rally and sets it on the serve line while serving.
	/// </summary>
	void InputSurfaces()
	{
		GameObject horz = GameScenes.New("InputHorzBat", typeof(BoxCollider));
		horz.tag = "InputHorzBat";
		horz.transform.position = new Vector3(0f, PaddleHeight - 0.01f, (MaxForwardZ - 5f) / 2f);
		Trigger(horz, new Vector3(6f, 0.02f, 5f + MaxForwardZ));
		GameObject vert = GameScenes.New("InputVeticalBat", typeof(BoxCollider));
		vert.tag = "InputVeticalBat";
		vert.transform.position = new Vector3(0f, PaddleHeight + 5f, MaxForwardZ + 0.01f);
		Trigger(vert, new Vector3(6f, 10f, 0.02f));
		horz.layer = vert.layer = GameScenes.UserControlLayer;
		mScene.Add(horz);
		mScene.Add(vert);
	}

	playerScript Profile(BatMovement bat)
	{
		playerScript player = GameScenes.New("playerScript", typeof(playerScript)).GetComponent<playerScript>();
		player.mgameManager = mGameManager;
		player.mBatMovement = bat;
		player._dataSaveDevice = mSave;
		player._gPaddleObj = paddle;
		player._vDefaultPaddlePos = paddle.transform.position;
		player.TotalCoin = 1000;
		player._sPlayerName = "Player";
		player._tAvtarImage = new Texture[GameScreens.Avatars];
		for (int i = 0; i < player._tAvtarImage.Length; i++)
		{
			player._tAvtarImage[i] = GameScreens.Tex("Avatar" + i);
		}
		string[] names = { "Classic", "Club", "Pro", "Speed", "Spin", "Champion" };
		int[] costs = { 0, 500, 1500, 3000, 5000, 10000 };
		int[] power = { 1, 2, 3, 4, 4, 5 };
		int[] swing = { 1, 2, 2, 3, 5, 5 };
		player.Paddle = new playerScript.PaddleProperties[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			playerScript.PaddleProperties p = new playerScript.PaddleProperties();
			p._sName = names[i];
			p._Cost = costs[i];
			p._fPower = power[i];
			p._fSwing = swing[i];
			p._tPaddleTexture = GameScreens.Tex("Paddle " + names[i]);
			p.batStatusType = i == 0 ? playerScript.PaddleProperties.batStatus.active : playerScript.PaddleProperties.batStatus.locked;
			player.Paddle[i] = p;
		}
		mScene.Add(player.gameObject);
		return player;
	}

	static readonly string[] Names = { "Rookie Ray", "Steady Sam", "Spin Sara", "Master Li" };

	void Challengers()
	{
		ChallengerStatus status = GameScenes.New("ChallengerStatus", typeof(ChallengerStatus)).GetComponent<ChallengerStatus>();
		status._dataSavedevice = mSave;
		int[] sets = { 1, 3, 3, 5 };
		int[] firstWin = { 500, 1000, 1500, 2500 };
		int[] again = { 100, 200, 300, 500 };
		status.challengerData = new ChallengerStatus.challengerStatusData[Names.Length];
		for (int i = 0; i < Names.Length; i++)
		{
			ChallengerStatus.challengerStatusData c = new ChallengerStatus.challengerStatusData();
			c.AIName = Names[i];
			c._iSetValue = sets[i];
			c._iRewardCoinInvincible = firstWin[i];
			c._iRewardCoinDefeted = again[i];
			c.challengerstat = i == 0 ? ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin
				: ChallengerStatus.challengerStatusData.challengerStat.invincible;
			status.challengerData[i] = c;
		}
		mScene.Add(status.gameObject);
	}

	/// <summary>The opponent's prefab and one profile per challenger, harder down the list.</summary>
	void Opponents()
	{
		Vector3 home = new Vector3(0f, PaddleHeight, 1.8f);
		GameObject ai = GameScenes.Prefab(mPrefabs, "AIPlayer", typeof(Rigidbody), typeof(BoxCollider), typeof(AIController));
		ai.transform.position = home;
		Kinematic(ai);
		Trigger(ai, PaddleSize);
		GameObject arm = new GameObject("AIBat");
		arm.transform.parent = ai.transform;
		arm.transform.position = home;
		Mesh(arm.transform, "AIBatMesh", "AIPaddle");
		AIController controller = ai.GetComponent<AIController>();
		controller.aiDefaultPosition = home;
		controller.dropPositionBallMin = -1f;
		controller.dropPositionBallMax = 1f;
		controller.dropBallPositionServePos1 = new Vector3(0.2f, 0f, 0.5f);
		controller.dropBallPositionServePos2 = new Vector3(-0.2f, 0f, 0.5f);
		controller.resetSpeed = 2f;

		AIManager manager = GameScenes.New("AIManager", typeof(AIManager)).GetComponent<AIManager>();
		manager.aiPrefab = ai;
		manager.AI = new AIManager.AIProperties[Names.Length];
		for (int i = 0; i < Names.Length; i++)
		{
			AIManager.AIProperties p = new AIManager.AIProperties();
			p.AIname = Names[i];
			p.swingProbability = new int[] { 30, 25, 50, 50 }[i];
			p.maxReachedSpeed = 4f + 1.5f * i;
			p.serveSpeedReached = 4f + 1.5f * i;
			p.resetSpeedtoInitialPos = 2f + 0.5f * i;
			// Stamina drains by the distance moved times this factor / 100; once it is below the
			// speed cut-off the opponent slows down and misses, so a long rally wears it out (the
			// first challenger after about five shots). Each point restores it, a little lower.
			p.staminaReducingFactor = 100f - 20f * i;
			// A flat serve onto dropBallPositionServePos1/2.
			p.throwAngleServe = 0f;
			p._fTotalStamina = p.maxReachedSpeed + 2.5f + 1.5f * i;
			// The first challenger always meets the ball at the middle of its arc: a steady opponent.
			p.shotSelectionProbability = i == 0 ? new float[] { 0f, 1f, 0f } : new float[] { 1f, 2f, 1f };
			p.angleSelection = new float[] { 20f, 20f, 20f };
			p.zPositionSelection = new float[] { -0.8f, -0.8f, -0.8f };
			p.shotVariationProbability = i == 0 ? new float[] { 0f, 0f, 1f, 0f } : new float[] { 2f + i, 3f, 5f - i, 0.5f * i };
			p.swingMagnitude = new float[] { 0.05f, 0.1f, 0.15f };
			p.swingprobabilityArray = new float[] { 3f, 2f, 1f };
			p.PaddleTexture = GameScreens.Tex("AIPaddle " + Names[i]);
			p.AIpic = GameScreens.Tex("AIPic " + Names[i]);
			manager.AI[i] = p;
		}
		mScene.Add(manager.gameObject);
	}

	void BallGenerator(BatMovement bat)
	{
		GameObject ball = GameScenes.Prefab(mPrefabs, "Ball", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(BallHandler));
		ball.tag = "Ball";
		ball.GetComponent<SphereCollider>().radius = 0.02f;
		ball.GetComponent<MeshRenderer>().material = GameScenes.Mat("Ball");

		InputManager input = GameScenes.New("InputManager", typeof(InputManager)).GetComponent<InputManager>();
		BallGeneration generation = GameScenes.New("BallGeneration", typeof(BallGeneration)).GetComponent<BallGeneration>();
		// The player's ball waits just above the paddle's box on the serve line.
		generation._vplayergenerationPos = new Vector3(0f, PaddleHeight + PaddleSize.y / 2f + 0.05f, -1.6f);
		generation._vaigenerationPos = new Vector3(0f, 0.37f, 1.6f);
		generation.ballPrefab = ball;
		generation.mInputManager = input;
		generation.mBatMovement = bat;
		generation.mGameManager = mGameManager;
		mScene.Add(input.gameObject);
		mScene.Add(generation.gameObject);
	}

	/// <summary>A bat: moved by its script, never by gravity.</summary>
	static void Kinematic(GameObject go)
	{
		go.GetComponent<Rigidbody>().isKinematic = true;
		go.GetComponent<Rigidbody>().useGravity = false;
	}

	static void Trigger(GameObject go, Vector3 size)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
	}

	static void Mesh(Transform parent, string name, string texture)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = parent.position;
		go.AddComponent<MeshRenderer>().material = GameScenes.Mat(texture);
	}
}
