using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Shot = BallHandler.scoreEnum;

/// <summary>
/// The match rules as BallHandler and ScoreManager join them in the game's scene 1: balls moved by
/// the engine stand-in for the bounce rules, ScoreManager's pop-up choices from set scores.
/// </summary>
public class MatchRulesTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	const Shot P = Shot.scorePlayer, AI = Shot.scoreAI;

	public MatchRulesTests()
	{
		Engine.Reset();
		foreach (FieldInfo f in typeof(EventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		Engine.Out = log;
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		GameScenes.Register();
		Application.LoadLevel(1);
		Engine.Step();
		ChallengerStatus.instance._iselectedChallengerIndex = 1;      // 3 sets: 2 win the match
		AIManager.instance.generateAI("Rookie Ray");
		Engine.Step();
		BallGeneration._iplayerServeCount = 1;                         // as after the player's first serve
		BallGeneration._iaiServeCount = 0;
	}

	public void Dispose()
	{
		Assert.DoesNotContain("[exception]", log.ToString());
	}

	static ScoreManager Score { get { return ScoreManager.instance; } }

	// A ball just hit by `by` from `from` with velocity v, as BatMovement / AIController leave it.
	static BallHandler Hit(Vector3 from, Vector3 v, Shot by, bool serve)
	{
		BallHandler ball = UnityEngine.Object.Instantiate(BallGeneration.instance.ballPrefab, from, Quaternion.identity).GetComponent<BallHandler>();
		ball.Init();
		ball.serveFind(serve ? BallHandler.serveOnOff.serveOn : BallHandler.serveOnOff.serveOff);
		ball.scoreFind(by);
		Rigidbody rb = ball.GetComponent<Rigidbody>();
		rb.isKinematic = false;
		rb.useGravity = true;
		rb.velocity = v;
		return ball;
	}

	// Runs until the ball has ended the point; returns "<player>-<ai> <pop-up>", the pop-up taken down.
	static string Play(BallHandler ball, Func<bool> during = null)
	{
		for (int i = 0; i < 500 && ball; i++)
		{
			Engine.Step();
			if (during != null && ball) during();
		}
		return Score.ScorePlayer + "-" + Score.ScoreAi + " " + PopUp(true);
	}

	static string PopUp(bool remove)
	{
		Engine.Step();
		GUIItemsManager screen = GameManager.instance._popUpScreenManager.mcurGUIItemsManager;
		if (screen == null) return "none";
		if (remove) UnityEngine.Object.Destroy(screen.gameObject);
		return screen.name.Replace("(Clone)", "");
	}

	static void Set(int player, int ai) { Score.ScorePlayer = player; Score.ScoreAi = ai; }

	[Fact]
	public void Serves_GoodAndFault_OpponentMeetsTheBall()
	{
		AIController ai = AIController.instance;
		BatMovement bat = BatMovement.instance;
		bool aiReturned = false, strokeBegan = false;
		BallHandler ball = Hit(new Vector3(0f, 0.4f, -1.6f), new Vector3(0.25f, 1.25f, 2.5f), P, true);
		string result = Play(ball, () => {
			aiReturned |= ball.senderPlayer == AI;
			strokeBegan |= bat.InputStateType == BatMovement.InputState.batInputStart && !bat.collisionflag && ball.transform.position.z < 0f && aiReturned;
			return true;
		});
		Assert.Equal(ai.shotSelctionProbability.Length, ai.selectedhitPos.Count);
		Assert.Equal(ai.selectedhitPos.Count, ai.selectedhitTime.Count);
		Assert.All(ai.selectedhitPos, p => Assert.True(p.z > 0f && p.y > 0f));
		Assert.True(aiReturned && strokeBegan);
		Assert.Equal("0-1 ScorePopUpScreen", result);             // not returned: the opponent's point

		// Straight onto the opponent's half: a fault.
		Assert.Equal("0-2 FaultScreen", Play(Hit(new Vector3(0f, 0.4f, -1.6f), new Vector3(0f, 1f, 5f), P, true)));

		// The opponent's serve, rising at its serve angle: onto the spot it aims at on its half, then
		// the player's; the player may return it then.
		BallGeneration._iplayerServeCount = 2;
		ai.rotationAngleServe = 20f;
		Score.ballgenerationHandler();
		ball = BallHandler.instance;
		bool returnable = false;
		float vy = 0f, landed = float.NaN;
		result = Play(ball, () => {
			returnable |= bat.setisAiServe && ball.transform.position.z < 0f;
			if (float.IsNaN(landed) && vy < 0f && ball.GetComponent<Rigidbody>().velocity.y > 0f) landed = ball.transform.position.z;
			vy = ball.GetComponent<Rigidbody>().velocity.y;
			return true;
		});
		Assert.InRange(landed, ai.dropBallPositionServePos1.z - 0.2f, ai.dropBallPositionServePos1.z + 0.2f);
		Assert.True(returnable);
		Assert.Equal("0-3 ScorePopUpScreen", result);
	}

	[Fact]
	public void RallyPoints_EachWayAPointEnds_PauseAndGiveUp()
	{
		Vector3 bat = new Vector3(0f, 0.2f, -1.5f);
		Assert.Equal("0-1 ScorePopUpScreen", Play(Hit(bat, new Vector3(0f, 1f, 1.5f), P, false)));     // on the hitter's own half
		Assert.Equal("0-2 ScorePopUpScreen", Play(Hit(new Vector3(0f, 0.15f, -0.5f), new Vector3(0f, 0f, 4f), P, false)));   // into the net, back
		Assert.Contains("[sound] ball net", log.ToString());
		Assert.Equal("0-3 ScorePopUpScreen", Play(Hit(bat, new Vector3(0f, 2f, 8f), P, false)));      // long: the floor first
		AIController.instance.enabled = false;                                                         // the opponent misses
		Assert.Equal("1-3 ScorePopUpScreen", Play(Hit(bat, new Vector3(0.7f, 2f, 4f), P, false)));
		Assert.Equal("2-3 ScorePopUpScreen", Play(Hit(new Vector3(0f, 0.3f, 1.6f), new Vector3(0f, 1f, -1.5f), AI, false)));

		// Pause stops the ball and keeps its speed; Resume goes on; GiveUp takes it away and resets the score.
		BallHandler ball = Hit(bat, new Vector3(0f, 2f, 4f), P, false);
		Engine.Run(0.1f);
		Vector3 at = ball.transform.position, v = ball.GetComponent<Rigidbody>().velocity;
		GameManager.instance.gameModeState(GameManager.gameState.Pause);
		Engine.Run(0.5f);
		Assert.Equal(at, ball.transform.position);
		GameManager.instance.gameModeState(GameManager.gameState.Resume);
		Assert.Equal(v, ball.GetComponent<Rigidbody>().velocity);
		Engine.Step();
		Assert.NotEqual(at, ball.transform.position);
		GameManager.instance.gameModeState(GameManager.gameState.GiveUp);
		Engine.Step();
		Assert.False(ball);
		Assert.Equal(0, Score.ScorePlayer + Score.ScoreAi);
	}

	[Fact]
	public void PopUpChoices_DeuceAdvantageSetPointMatchPointServeChange()
	{
		BallGeneration._iplayerServeCount = 0;
		GameManager.instance._mainScreenManager.LoadScreen("GameAreaScreen");
		Engine.Run(1f);                              // the match screen starts the match: the player's first serve
		Assert.Equal(1, BallGeneration._iplayerServeCount);
		Set(9, 10); Score.updateScore(P, false);
		Assert.Equal("DeuceScreen", PopUp(false));
		Score.updateScore(P, false);
		Assert.Equal("AdvantageScreen", PopUp(false));
		Assert.Equal("Player", ((AdvantagepopUpGUIItemsManager)GameManager.instance._popUpScreenManager.mcurGUIItemsManager).Name);
		Score.updateScore(AI, false);
		Assert.Equal("DeuceScreen", PopUp(false));
		Score.updateScore(AI, false);
		Assert.Equal("Rookie Ray", ((AdvantagepopUpGUIItemsManager)GameManager.instance._popUpScreenManager.mcurGUIItemsManager).Name);
		Engine.Run(3f);                              // the advantage pop-up has no close: the next serve comes by itself
		Assert.True(BallHandler.instance);
		Assert.Equal(0, BallGeneration._iplayerServeCount);

		BallGeneration._iplayerServeCount = 1;
		Set(9, 5); Score.updateScore(P, false);
		Assert.Equal("SetPointScreen", PopUp(false));
		Score.PlayerWinCount = 1;
		Set(9, 5); Score.updateScore(P, false);
		Assert.Equal("MatchPointScreen", PopUp(false));
		Set(3, 9); Score.updateScore(AI, false);
		Assert.Equal("SetPointScreen", PopUp(false));
		Set(3, 4); Score.updateScore(AI, false);
		Assert.Equal("ScorePopUpScreen", PopUp(false));
		BallGeneration._iplayerServeCount = 2;       // the player's second serve: the opponent serves next
		BallGeneration._iaiServeCount = 0;
		Set(3, 4); Score.updateScore(AI, false);
		Assert.Equal("ServeChangeScreen", PopUp(false));
		Assert.Equal("5", GameAreaGUIItemManager.instance.aiScore.text);
	}

	[Fact]
	public void Sets_ASetWon_TheMatchWonAndLost()
	{
		int gameOver = 0;
		EventManager.GameOver += () => gameOver++;
		Set(10, 8); Score.updateScore(P, false);
		Assert.Equal("SetScreen", PopUp(true));
		Assert.Equal(1, Score.PlayerWinCount);
		Assert.Equal(0, Score._SetWinnerID);
		Score.getWinner();                          // the set screen's close: the next set begins
		Assert.Equal(0, Score.ScorePlayer + Score.ScoreAi);
		Assert.True(BallHandler.instance);
		Assert.Equal(0, gameOver);

		Set(12, 13); Score.updateScore(AI, false);
		Assert.Equal(1, Score._SetWinnerID);
		Score.getWinner();
		Set(11, 10); Score.updateScore(P, false);
		Assert.Equal(2, Score.PlayerWinCount);
		Score.getWinner();
		Assert.Equal("WinScreen", PopUp(true));
		Assert.Equal(1, gameOver);

		GameManager.instance.gameModeState(GameManager.gameState.Reamatch);
		Assert.Equal(0, Score.PlayerWinCount + Score.AiWinCount + Score.ScorePlayer + Score.ScoreAi);
		Score.AiWinCount = 1;
		Set(0, 10); Score.updateScore(AI, false);
		Score.getWinner();
		Assert.Equal("LoseScreen", PopUp(false));
		Assert.Equal(2, gameOver);
	}
}
