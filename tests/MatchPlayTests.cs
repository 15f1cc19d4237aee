/*
 * Plays a loaded stadium scene through its own components. Each test starts a fresh scene with
 * Kit.Fresh, often goes through Play to reach live play, then moves the bat, ball or mouse. It
 * advances time with Kit.Run or Engine.RunFrames and checks the camera, the bats, the ball and the
 * game flags, many of which are static fields set directly to put the game into a situation. Aim
 * and Roll restate in the test where the player's bat should go for a screen point, and its tilt
 * as a signed angle.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Kit;

public class MatchPlayTests
{
	const string Scene = "Gameplay_Stadium 1";
	static GameObject Bat => Kit.Find("TennisBat");
	static GameObject Ball => Kit.Find("BallTennis");
	static Transform Cam => Camera.main.transform;
	static CameraRoationEffects Fx => CameraRoationEffects.Instance;

	// Start page, camera turn and glide, then the Start button: play is on.
	static void Play()
	{
		Kit.Fresh(Scene);
		Kit.Run(4);
		Kit.Find("UIHandler").SendMessage("OnButtonClick", "Start");
		Kit.Run(0.1f);
		Assert.True(StaticVariables._isStartGamePlay && StaticVariables.mGameState == e_GAME_STATE.GamePlay);
	}

	// The only errors are BallScript's (older set): it looks up AudioManager/GamePlayManager, not in this scene.
	static void Clean() => Assert.Empty(Engine.Errors);

	/// <summary>
	/// Signed roll: euler z 315 gives (315 + 180) % 360 - 180 = -45, while 35 stays 35.
	/// </summary>
	static float Roll(GameObject g) => (g.transform.eulerAngles.z + 180) % 360 - 180;
	/// <summary>
	/// The expected bat spot for a screen point: the point 5 units in front of the camera, with x
	/// held within ±3.5, height 0.1, and depth from its y plus z less 0.15, capped at 2.3.
	/// </summary>
	static Vector3 Aim(float x, float y)
	{
		Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 5));
		return new Vector3(Mathf.Clamp(w.x, -3.5f, 3.5f), 0.1f, Mathf.Min(w.y + w.z - 0.15f, 2.3f));
	}

	[Fact]
	public void CameraTurnsToTheRightViewGlidesThenFollowsTheBatAndTakesOtherViews()
	{
		Kit.Fresh(Scene);
		// the start view is the first point's yaw, wherever the point stands
		Fx.RotaionPoints[0].transform.position = new Vector3(0, 40, 0);
		// Half a second in, the stadium music plays and the camera is parented to the turning rig;
		// at 1.2 s the rig faces yaw 0 and has let the camera go, in the Right state with play not
		// yet started.
		Kit.Run(0.5f);
		Assert.Equal("BGClip3", SoundManager.Insatnce._BGSource.clip.name);
		Assert.Equal(Fx.gameObject, Cam.parent.gameObject);
		Kit.Run(0.7f);
		Assert.Equal(0, Fx.transform.eulerAngles.y, 2);
		Assert.Null(Cam.parent);
		Assert.Equal((eCameraPos.Right, false), (Fx.mCameraState, StaticVariables._isStartGamePlay));
		// At 3.8 s the camera has glided to RightPos[0] and play starts; moving the bat to x 2
		// draws the camera to RightPos[2] within 4 s.
		Kit.Run(2.6f);
		Assert.Equal((eCameraPos.RightCenter, true), (Fx.mCameraState, StaticVariables._isStartGamePlay));
		Near(Fx.RightPos[0].transform.position, Cam.position);
		Bat.transform.position = new Vector3(2, 0, 0);
		Kit.Run(4);
		Near(Fx.RightPos[2].transform.position, Cam.position, 0.05f);

		// Left repeats the turn with the camera reparented, ending at yaw 330, then follows to
		// LeftPos[2].
		Fx.OnButtonClick("Left");
		Assert.Equal(Fx.gameObject, Cam.parent.gameObject);
		Kit.Run(1.2f);
		Assert.Equal(330, Fx.transform.eulerAngles.y, 2);
		Assert.Null(Cam.parent);
		Kit.Run(2.6f);
		Assert.Equal(eCameraPos.LeftCenter, Fx.mCameraState);
		Kit.Run(4);
		Near(Fx.LeftPos[2].transform.position, Cam.position, 0.05f);

		// After Score the camera stays on the score point, and pressing Center there doesn't move
		// it within a second.
		Fx.OnButtonClick("Score");
		Kit.Run(3.8f);
		Assert.Equal(eCameraPos.ScoreBoard, Fx.mCameraState);
		Near(Fx._goScorePoint.transform.position, Cam.position);
		Fx.OnButtonClick("Center");
		Kit.Run(1);
		Near(Fx._goScorePoint.transform.position, Cam.position);
		Clean();
	}

	[Fact]
	public void CornerButtonsYieldToTheBatsXWhileTheCameraFollows()
	{
		Kit.Fresh(Scene);
		Kit.Run(3.8f);
		Fx.OnButtonClick("RightCorner");
		// RightCorner sets state 2 for that moment only; the next frame works it out again from
		// the bat's x, which gives 0 at the bat's start.
		Assert.Equal(2, Fx.miPlayerState);
		Engine.RunFrames(1);
		Assert.Equal(0, Fx.miPlayerState);
		// An x of 1 still gives 0, while -1.01 gives 1 and 1.01 gives 2.
		foreach ((float x, int state) in new[] { (1f, 0), (-1.01f, 1), (1.01f, 2) })
		{
			Bat.transform.position = new Vector3(x, 0, 0);
			Engine.RunFrames(1);
			Assert.Equal(state, Fx.miPlayerState);
		}
	}

	[Fact]
	public void AIBatFollowsTheBallsXAndTiltsWithIt()
	{
		Play();
		Transform ai = Kit.Find("AIBat").transform;
		Ball.transform.position = new Vector3(1, 0.5f, 5);
		float x0 = ai.position.x;
		Engine.RunFrames(1);
		// One frame closes 0.02 × 3 = 6% of the gap to the ball's x.
		Assert.Equal(x0 + (1 - x0) * 0.02f * 3, ai.position.x, 4);
		Kit.Run(3);
		// After 3 s the bat stands at the ball's x of 1 at depth 10.15 with a 35 degree roll, 35
		// per unit of x, as for the player's bat.
		Near(new Vector3(1, 0, 10.15f), ai.position);
		Assert.Equal(35, Roll(ai.gameObject), 0);
		Ball.transform.position = new Vector3(-2, 0, 5);
		Kit.Run(3);
		// At x -2 the roll stops at -45 instead of reaching -70.
		Assert.Equal(-45, Roll(ai.gameObject), 2);
		Ball.transform.position = new Vector3(2, 0, 12);
		// A ball at z 12, behind the bat's 10.15, leaves the bat's x at -2.
		Kit.Run(1);
		Assert.Equal(-2, ai.position.x, 2);

		// Hiding the bat turns off every child and the bat's own renderer.
		ai.GetComponent<AIScript>().ChangeBatRender(false);
		Assert.All(ai.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
		Assert.False(ai.GetComponent<Renderer>().enabled);
		Clean();
	}

	[Fact]
	public void AIBatHoldsOutsidePlayAndStepsInForItsServeUnlessPlayStops()
	{
		// Each case stops play a different way: a pause, a finished set, the AI switched off, or a
		// fresh scene whose Start button was never pressed although the state says GamePlay; in
		// each, the AI bat ignores the ball's x for a second.
		Action[] stops = {
			() => StaticVariables.mGameState = e_GAME_STATE.Pause,
			() => ScoreHandler.SetFinished = true,
			() => AIScript.Is_AIAction = false,
			() => { Kit.Fresh(Scene); Kit.Run(0.1f); StaticVariables.mGameState = e_GAME_STATE.GamePlay; } };
		foreach (Action stop in stops)
		{
			Play();
			stop();
			Transform ai = Kit.Find("AIBat").transform;
			float x = ai.position.x;
			Ball.transform.position = new Vector3(1, 0, 5);
			Kit.Run(1);
			Assert.Equal(x, ai.position.x);
		}
		foreach (bool stopped in new[] { false, true })
		{
			Play();
			AIScript s = AIScript.aiscript;
			(s.Service_AI, s.AI_ServiceDone) = (true, false);
			Kit.Run(1.9f);
			Assert.Equal(10.15f, s.transform.position.z);
			if (stopped) StaticVariables.mGameState = e_GAME_STATE.Pause;
			Kit.Run(0.2f);
			Assert.Equal(stopped ? 10.15f : 10, s.transform.position.z);
		}
	}

	[Fact]
	public void PlayersBatGoesWhereTheFingerPointsAndRollsAsItIsDragged()
	{
		Kit.Fresh(Scene);
		Kit.Run(4);
		// Before Start, a press leaves the bat at its rest spot (0, 0, -0.4).
		Mouse(640, 360, true);
		Near(new Vector3(0, 0, -0.4f), Bat.transform.position);
		Mouse(640, 360, false);
		Kit.Find("UIHandler").SendMessage("OnButtonClick", "Start");
		Kit.Run(0.1f);

		BoxCollider box = Bat.GetComponent<BoxCollider>();
		DragByTouch drag = Bat.GetComponent<DragByTouch>();
		// A press at the top-right corner clamps the bat to (3.5, 0.1, 2.3) and turns the box
		// collider on; it stays on while pressed and goes off on release.
		Mouse(1260, 700, true);
		Near(new Vector3(3.5f, 0.1f, 2.3f), Bat.transform.position, 0);
		Assert.True(box.enabled);
		// Hard left pins x at -3.5 with a roll of -45; a middle point follows Aim with 35 degrees
		// of roll per unit of x.
		Mouse(20, 100);
		Assert.Equal(-3.5f, Bat.transform.position.x);
		Assert.Equal(-45, Roll(Bat), 2);
		Mouse(720, 270);
		Near(Aim(720, 270), Bat.transform.position, 0.001f);
		Assert.Equal(Bat.transform.position.x * 35, Roll(Bat), 2);
		Assert.Equal((-13.5f, 43f), (drag.DirectionToApply, drag.ForceToApply));
		Mouse(1260, 700);
		Assert.Equal((3.5f, 2.3f), (Bat.transform.position.x, Bat.transform.position.z));
		Assert.Equal(45, Roll(Bat), 2);
		Mouse(1260, 700, false);
		Assert.False(box.enabled);
		// Moving without the button leaves the bat where it was.
		Mouse(100, 100);
		Assert.Equal(3.5f, Bat.transform.position.x);
		Clean();
	}

	[Fact]
	public void SpinWindowKeepsTheLargestSidewaysMoveAndClosesAfterFifteenHundredths()
	{
		Play();
		DragByTouch drag = Bat.GetComponent<DragByTouch>();
		Mouse(600, 300, true);
		drag.SpinTimeStarted = true;
		StaticVariables._iSelectedBat = 9;
		// Moves of 60, 100 and 20 pixels keep the largest, 100, divided by the 1280 width.
		foreach (float x in new[] { 660f, 760f, 780f }) Mouse(x, 300);
		Assert.Equal(100f / 1280, drag.MaxVal, 5);
		// the first two moves differ: a direction and the bat's spin
		Assert.Equal(-1, drag.Direction);
		Assert.NotEqual(0, BallScript.Instance.PlayerBatSpinAmount);
		// The window stays open for four frames, and on the fifth it closes and clears MaxVal.
		Engine.RunFrames(4);
		Assert.True(drag.SpinTimeStarted);
		Engine.RunFrames(1);
		Assert.Equal((false, 0f), (drag.SpinTimeStarted, drag.MaxVal));
	}

	[Fact]
	public void TutorialStepsFreezeTheBatOrTurnTheBallsColliderOff()
	{
		Play();
		GameTutorialScript tut = new GameObject("Tutorial").AddComponent<GameTutorialScript>();
		// Steps 0, 2, 4, 6 and 8 keep the bat at rest whatever the press; step 1 lets it follow
		// Aim and turns the ball's collider off.
		foreach (int step in new[] { 0, 2, 4, 6, 8 })
		{
			tut.InstructionCount = step;
			Mouse(900, 300, true);
			Mouse(900, 300, false);
			Near(new Vector3(0, 0, -0.4f), Bat.transform.position);
		}
		tut.InstructionCount = 1;
		Mouse(900, 300, true);
		Near(Aim(900, 300), Bat.transform.position, 0.001f);
		Assert.False(Ball.GetComponent<SphereCollider>().enabled);
	}

	[Fact]
	public void BallLandingOnTheRestoreColliderIsResetAndPutAtThePlayersServe()
	{
		Play();
		Transform ai = Kit.Find("AIBat").transform;
		ai.position = new Vector3(2, 0, 10);
		// These flags stand for a ball in play after a player's hit, so landing on the restore
		// collider has something to clear.
		ScoreScore.myscript.Is_HitBy_Player = ScoreScore.ScoreScoreShot = BallScript.IsBallInGame = true;
		TTScoreHandler._instance.mbScore = TTScoreHandler._instance.mb_FirstAIHit = true;
		TbleBtmColliders_Tuto.StepAtAI = 2;
		Ball.GetComponent<Rigidbody>().useGravity = true;
		Renderer look = Ball.GetComponent<MeshRenderer>();
		TrailRenderer trail = Ball.GetComponent<TrailRenderer>();
		// Lets the ball fall for up to 100 frames, until its mesh is hidden.
		for (int i = 0; i < 100 && look.enabled; i++) Engine.RunFrames(1);
		Assert.False(look.enabled || trail.enabled);
		// The restore moves the AI bat back to x 0 at depth 10.15, clears all the set flags and
		// makes the next shot the player's first.
		Near(new Vector3(0, 0, 10.15f), ai.position);
		Assert.False(ScoreScore.myscript.Is_HitBy_Player || ScoreScore.ScoreScoreShot || BallScript.IsBallInGame);
		Assert.False(TTScoreHandler._instance.mbScore || TTScoreHandler._instance.mb_FirstAIHit);
		Assert.Equal((0, 1), (TbleBtmColliders_Tuto.StepAtAI, BallScript.Player_FirstShot));
		// 0.22 s later the ball is back near the player's end, held still with gravity off and
		// visible again; its trail returns only after another second.
		Kit.Run(0.22f);
		Rigidbody rb = Ball.GetComponent<Rigidbody>();
		Near(new Vector3(0.02202868f, -0.05845523f, 0.6689827f), Ball.transform.position, 0.0001f);
		Assert.Equal((false, Vector3.zero, true, false), (rb.useGravity, rb.velocity, look.enabled, trail.enabled));
		Assert.True(BallScript.IsBallInGame);
		Kit.Run(1);
		Assert.True(trail.enabled);

		Bat.transform.position = new Vector3(1, 0.1f, 2);
		// The floor's bat reset puts the player's bat back at rest.
		Kit.Find("Floor").SendMessage("ResetBatAfterSetComplete");
		Near(new Vector3(0, 0, -0.4f), Bat.transform.position);
		Clean();
	}

	[Fact]
	public void RestoreWaitsForPlayLatchesItsFlagAndTakesAnyHitWhileStepAtOwnCourt()
	{
		Play();
		Renderer look = Ball.GetComponent<MeshRenderer>();
		// While play is paused, a stray rigidbody hitting the restore collider hides the ball only
		// when StepAtOwnCourt is set, and the ball reappears on the first frame of play.
		StaticVariables.mGameState = e_GAME_STATE.Pause;
		GameObject junk = new GameObject("Junk");
		junk.AddComponent<BoxCollider>();
		junk.AddComponent<Rigidbody>();
		foreach (bool own in new[] { false, true })
		{
			ScoreScript.scoreScript.StepAtOwnCourt = own;
			junk.transform.position = new Vector3(5, 0, 5);
			Kit.Run(1);
			Assert.Equal(!own, look.enabled);
		}
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
		Engine.RunFrames(1);
		Assert.True(look.enabled);

		SphereCollider col = Ball.GetComponent<SphereCollider>();
		// With Is_BallRestoringCal set, the first frame turns the collider back on and hides the
		// ball; the second time this no longer happens.
		foreach (bool first in new[] { true, false })
		{
			col.enabled = false;
			BallRestore.Is_BallRestoringCal = true;
			Engine.RunFrames(1);
			Assert.Equal(first, col.enabled && !look.enabled);
			Kit.Run(0.3f);
		}
		Clean();
	}

	[Fact]
	public void AIServeLandsWithinTheDifficultysWidthAtTheFarEnd()
	{
		// Level 0.8 allows a half width of 2.73 and level 1 a half width of 2.85; over 20 serves
		// the widest |x| must reach at least 95% of it, and each serve starts at z 9.75.
		foreach ((float level, float width) in new[] { (0.8f, 2.73f), (1f, 2.85f) })
		{
			Play();
			StaticVariables._fOpponentDifficultyLevel = level;
			AIScript.aiscript.Service_AI = true;
			float[] xs = new float[20];
			for (int i = 0; i < xs.Length; i++)
			{
				Kit.Find("Floor").SendMessage("BallBallRestore");
				Kit.Run(0.22f);
				Assert.Equal(9.75f, Ball.transform.position.z);
				xs[i] = Ball.transform.position.x;
			}
			Assert.InRange(xs.Max(Math.Abs), 0.95f * width, width);
			// After these restores, AI_ServiceDone is still false and Is_AIAction is true.
			Assert.False(AIScript.aiscript.AI_ServiceDone);
			Assert.True(AIScript.Is_AIAction);
		}
	}

	[Fact]
	public void SelectedBatsTextureGoesOnItsModelAndThatModelIsShown()
	{
		// Pairs of bat and model; bat 11 has no model, so every model keeps a null texture.
		foreach ((int bat, int model) in new[] { (1, 0), (5, 1), (8, 2), (10, 2), (11, -1) })
		{
			Kit.Fresh(Scene);
			StaticVariables._iSelectedBat = bat;
			var models = Kit.Get<BatHandler>("BatHandler").BatModels;
			models.ForEach(m => m.SetActive(true));
			Kit.Run(0.1f);
			var three = Enumerable.Range(0, 3);
			Assert.Equal(three.Select(i => i == model ? "BatTexture" + bat : null), models.Select(m => m.GetComponent<Renderer>().material.mainTexture?.name));
			// Only at bat 2 or lower does the scene show model 0 alone.
			Assert.Equal(bat <= 2, !models[1].activeSelf && !models[2].activeSelf && models[0].activeSelf);
			if (bat >= 10) continue; // the bat's own ChangeBatRender knows bats 0-9 only
			// The bat's own ChangeBatRender then shows just the chosen model.
			Bat.GetComponent<DragByTouch>().ChangeBatRender(true);
			Assert.Equal(three.Select(i => i == model), models.Select(m => m.activeSelf));
		}
		Clean();
	}
}
