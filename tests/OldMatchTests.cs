/*
 * Plays the older table-tennis scenes with simulated mouse input. The tests check serving,
 * rallies, scoring, faults, smash and swing shots, and the pause, reset and scene-change messages.
 * Some tests load Environment1 and drive the bat through Mouse, and others set GamePlayManager's
 * turn and serve flags directly (AiServes, Flight) to start from a chosen state. Until steps
 * frames until a condition holds and then asserts it, so a stalled rally fails within its limit
 * rather than hanging.
 */
using System;
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;
using static Kit;

// The older match (Environment1..3). Mouse y 200 puts the bat at z 5, y 150 (after a press) at 5.5;
// the player serves first.
public class OldMatchTests
{
	static GamePlayManager G => Kit.Get<GamePlayManager>("GamePlayManager");
	static DataManager D => Kit.Get<DataManager>("DataManager");
	static UiManager Ui => Kit.Get<UiManager>("UiManager");
	static Transform Ball => Kit.Find("Ball").transform;
	static Rigidbody Rb => Ball.GetComponent<Rigidbody>();
	/// <summary>
	/// The tap count that the bounce and fault checks watch on the ball.
	/// </summary>
	static int Taps => Ball.GetComponent<BallScript>().TapCount;
	static Transform Bat => Kit.Find("bat1").transform;
	static Transform Ai => Kit.Find("AiBat").transform;
	/// <summary>
	/// Counts plays of a named clip on the main camera's AudioSource.
	/// </summary>
	static int Played(string clip) => Camera.main.GetComponent<AudioSource>().played.Count(c => c.name == clip);
	static GooglePlayManager Play => Singleton<GooglePlayManager>.Instance;

	static void Until(Func<bool> done, float max = 10)
	{
		// Allows max / 0.02 frames (500 for the default 10); the final assert fails if the
		// condition never held.
		for (int i = 0; i < max / 0.02f && !done(); i++) Engine.RunFrames(1);
		Assert.True(done());
	}

	static void AiServes()
	{
		GamePlayManager g = G;
		// The flags are set before play goes on, so the AI serves instead of the player.
		g.playerServe = g.playerTurn = false;
		g.aiserve = g.aiTurn = true;
	}

	// The player serves from z 5 and steps back to 5.5; returns once the AI has sent the ball back.
	static void ServeAndAwaitReturn()
	{
		Kit.Fresh("Environment1");
		Mouse(640, 200, true);
		Kit.Run(1.2f);
		Mouse(640, 150);
		// Waits until it is the player's turn again and the serve flag has cleared, after the AI's
		// return.
		Until(() => G.playerTurn && !G.serveStarted);
	}

	[Fact]
	public void PlayerServeLiftsTheBallAndSendsItAlongTheSwipe()
	{
		Kit.Fresh("Environment1");
		Mouse(590, 170, true);
		Kit.Run(0.2f);
		// Pressing lifts the ball to the bat's x at height 4 and z 3.36.
		Assert.Equal(new Vector3(Bat.position.x, 4, 3.36f), Ball.position);
		Assert.True(Bat.position.x > 0.8f && Bat.position.z > 5.36f && G.PlayMode);
		Mouse(590, 260);
		Mouse(590, 260);
		// Moving to y 260 pulls the bat back below z 5.36 and turns PlayMode off while it is held.
		Assert.True(Bat.position.z < 5.36f && !G.PlayMode);
		Mouse(400, 260);
		Kit.Run(0.7f);
		// The swipe to x 400 launches the serve between 0.7 and 0.8 s later.
		Assert.False(G.serveStarted);
		Kit.Run(0.1f);
		Assert.True(G.serveStarted && G.aiTurn && !G.playerTurn && !G.playerServe && G.PlayMode);
		Assert.Equal(1.8f, G.m_SwipeEndPos.x);
		// The ball's x-to-z velocity ratio follows the swipe end: 1.8 / 4 = 0.45.
		Assert.Equal(1.8f / 4, Rb.velocity.x / Rb.velocity.z, 2);
		Assert.True(Rb.velocity.z < -7 && Ball.GetComponent<TrailRenderer>().enabled);
		Assert.Equal(1, Played("batHitting"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AiServeSweepsThenDropsTheBallTowardThePlayer()
	{
		Kit.Fresh("Environment1");
		AiServes();
		Kit.Run(0.02f);
		float lo = 0, hi = 0;
		Until(() =>
		{
			lo = Math.Min(lo, Ai.position.x); hi = Math.Max(hi, Ai.position.x);
			// pinned to the bat each Update; the sweep steps after it
			if (!G.serviceAcivated) Assert.True(Math.Abs(Ball.position.x - Ai.position.x) < 0.11f && Ball.position.z == -4.16f);
			return G.serviceAcivated;
		});
		// The AI serve starts between 1.7 and 5.9 s.
		Assert.InRange(Time.time, 1.7f, 5.9f);
		// The sweep reaches between 2.5 and 2.85 on each side.
		Assert.True(lo > -2.85f && lo < -2.5f && hi > 2.5f && hi < 2.85f);
		Assert.True(Rb.useGravity);
		Engine.RunFrames(1);
		// One frame after activation, the ball heads to the player at more than z 5 and the turn
		// flags flip.
		Assert.True(G.playerTurn && !G.aiTurn && !G.aiserve && G.serveStarted && Rb.velocity.z > 5);
		Assert.Equal(1, Played("batHitting"));
		// Two table taps put the ball on the player's side, z > 0.
		Until(() => Taps == 2);
		Assert.True(Ball.position.z > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RallyPlayerAndAiHitInTurn()
	{
		ServeAndAwaitReturn();
		// The serve and the AI's return give two bat hits so far.
		Assert.Equal(2, Played("batHitting"));
		Assert.True(Rb.velocity.z > 11 && Ball.GetComponent<TrailRenderer>().enabled);
		Until(() => G.aiTurn);
		// A return from the rest position, z 5.5, gives batSpeed 12.5.
		Assert.Equal(12.5f, G.batSpeed);
		Assert.True(Rb.velocity.z < -12);
		Assert.Equal(3, Played("batHitting"));
		Until(() => G.playerTurn);
		Assert.True(Rb.velocity.z > 11);
		Mouse(640, 185);
		Until(() => G.aiTurn);
		// A bat moved forward lowers batSpeed by its distance ahead of 5.5: a bat at 5.2 gives
		// 12.2.
		Assert.Equal(12.5f - (5.5f - Bat.position.z), G.batSpeed, 3);
		Assert.True(Bat.position.z < 5.5f);
		Assert.Equal(5, Played("batHitting"));
		// A rally alone scores nothing.
		Assert.Equal(0, D.mainPlayerScore + D.opponentScore);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TableBounceCountsAndAnUnbouncedHitIsAFault()
	{
		Kit.Fresh("Environment1");
		Mouse(640, 200, true);
		Until(() => Taps == 1);
		// The serve's first bounce plays tableTap, turns gravity on and leaves an active ballPrint
		// clone, which is gone within 0.32 s.
		Assert.Equal(1, Played("tableTap"));
		Assert.True(Rb.useGravity);
		Assert.Contains(Engine.Objects, o => o.name == "ballPrint(Clone)" && o.activeInHierarchy);
		Kit.Run(0.32f);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "ballPrint(Clone)");
		Until(() => G.playerTurn && !G.serveStarted);
		Until(() => !G.PlayMode);
		// With no return from the player, play stops with no taps counted and the error message
		// shown.
		Assert.Equal(0, Taps);
		Assert.True(G.errormessage.activeSelf);
		Kit.Run(1.9f);
		// The point is given between 1.9 and 2.0 s later, then the message hides and the AI
		// serves.
		Assert.Equal(0, D.opponentScore);
		Kit.Run(0.1f);
		Assert.Equal("1", Ui.opponentScore_Lbl.text);
		Assert.True(!G.errormessage.activeSelf && G.PlayMode && G.aiserve);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointsCountAndTheServeChangesEveryTwo()
	{
		Kit.Fresh("Environment1");
		AiController.batspeed = 1; // the AI bat keeps its x
		Mouse(590, 170, true);
		Mouse(590, 260);
		Until(() => !G.PlayMode && G.serveStarted);
		// The serve lands beyond z −8.2, more than 0.8 sideways from the AI bat, so it goes
		// unreturned.
		Assert.True(Ball.position.z < -8.2f && Math.Abs(Ball.position.x - Ai.position.x) > 0.8f);
		Until(() => Rb.velocity == Vector3.zero && Ball.position.z < -11);
		// The ball comes to rest between z −11 and −11.7.
		Assert.True(Ball.position.z > -11.7f);
		Until(() => D.mainPlayerScore == 1, 3);
		Assert.Equal("1", Ui.playerScore_Lbl.text);
		// After one point the player still serves; after two the serve passes to the AI.
		Assert.True(G.playerServe && G.PlayMode);
		Until(() => D.mainPlayerScore == 2);
		Assert.Equal("2", Ui.playerScore_Lbl.text);
		Assert.True(G.aiserve && G.aiTurn && !G.playerServe);
		Assert.Equal("0", Ui.opponentScore_Lbl.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ElevenWithALeadOfTwoWinsAndEachSideServesTwice()
	{
		Kit.Fresh("Environment1");
		Kit.Run(0.1f);
		GamePlayManager g = G;
		D.mainPlayerScore = D.opponentScore = 10;
		// From 10–10, each point passes the serve: after 11–11 the AI serves, and after 11–12 the
		// player serves.
		g.PlayerScoreIncrement();
		g.OpponentScoreIncrement();
		Assert.True(g.aiserve && !g.playerServe);
		g.OpponentScoreIncrement();
		Assert.True(g.playerServe && !g.aiserve);
		// A one-point lead at deuce does not win.
		Assert.False(g.PlayerWon || g.OpponentWon);
		g.OpponentScoreIncrement();
		// 11–13 is a two-point lead, so the opponent wins.
		Assert.True(g.OpponentWon && !g.PlayerWon);
		D.mainPlayerScore = 10; D.opponentScore = 0;
		g.PlayerScoreIncrement();
		// From 10–0, the eleventh point wins outright; the labels show "11" and "13".
		Assert.True(g.PlayerWon);
		Assert.Equal("11", Ui.playerScore_Lbl.text);
		Assert.Equal("13", Ui.opponentScore_Lbl.text);
	}

	// A ball set in flight with the turn given; returns (player, opponent) points 2.2 s later.
	static (int, int) Flight(Vector3 at, Vector3 v, bool playerTurn, int taps = 0)
	{
		// Starts from a loaded scene with both serve flags cleared, so only the given turn and
		// ball motion decide the point.
		Kit.Fresh("Environment1");
		Kit.Run(0.1f);
		GamePlayManager g = G;
		g.playerServe = g.aiserve = false;
		g.playerTurn = playerTurn; g.aiTurn = !playerTurn;
		Ball.position = at; Rb.velocity = v; Rb.useGravity = true;
		Ball.GetComponent<BallScript>().TapCount = taps;
		Kit.Run(2.2f);
		return (D.mainPlayerScore, D.opponentScore);
	}

	[Fact]
	public void NetAndFloorBeforeATapGiveThePointToTheOtherSide()
	{
		// A ball crossing z ±0.6 at height 3.3 before any tap scores for the side opposite its
		// direction of travel.
		Assert.Equal((0, 1), Flight(new Vector3(0, 3.3f, 0.6f), new Vector3(0, 0, -6), false));
		Assert.Equal((1, 0), Flight(new Vector3(0, 3.3f, -0.6f), new Vector3(0, 0, 6), true));
		// A floor drop before a tap scores for the player at z 2 and for the opponent at z −2.
		Assert.Equal((1, 0), Flight(new Vector3(4, 1, 2), new Vector3(0, -5, 0), true));
		Assert.Equal((0, 1), Flight(new Vector3(4, 1, -2), new Vector3(0, -5, 0), false));
		// With one tap already counted, the same floor drop scores nothing.
		Assert.Equal((0, 0), Flight(new Vector3(4, 1, 2), new Vector3(0, -5, 0), true, 1));
		// After the tapped case play goes on, and floorTap has been heard.
		Assert.True(G.PlayMode && Played("floorTap") > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BallPastThePlayerOrOutOfReachIsTheAisPoint()
	{
		ServeAndAwaitReturn();
		Mouse(560, 150);
		Until(() => !G.PlayMode);
		// With the bat at x 560, the ball passes more than 1 behind and at least 1 aside, out of
		// reach.
		Assert.True(G.playerTurn && Ball.position.z - Bat.position.z > 1 && Math.Abs(Ball.position.x - Bat.position.x) >= 1);
		Until(() => D.opponentScore == 1, 2.1f);
		Assert.Equal(0, D.mainPlayerScore);
		// The AI scores within 2.1 s without the error message.
		Assert.False(G.errormessage.activeSelf);
	}

	[Fact]
	public void ServeReturnNeedsTwoBouncesElseTheAiScoresSilently()
	{
		Kit.Fresh("Environment1");
		AiServes();
		Until(() => G.serviceAcivated);
		// Aims the press at a screen point from 70% of the ball's x, height 4 and z 1.9, on the
		// return path.
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(Ball.position.x * 0.7f, 4, 1.9f));
		Mouse(s.x, s.y, true);
		Until(() => !G.PlayMode);
		// The return counts as a hit after one table tap only, so the AI scores and no message is
		// shown.
		Assert.True(G.ballHitted && Taps == 1 && !G.errormessage.activeSelf);
		Until(() => D.opponentScore == 1, 2.1f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FastDragReadiesAPowerSmash()
	{
		ServeAndAwaitReturn();
		Mouse(515, 323); // forward and aside (x 2.5, z 2), clear of the ball
		// Four quick moves of 36 px up ready the smash while the bat stays at z 5.5.
		for (int i = 1; i <= 4; i++) Mouse(515, 323 - 36 * i);
		Assert.True(G.readyToSmash && Bat.position.z == 5.5f);
		float y = 179;
		while (Taps == 0) Mouse(515, y -= 10); // keeps the drag going until the bounce
		// Sideways moves of 30 px keep going until the ball is struck and the turn passes to the
		// AI.
		for (float x = 545; !G.aiTurn; x += 30) Mouse(x, y);
		Assert.Equal(1, Played("batsmashing"));
		// A smash shows the ball's second child and turns the trail off.
		Assert.True(Ball.GetChild(1).gameObject.activeSelf && !Ball.GetComponent<TrailRenderer>().enabled);
		Assert.True(Play.UnlockedAchievements.Contains("SMASH_ACHIEVEMENT_ID") && Play.RevealedAchievements.Contains("SMASH_ACHIEVEMENT_ID"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void QuickLeftRightDragSwingsTheNextHit()
	{
		ServeAndAwaitReturn();
		Mouse(515, 150); // aside (x 2.5): a bounce ends swing mode, so swing after it
		Until(() => Taps == 1);
		Mouse(545, 150);
		Mouse(515, 150);
		Mouse(515, 150);
		// Right, left and left again set swingMode without readying a smash.
		Assert.True(G.swingMode && !G.readyToSmash);
		Mouse(625, 150);
		Until(() => G.aiTurn);
		ConstantForce cf = Ball.GetComponent<ConstantForce>();
		// The swing hit applies a relative force of (8, 0, 0) and shows the ball's third child.
		Assert.True(cf.enabled && cf.relativeForce == new Vector3(8, 0, 0) && Ball.GetChild(2).gameObject.activeSelf);
		Assert.True(Play.UnlockedAchievements.Contains("SWING_ACHIEVEMENT_ID") && Play.RevealedAchievements.Contains("SWING_ACHIEVEMENT_ID"));
		Kit.Run(0.2f);
		// The force is off within 0.2 s, but swingMode lasts until the next table tap.
		Assert.False(cf.enabled);
		Assert.True(G.swingMode);
		Until(() => Taps == 1);
		Assert.False(G.swingMode);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PausePlayResetBackToMenuAndUpgrade()
	{
		Kit.Fresh("Environment2");
		GameObject m = Kit.Find("GamePlayManager");
		Mouse(640, 200, true);
		Kit.Run(1.1f);
		m.SendMessage("Pause");
		Vector3 p = Ball.position;
		Kit.Run(1);
		// Pause stops the time scale, hides the touch zone and freezes the ball.
		Assert.True(Time.timeScale == 0 && !G.touchjone.activeSelf && Ball.position == p);
		m.SendMessage("Play");
		Kit.Run(0.1f);
		// Play restores the time scale, shows the touch zone again and lets the ball move.
		Assert.True(Time.timeScale == 1 && G.touchjone.activeSelf && Ball.position != p);
		gamePlayUI.setno = 2; gamePlayUI.oSets = gamePlayUI.pSets = 1;
		m.SendMessage("Reset");
		Assert.Equal("Environment2", Engine.ActiveScene);
		// Reset reloads the same scene with the set counters at zero and a new GamePlayManager.
		Assert.Equal(0, gamePlayUI.setno + gamePlayUI.oSets + gamePlayUI.pSets);
		Assert.NotSame(m, Kit.Find("GamePlayManager"));
		Kit.Find("GamePlayManager").SendMessage("BackToMenu");
		Assert.True(Engine.ActiveScene == "testscene" && !GamePlayManager.upgrade);
		// BackToMenu loads testscene with upgrade cleared; Reset and BackToMenu each log one
		// analytics event.
		Assert.Equal(new[] { "GamePlay/RestartButton/ ", "GamePlay/CloseButton/ " }, Singleton<AndroidGoogleAnalytics>.Instance.Events);
		Kit.Fresh("Environment3");
		TouchdisableScript.intro = true; // a returning player who came through the menu
		PlayerPrefs.SetInt("firstplay", 1);
		Kit.Run(0.1f);
		Kit.Find("GamePlayManager").SendMessage("Upgrade");
		// Upgrade loads testscene with upgrade set; MainUI then opens the bat panel and clears the
		// flag.
		Assert.True(Engine.ActiveScene == "testscene" && GamePlayManager.upgrade);
		Kit.Run(0.1f);
		Assert.True(UnityEngine.Object.FindObjectOfType<MainUI>().BatUIPanel.activeSelf && !GamePlayManager.upgrade);
		Assert.Empty(Engine.Errors);
	}
}
