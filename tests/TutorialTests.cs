/*
 * Walks the tutorial scene through its steps: welcome, holding the bat, serve, return, spin and
 * congratulations. It does this by sending Btn_Click to the handler and moving the mouse over the
 * bat's screen point one frame at a time. ToServe, ToBall, ToReturn and ToSpin build on each
 * other, so each test starts at the step it checks. Several tests set the tutorial scripts' static
 * flags and the ball's position and velocity directly, to stage a bounce, miss or AI serve without
 * playing it out.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static TutorialHandler T => TutorialHandler._instance;
	static AIScript_Tuto AI => AIScript_Tuto.aiscript;
	static GameObject Ball => T.TT_Ball;
	static Rigidbody Body => Ball.GetComponent<Rigidbody>();
	static Transform Bat => DragByTouch_Tuto._instance.MainBat.transform;
	static string Title => T.Text_Title.text;
	static void Click() => T.gameObject.SendMessage("Btn_Click");
	/// <summary>
	/// The world point is mapped to screen space with the main camera and pressed there; the screen
	/// point is returned so that drags are measured from it.
	/// </summary>
	static Vector3 Press(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Move(s.x, s.y, true);
		return s;
	}
	/// <summary>
	/// Each mouse step runs one frame, so the drag script sees every position.
	/// </summary>
	static void Move(float x, float y, bool down = true) { Engine.SetMouse(x, y); Engine.MouseButton(0, down); Engine.RunFrames(1); }
	static void Drag(Vector3 world, params float[] dx)
	{
		Vector3 s = Press(world);
		// dx values are offsets from the press point, not steps, and the release happens back at
		// the press point.
		foreach (float d in dx) Move(s.x + d, s.y);
		Move(s.x, s.y, false);
	}
	/// <summary>
	/// Holds the ball's velocity right after the serve hit, written by Serve.
	/// </summary>
	static Vector3 hit;
	static void Place(Vector3 p, Vector3 v) { Ball.transform.position = p; Body.velocity = v; }

	// Welcome, holding, then the bat dragged past x 1: "2.SERVE".
	static void ToServe()
	{
		Kit.Fresh("FinalTutorial");
		Kit.Run(0.1f);
		Click(); Click();
		Kit.Run(1.5f);
		Drag(Bat.position, 0, 60, 140);
	}

	// The serve step: the bat is driven forward (dx pixels aside) until it hits the riding ball.
	static float Serve(float dx = 0)
	{
		Vector3 s = Press(Bat.position);
		float x = 0;
		// Up to 29 frames, each moving the bat 15 px further up the screen. The loop stops once
		// ServiceDone is set, so x holds the ball's x from the frame before the hit.
		for (int i = 1; i < 30 && !BallScript_Tuto.ServiceDone; i++)
		{
			x = Ball.transform.position.x;
			Move(s.x + dx, s.y + 15 * i);
		}
		hit = Body.velocity;
		Move(s.x, s.y, false);
		return x;
	}

	/// <summary>
	/// Each helper continues where the previous one stops: past SERVE, then a serve and the return
	/// step, then past it while the AI serve and return play out.
	/// </summary>
	static void ToBall() { ToServe(); Click(); Kit.Run(0.1f); }
	static void ToReturn() { ToBall(); Serve(); Kit.Run(1.5f); }
	static void ToSpin() { ToReturn(); Click(); Kit.Run(2.5f); }

	[Fact]
	public void WelcomeNamesTheUserThenHoldingTurnsOnPlayAndMovesTheHand()
	{
		Kit.Fresh("FinalTutorial");
		PlayerPrefs.SetString(StaticVariables._sUserName, "Anna");
		Kit.Run(0.1f);
		Assert.Equal("PRACTICE", Title);
		// The welcome text begins with the saved user name.
		Assert.StartsWith("HI Anna, WELCOME", T.Text_Content.text);
		Click();
		Assert.Equal("1.Holding Racket", Title);
		Assert.False(T._gGameplayObj.activeSelf);
		Click();
		Assert.True(T._gGameplayObj.activeSelf);
		Assert.False(T.Ui_Obj.activeSelf);
		Assert.False(Ball.activeSelf);
		// The hand appears between 0.9 s and 1.1 s, moves to about x 790–800, and then moves back
		// toward its start.
		Kit.Run(0.9f);
		Assert.False(T.im_Hand.enabled);
		Kit.Run(0.2f);
		Assert.True(T.im_Hand.enabled);
		float x0 = T.im_Hand.transform.position.x;
		Kit.Run(1.9f);
		Assert.InRange(T.im_Hand.transform.position.x, 790, 800);
		Kit.Run(1);
		Assert.InRange(T.im_Hand.transform.position.x, x0 + 1, 799);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DraggingTheBatTiltsItAndPastXOneShowsServeOnce()
	{
		Kit.Fresh("FinalTutorial");
		Kit.Run(0.1f);
		Click(); Click();
		Kit.Run(1.5f);
		Vector3 s = Press(Bat.position);
		Move(s.x + 60, s.y);
		// A 60 px drag keeps the bat at y −0.4 and tilts it 35 degrees per unit of x. The step
		// changes only when x passes 1, on the 140 px move.
		Assert.Equal(-0.4f, Bat.position.y, 3);
		Assert.InRange(Bat.position.x, 0.3f, 0.9f);
		Assert.Equal(Bat.position.x * 35, Bat.eulerAngles.z, 2);
		Assert.Equal(TutorialHandler.InstructionState.HoldingRacket, T.e_InstructionState);
		Move(s.x + 140, s.y);
		Move(s.x, s.y, false);
		Assert.Equal("2.SERVE", Title);
		Assert.True(T.Ui_Obj.activeSelf);
		Assert.False(T.im_Hand.enabled);
		Click();
		Drag(Bat.position, 140);
		Assert.True(Bat.position.x > 1);
		Assert.False(T.Ui_Obj.activeSelf);
		// a bat past z 4.5 is dragged back
		Bat.position = new Vector3(0, -0.4f, 5);
		s = Press(Bat.position);
		Move(s.x, s.y - 150);
		Move(s.x, s.y, false);
		Assert.InRange(Bat.position.z, 0, 4.5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheServeRidesWithTheBatAndReachingTheTriggerShowsReturn()
	{
		ToBall();
		Assert.True(Ball.activeSelf);
		// The bat is reset to (0, 0, −0.4), and the AI bat's collider stays off until the AI
		// serves.
		Assert.Equal(new Vector3(0, 0, -0.4f), Bat.position);
		Assert.True(T.im_Bat.enabled);
		Assert.False(T.AI_Bat.GetComponent<BoxCollider>().enabled);
		Drag(Bat.position, -60);
		// Before the serve the ball rides on the bat: same x, and z 0.669.
		Assert.Equal(Bat.position.x, Ball.transform.position.x, 4);
		Assert.Equal(0.669f, Ball.transform.position.z, 3);
		float x = Serve(-60);
		Assert.True(x < 0);
		// The hit velocity depends on the ball's x: vx = 1 − x, so a negative x gives vx above 1,
		// with vy −2.9 and vz 13.
		Assert.Equal(new Vector3(1 - x, -2.9f, 13), hit);
		Kit.Run(0.5f);
		Assert.Equal("3.RETURN BALL", Title);
		Assert.True(T.Ui_Obj.activeSelf);
		Assert.False(T.im_Bat.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheAIServesAndAReturnShowsTheSpinStepASecondLater()
	{
		ToReturn();
		Assert.Equal(TutorialHandler.InstructionState.ReturnBall, T.e_InstructionState);
		// The AI bat is moved out of place to show that the click puts it back at (0, 0, 10.15)
		// and the ball at (0, 0, 9).
		T.AI_Bat.transform.position = new Vector3(1, 0, 10);
		Click();
		Assert.Equal(new Vector3(0, 0, 9), Ball.transform.position);
		Assert.Equal(new Vector3(0, 0, 10.15f), T.AI_Bat.transform.position);
		Assert.True(T.AI_Bat.GetComponent<BoxCollider>().enabled);
		Assert.False(T.Ui_Obj.activeSelf);
		Kit.Run(0.04f);
		// The AI serve sends the ball at vz −8. A return turns vz positive, and the spin step
		// follows a second later.
		Assert.Equal(-8, Body.velocity.z);
		Kit.Run(1.3f);
		Assert.False(AI.mb_Tuto);
		Assert.True(Body.velocity.z > 0);
		Assert.True(T._gGameplayObj.activeSelf);
		Kit.Run(1);
		Assert.Equal("4.Drag Bat ", Title);
		Assert.False(T._gGameplayObj.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASpinReturnCongratulatesAndTheMenuAsksForTheName()
	{
		ToSpin();
		// A spin return leads to CONGRATULATIONS. TT_Tutorial is saved only on the next click,
		// which also sets MenuScene as the scene the loading page opens.
		Click();
		Assert.True(T._gGameplayObj.activeSelf);
		Kit.Run(3);
		Assert.Equal("CONGRATULATIONS", Title);
		Assert.False(T._gGameplayObj.activeSelf);
		Assert.False(PlayerPrefs.HasKey("TT_Tutorial"));
		Click();
		Assert.Equal("true", PlayerPrefs.GetString("TT_Tutorial"));
		Assert.Equal("MenuScene", StaticVariables._sSceneToLoad);
		Kit.Run(0.1f);
		Assert.Equal("MenuScene", Engine.ActiveScene);
		Assert.NotNull(Kit.Find("g_UserNamePopUp"));
		Assert.Null(Kit.Find("g_TutPopUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AMissIntoTheFailTriggerServesAgainHalfASecondLater()
	{
		ToSpin();
		Click();
		// A drag to the side sends the ball past the bat; the loop waits up to 200 frames for
		// mb_Tuto to clear.
		Drag(new Vector3(0, 0, -0.4f), 160);
		for (int i = 0; i < 200 && AI.mb_Tuto; i++) Engine.RunFrames(1);
		Assert.False(AI.mb_Tuto);
		Assert.True(Ball.transform.position.z < -4);
		// The retry is queued by Invoke and fires 0.5 s later: mb_Tuto is back on, the serve comes
		// at vz −8 and the bat is reset.
		Assert.True(T.IsInvoking("Show_ReturnBallAction"));
		Kit.Run(0.5f);
		Assert.True(AI.mb_Tuto);
		Kit.Run(0.04f);
		Assert.Equal(-8, Body.velocity.z);
		Assert.Equal(new Vector3(0, 0, -0.4f), Bat.position);
		Kit.Run(2.5f);
		Assert.Equal("CONGRATULATIONS", Title);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ANaturalMissIsRestoredOnItsFailContactAndTheAIServesAgainForAReturn()
	{
		ToBall();
		Serve();
		while (Title != "3.RETURN BALL") Engine.RunFrames(1);
		// The click comes 0.3 s after the return step appears, while the first serve is still in
		// the air.
		Kit.Run(0.3f);
		Click(); // while the serve is still in the air
		Drag(Bat.position, -200); // the bat left aside: the ball passes by
		for (int i = 0; i < 200 && AI.mb_Tuto; i++) Engine.RunFrames(1);
		Assert.True(T.IsInvoking("Show_ReturnBallAction"));
		// The missed ball's collider is off while the retry is pending; 0.54 s later the AI serves
		// again.
		Assert.False(Ball.GetComponent<Collider>().enabled);
		Kit.Run(0.54f);
		Assert.Equal(-8, Body.velocity.z);
		Kit.Run(2.5f);
		Assert.Equal("4.Drag Bat ", Title);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SecondBounceOnASideScoresForTheOtherAndLateShowsTheReturnStep()
	{
		ToBall();
		// Stages a rally by hand: serve done, gravity on, scoring armed, and the ball dropped on
		// the AI's half at z 5.2.
		BallScript_Tuto.ServiceDone = true;
		Body.useGravity = true;
		ScoreScore.ScoreScoreShot = true;
		Place(new Vector3(0, -0.3f, 5.2f), Vector3.zero);
		Kit.Run(0.3f);
		// Bounces on the AI half raise StepAtAI, and the player scores, which clears
		// ScoreScoreShot.
		Assert.Equal(1, TbleBtmColliders_Tuto.StepAtAI);
		Kit.Run(0.5f);
		Assert.Equal(1, ScoreScore.myscript.Score_Player_1);
		Assert.False(ScoreScore.ScoreScoreShot);
		Kit.Run(0.5f);
		Assert.Equal(2, TbleBtmColliders_Tuto.StepAtAI);
		ScoreScore.ScoreScoreShot = true;
		// A bounce on the player's half at z 2.35 resets the AI count; a second bounce scores for
		// the AI and queues Show_ReturnBall.
		Place(new Vector3(0, -0.3f, 2.35f), Vector3.zero);
		Kit.Run(0.3f);
		Assert.Equal(1, TbleBtmColliders_Tuto.StepAtPlayer);
		Assert.Equal(0, TbleBtmColliders_Tuto.StepAtAI);
		Kit.Run(0.5f);
		Assert.Equal(1, ScoreScore.myscript.Score_AI_1);
		Assert.True(T.IsInvoking("Show_ReturnBall"));
		Kit.Run(1.5f);
		Assert.False(T.im_Bat.enabled);
		Assert.False(T.Ui_Obj.activeSelf);
		// Once the serve has reached the trigger, the late call shows the return step.
		BallScript_Tuto.Instance.mb_SeriveDone = true;
		// Scoring is armed again and the player count cleared, so one more double bounce scores
		// again.
		ScoreScore.ScoreScoreShot = true;
		TbleBtmColliders_Tuto.StepAtPlayer = 0;
		Place(new Vector3(0, -0.3f, 2.35f), Vector3.zero);
		Kit.Run(0.8f);
		Assert.Equal(2, ScoreScore.myscript.Score_AI_1);
		Kit.Run(1.5f);
		Assert.Equal("3.RETURN BALL", Title);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheRestoreColliderPutsTheBallBackOnTheBatOrAtTheAISpot()
	{
		ToBall();
		Serve();
		T.AI_Bat.transform.position = new Vector3(1, 0, 10);
		Renderer look = Ball.GetComponent<Renderer>();
		// Waits up to 150 frames for the restore collider to hide the ball.
		for (int i = 0; i < 150 && look.enabled; i++) Engine.RunFrames(1);
		Assert.False(look.enabled);
		Assert.False(Ball.GetComponent<Collider>().enabled);
		Assert.Equal(new Vector3(0, 0, 10.15f), T.AI_Bat.transform.position);
		Assert.False(ScoreScore.myscript.Is_HitBy_Player);
		Assert.False(AIScript_Tuto.mb_AIAction);
		Assert.Equal(0, TbleBtmColliders_Tuto.StepAtPlayer + TbleBtmColliders_Tuto.StepAtAI);
		// 0.2 s later the ball is back on the bat with gravity off, and the serve flag and
		// first-shot counters are cleared.
		Kit.Run(0.2f);
		Assert.True(look.enabled && Ball.GetComponent<Collider>().enabled);
		Assert.Equal(0.669f, Ball.transform.position.z, 3);
		Assert.False(Body.useGravity);
		Assert.False(BallScript_Tuto.ServiceDone);
		Assert.Equal(0, BallScript_Tuto.Player_FirstShot + BallScript_Tuto.AI_FirstShot);
		Drag(Bat.position, 50);
		Assert.Equal(Bat.position.x, Ball.transform.position.x, 4);
		// An AI serve pending when the delay ends: the ball waits at the AI's spot.
		Object.FindObjectOfType<BallRestore_Tuto>().BallBallRestore();
		T.Invoke("Show_ReturnBallAction", 0.2f);
		Kit.Run(0.2f);
		// With an AI serve pending, the ball waits at z 9.75 with x within ±2.5, gravity off and
		// AI action on.
		Assert.Equal(9.75f, Ball.transform.position.z);
		Assert.InRange(Ball.transform.position.x, -2.5f, 2.5f);
		Assert.False(Body.useGravity);
		Assert.False(AI.AI_ServiceDone);
		Assert.True(AIScript_Tuto.mb_AIAction);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheAIBatFollowsTheBallBeforeZ12AndStepsInForAPendingServe()
	{
		ToBall();
		BallScript_Tuto.ServiceDone = true;
		AIScript_Tuto.mb_AIAction = true;
		// Without mb_AIStart the AI bat stays at x 0 while the ball moves.
		Place(new Vector3(1.5f, 0, 2), new Vector3(0, 0, 5));
		Kit.Run(0.5f);
		Assert.Equal(0, T.AI_Bat.transform.position.x);
		AI.mb_AIStart = true;
		// With mb_AIStart set, the bat follows the ball's x of 1.5 and tilts 35 degrees per unit,
		// the same rule as the player's bat.
		Place(new Vector3(1.5f, 0, 2), new Vector3(0, 0, 5));
		Kit.Run(1);
		Vector3 p = T.AI_Bat.transform.position;
		Assert.InRange(p.x, 1.3f, 1.5f);
		Assert.Equal(p.x * 35, T.AI_Bat.transform.eulerAngles.z, 2);
		// Past z 12 the bat stops following and keeps its x.
		Place(new Vector3(-1, 0, 12.5f), new Vector3(0, 0, 5));
		Kit.Run(0.5f);
		Assert.Equal(p.x, T.AI_Bat.transform.position.x);
		Place(new Vector3(0, 0, 5), Vector3.zero);
		// A pending AI serve brings the bat to z 10.15, and then to z 10 after about 2.1 s.
		AI.Service_AI = true;
		AI.AI_ServiceDone = false;
		Kit.Run(1.9f);
		Assert.Equal(10.15f, T.AI_Bat.transform.position.z);
		Kit.Run(0.2f);
		Assert.Equal(10, T.AI_Bat.transform.position.z);
		// A hidden ball with AI action on must not raise errors.
		Ball.SetActive(false);
		AIScript_Tuto.mb_AIAction = true;
		Kit.Run(0.1f);
		Assert.Empty(Engine.Errors);
	}
}
