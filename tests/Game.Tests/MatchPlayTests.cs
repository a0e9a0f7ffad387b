using System;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// A match played as the player plays it: the paddle pulled back and swiped with the pointer, the
/// ball and the opponent watched as they move, the pop-ups read off the screen.
/// </summary>
public class MatchPlayTests : GameTest
{
	static GameObject Ball { get { return GameObject.Find("Ball(Clone)"); } }
	static Vector3 Pos { get { return Ball.transform.position; } }
	static Vector3 Vel { get { return Ball.GetComponent<Rigidbody>().velocity; } }
	static Vector3 Opponent { get { return AIController.instance.transform.position; } }

	void ToMatch(int challenger)
	{
		Do("tap Play", "wait 1", "tap Challenger" + challenger, "wait 1", "tap TapToContinue", "wait 3");
	}

	// The screen pixel over the paddle's place (x, z) behind the player's end.
	static string At(float x, float z)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, GameScenesMatch.PaddleHeight, z));
		return Mathf.RoundToInt(s.x) + " " + Mathf.RoundToInt(s.y);
	}

	void Toss(float x) { Do("drag " + At(x, -1.6f) + " " + At(x, -2f) + " 0.2"); }
	// A swipe up the table through x, from side to side by 2 * side on the way.
	void Swipe(float x, float side = 0f) { Do("drag " + At(x - side, -2f) + " " + At(x + side, -1f) + " 0.1"); }

	void Serve(float x)
	{
		Toss(x);
		Swipe(x);
		Assert.True(Until(() => Vel.z > 0f));                        // the falling ball meets the paddle
	}

	// Swipes through the opponent's ball just up off the player's half, where it will cross z -1.5.
	void Return(Vector3 bounce, float side = 0f)
	{
		Swipe(bounce.x + Vel.x * (bounce.z + 1.5f) / -Vel.z, side);
		Assert.True(Until(() => Vel.z > 0f));
	}

	// Runs frames until `until` holds (true), or the ball is gone or the time is up (false).
	bool Until(Func<bool> until, float seconds = 3f)
	{
		for (float t = 0; t < seconds && Ball; t += 0.02f)
		{
			if (until()) return true;
			Do("wait 0.02");
		}
		return Ball && until();
	}

	// Someone hits the ball: its way along the table turns over.
	bool UntilHit()
	{
		float way = Mathf.Sign(Vel.z);
		return Until(() => Mathf.Sign(Vel.z) != way);
	}

	// Runs frames until the ball comes up off the table; where it bounced (the test fails if it does not).
	Vector3 NextBounce()
	{
		float vy = 0;
		Assert.True(Until(() => { bool up = vy < 0 && Vel.y > 0 && Pos.y < 0.1f; vy = Vel.y; return up; }));
		return Pos;
	}

	// Lets the point run to its end; what the screen shows then (the pop-up).
	string PointEnds()
	{
		for (int i = 0; i < 500 && Ball; i++) Do("wait 0.02");
		Do("wait 0.5");
		return Screen();
	}

	void NextBall() { for (int i = 0; i < 500 && !Ball; i++) Do("wait 0.02"); }

	// A point the player loses: its own serve wide of the table (a fault), the opponent's let go.
	string LosePoint()
	{
		NextBall();
		if (Pos.z < 0f) Serve(0.59f);
		return PointEnds();
	}

	[Fact]
	public void Serve_PullBackTosses_SwipeServes_OpponentMeetsIt()
	{
		Start();
		ToMatch(0);
		Assert.Contains("\"PULL RACKET BACK \\n AND SWIPE UP\"", Screen());
		Vector3 waiting = Pos;
		Toss(0f);
		Assert.True(Pos.y > waiting.y + 0.1f);                       // tossed up
		Assert.Contains("\"SWIPE FRONT TO SERVE\"", Screen());
		Swipe(0f);
		Assert.True(Until(() => Vel.z > 0f));
		Assert.Contains("[sound] player hit normal shot", Out.ToString());
		Vector3 home = Opponent;
		Assert.True(NextBounce().z < 0f);                            // the server's own half first
		Vector3 landing = NextBounce();                              // then the opponent's
		Assert.InRange(landing.z, 0f, 1.37f);
		Assert.InRange(landing.x, -0.7625f, 0.7625f);
		Assert.True(Mathf.Abs(Opponent.x - landing.x) < Mathf.Abs(home.x - landing.x));
		Assert.True(UntilHit());                                     // it meets the ball
		Assert.True(Vel.z < 0f);
		Assert.True(Vector3.Distance(Opponent, Pos) < 0.3f);
	}

	// The player's return of the opponent's first return, right after the swipe, with paddle `paddle`.
	Vector3 RallyShot(int paddle)
	{
		Start();
		Random.InitState(5);                                         // the opponent's choices alike each time
		playerScript.instance.activatePaddle(paddle);                // the shop's choice, before the match
		ToMatch(0);
		Serve(0f);
		Assert.True(UntilHit());
		Return(NextBounce());
		return Vel;
	}

	[Fact]
	public void Return_OpponentsServeAndRallyBall_ShotFollowsPaddlePowerAndSwing()
	{
		Vector3 shot = RallyShot(0);                                 // power 1
		Assert.InRange(NextBounce().z, 0f, 1.37f);                   // onto the opponent's half
		Assert.Contains("AiScoreText \"1\"", PointEnds());           // its next return let go
		NextBall();
		Serve(0f);
		Assert.True(UntilHit());
		Swipe(NextBounce().x + 0.5f);                                // a stroke wide of the ball
		Assert.Contains("ServeChangeText", PointEnds());
		NextBall();
		Assert.True(Pos.z > 0f);                                     // the opponent's serve:
		Assert.InRange(NextBounce().z, 0f, 1.37f);                   // its own half, then the player's
		Vector3 bounce = NextBounce();
		Assert.True(bounce.z < 0f);
		Return(bounce, 0.15f);
		// Swung sideways over this stroke's own time alone: spin at paddle 0's swing cap (level 1: 2).
		Assert.Equal(2f, BatMovement.instance.swingValue);
		Assert.InRange(NextBounce().z, 0f, 1.37f);

		Vector3 strong = RallyShot(3);                               // power 4, the same swipe
		Assert.True(strong.z > shot.z + 1f, shot + " " + strong);
	}

	[Fact]
	public void Opponent_ReturnsOntoPlayersHalf_StaminaFallsBetweenPoints()
	{
		Start();
		ToMatch(0);
		float fresh = AIController.instance.pointStamina, least = fresh;
		Serve(0f);
		for (int shot = 0; shot < 2; shot++)                         // the serve, then a rally ball
		{
			Assert.True(UntilHit());
			Assert.True(Vel.z < 0f);
			least = Mathf.Min(least, AIController.instance.pointStamina);
			Vector3 bounce = NextBounce();
			Assert.InRange(bounce.z, -1.37f, 0f);
			Assert.InRange(bounce.x, -0.7625f, 0.7625f);
			if (shot == 0) Return(bounce);
		}
		Assert.Contains("AiScoreText \"1\"", PointEnds());           // let go: the opponent's point
		NextBall();
		Assert.InRange(AIController.instance.pointStamina, least + 0.1f, fresh - 0.01f);   // restored, a little lower
	}

	static void Score(int player, int ai) { ScoreManager.instance.ScorePlayer = player; ScoreManager.instance.ScoreAi = ai; }

	[Fact]
	public void Points_PopUpsAsAPlayerSeesThem_SetScreenAndNextSet()
	{
		Start();
		// As after beating Rookie Ray: Steady Sam (3 sets, 2 win the match) can be picked.
		ChallengerStatus.instance.challengerData[1].challengerstat = ChallengerStatus.challengerStatusData.challengerStat.firstTimeWin;
		ToMatch(1);
		string seen = LosePoint();
		Assert.Contains("FaultText \"FAULT\"", seen);
		Assert.Contains("AiScoreText \"1\"", seen);
		LosePoint();
		// Scores are set right before some points (reaching them by play takes long); the point is played.
		Score(5, 9);
		Assert.Contains("SetPointText \"SET POINT\"", LosePoint());   // the opponent's serve let go: 5-10
		Score(5, 6);
		Assert.Contains("ServeChangeText \"SERVE CHANGE\"", LosePoint());   // its second serve
		NextBall();
		Assert.True(Pos.z < 0f);                                     // the player's serve now
		LosePoint();
		LosePoint();
		Score(10, 9);
		Assert.Contains("DeuceText \"DEUCE\"", LosePoint());
		seen = LosePoint();
		Assert.Contains("AdvantageText \"ADVANTAGE\"", seen);
		Assert.Contains("NameText \"Steady Sam\"", seen);
		seen = LosePoint();                                          // 10-12
		Assert.Contains("SetTitle \"SET\"", seen);
		Assert.Contains("WinnerImage [AIPic Steady Sam]", seen);
		Do("tap TapButton", "wait 1");
		seen = Screen();                                             // the next set
		Assert.Contains("PlayerScoreText \"0\"", seen);
		Assert.Contains("AiScoreText \"0\"", seen);
		Assert.Contains("AiSetText \"1\"", seen);
		Assert.Contains("[body] Ball(Clone)", seen);
		LosePoint();
		seen = LosePoint();
		Assert.Contains("ScoreServer \"0\"", seen);                  // the score pop-up: 0-2
		Assert.Contains("ScoreReceiver \"2\"", seen);
		Score(3, 9);
		Assert.Contains("MatchPointText \"MATCH POINT\"", LosePoint());
		Assert.DoesNotContain("[exception]", Out.ToString());
	}
}
