/*
 * Tests single game components in scenes built by code. Build resets the engine and runs a builder
 * that adds objects and components. Engine calls then set the mouse, touches or screen size,
 * Kit.Run advances play by the given seconds, and the assertions check positions, velocities,
 * rects or colours that follow from those inputs. Later tests load named scenes through Kit.Fresh
 * instead and look objects up by name. Many tests end by asserting that Engine.Errors stayed
 * empty.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static Kit;

public class ComponentTests
{
	/// <summary>
	/// An empty component that only hosts coroutines, so a coroutine started on it keeps running
	/// when the object it animates is deactivated.
	/// </summary>
	public class Driver : MonoBehaviour { }


	// A fresh engine; the builder makes the objects as a scene would, then frames run.
	static void Build(Action build) { Engine.Reset(); Engine.Build(build); }

	/// <summary>
	/// An orthographic size is half the view height in world units, so size 400 on an
	/// 800-pixel-high screen maps one unit to one pixel.
	/// </summary>
	static Camera Cam(bool ortho = false, float size = 5)
	{
		Camera c = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
		c.orthographic = ortho; c.orthographicSize = size;
		return c;
	}

	/// <summary>
	/// A small sphere body with gravity off, so it moves in a straight line at v until something
	/// acts on it; layer lets a test keep the body out of a raycast mask.
	/// </summary>
	static Rigidbody Body(string name, Vector3 at, Vector3 v, int layer = 0)
	{
		GameObject g = Obj(name); g.layer = layer; g.transform.position = at;
		g.AddComponent<SphereCollider>().radius = 0.1f;
		Rigidbody rb = g.AddComponent<Rigidbody>(); rb.useGravity = false; rb.velocity = v;
		return rb;
	}

	[Fact]
	public void PaddleFollowsMouseInsideItsCorner()
	{
		PaddleScript p = null;
		Build(() => { Cam(true); p = Obj("Paddle").AddComponent<PaddleScript>(); p.transform.position = new Vector3(0, 1.5f, 0); });
		// Mouse (300, 150) should put the paddle at x = 300/90 and z = 150/90, keeping its height
		// of 1.5.
		Engine.SetMouse(300, 150); Kit.Run(0.02f);
		Near(new Vector3(300 / 90f, 1.5f, 150 / 90f), p.transform.position);
		Assert.Equal(-2013.9f, p.GetPaddleVel().x, 0.1f);
		Assert.Equal(-1364.6f, p.GetPaddleVel().y, 0.1f);
		// A mouse at x 481 is outside the paddle's allowed corner, so the next check expects the
		// position from the previous frame.
		Engine.SetMouse(481, 100); Kit.Run(0.02f);
		Near(new Vector3(300 / 90f, 1.5f, 150 / 90f), p.transform.position);
		// The expected line runs from (-500, 400, -4) to the screen size at z -4; the odd width
		// 1001 shows that the halved x lands on -500, not -500.5.
		Engine.SetScreen(1001, 800);
		p.DrawDebugLine();
		Assert.Equal(new[] { new Vector3(-500, 400, -4), new Vector3(1001, 800, -4) }, Debug.LastLine);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RacketStopsOnlyTheBallAndAimsIt()
	{
		Rigidbody ball = null, other = null;
		Build(() =>
		{
			Racket r = Obj("Racket").AddComponent<Racket>();
			r.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			r.opposingRacket = Obj("AIRacket"); r.opposingRacket.transform.position = new Vector3(3, 0, 10);
			// Ball starts 2 units before the racket at 5 units a second, so the 0.4 s run brings
			// it to the trigger; the lowercase ball comes from the other side at the same pace and
			// must keep its velocity, so only the exact name Ball counts.
			ball = Body("Ball", new Vector3(0, 0, -2), new Vector3(0, 0, 5));
			other = Body("ball", new Vector3(0, 0, 2), new Vector3(0, 0, -5));
		});
		Kit.Run(0.4f);
		Assert.Equal(Vector3.zero, ball.velocity);
		// The stopped ball is turned to face the opposing racket from where it stopped.
		Near((new Vector3(3, 0, 10) - ball.transform.position).normalized, ball.transform.forward);
		Near(new Vector3(0, 0, -5), other.velocity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TouchSwipeStepsPlayerBySign()
	{
		GameObject pl = null;
		Build(() => { pl = Obj("Player"); Obj("TouchPad").AddComponent<Touch>().player = pl; });
		// A delta of -12 over 0.1 s moves -1, and +80 over 0.04 s moves +0.4: 10 units a second
		// either way, so only the sign of the x delta sets the step.
		Engine.SetTouch(new Vector2(500, 300), new Vector2(-12, 3), TouchPhase.Moved); Kit.Run(0.1f);
		Near(new Vector3(-1, 0, 0), pl.transform.position);
		Engine.SetTouch(new Vector2(500, 300), new Vector2(80, 0), TouchPhase.Moved); Kit.Run(0.04f);
		Near(new Vector3(-0.6f, 0, 0), pl.transform.position);
		// A purely vertical swipe and a Began touch both leave the player where it was.
		Engine.SetTouch(new Vector2(500, 300), new Vector2(0, 30), TouchPhase.Moved); Kit.Run(0.04f);
		Engine.SetTouch(new Vector2(500, 300), new Vector2(30, 0), TouchPhase.Began); Kit.Run(0.04f);
		Near(new Vector3(-0.6f, 0, 0), pl.transform.position);
	}

	[Fact]
	public void FollowerStepsTowardBallKeepingX()
	{
		GameObject ball = null, f = null;
		Build(() =>
		{
			ball = Obj("BallTennis"); ball.transform.position = new Vector3(0, 1, 5);
			f = Obj("Enemy"); f.transform.position = new Vector3(3, 0, 0);
			f.AddComponent<FollowTheBall>().SpeedOfTheEnemy = 0.1f;
		});
		// After the first run the follower stands on the ball except in x, which stays 3.
		Kit.Run(0.02f);
		Near(new Vector3(3, 1, 5), f.transform.position);
		// In 0.06 s, y and z each move 0.3 toward the ball although their gaps are 0.5 and 1, so
		// each axis steps by the same amount instead of moving along the straight line; x still
		// stays 3.
		ball.transform.position = new Vector3(-2, 1.5f, 4); Kit.Run(0.06f);
		Near(new Vector3(3, 1.3f, 4.7f), f.transform.position);
		// A huge speed closes both gaps within 0.04 s.
		f.GetComponent<FollowTheBall>().SpeedOfTheEnemy = 3000; Kit.Run(0.04f);
		Near(new Vector3(3, 1.5f, 4), f.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MouseFollowDragsUntilRelease()
	{
		GameObject m = null;
		Build(() => { Cam(); m = Obj("Follower"); m.AddComponent<mousefollow>(); });
		// Without the button held the follower does not move; once held, it jumps to the point
		// under the mouse 5 units in front of the camera, and after release it stays where the
		// last drag left it.
		Engine.SetMouse(640, 360); Kit.Run(0.02f);
		Near(Vector3.zero, m.transform.position);
		Engine.MouseButton(0, true); Kit.Run(0.02f);
		Near(new Vector3(0, 0, 5), m.transform.position);
		Engine.SetMouse(960, 540); Kit.Run(0.02f);
		Near(new Vector3(2.566f, 1.443f, 5), m.transform.position);
		Engine.MouseButton(0, false); Kit.Run(0.02f);
		Engine.SetMouse(100, 100); Kit.Run(0.02f);
		Near(new Vector3(2.566f, 1.443f, 5), m.transform.position);
	}

	[Fact]
	public void CameraTurnsByMouseMove()
	{
		rotatecamera rc = null;
		Build(() => { rc = Obj("RotCam").AddComponent<rotatecamera>(); rc.speed = 2; });
		// The yaw ends at speed times the mouse x: 2 × 25 = 50, then 2 × 5 = 10; the extra frames
		// with the mouse still add nothing.
		Engine.SetMouse(10, 0); Kit.Run(0.02f);
		Engine.SetMouse(25, 0); Kit.Run(0.06f);
		Assert.Equal(50, rc.transform.eulerAngles.y, 0.01f);
		Engine.SetMouse(5, 0); Kit.Run(0.02f);
		Assert.Equal(10, rc.transform.eulerAngles.y, 0.01f);
	}

	[Fact]
	public void TableTurnsBySpeedEachSecond()
	{
		TableRotateScript t = null;
		Build(() => { t = Obj("Table").AddComponent<TableRotateScript>(); t.speed = 90; });
		// 90 degrees a second for 0.2 s gives 18 about y, with no roll.
		Kit.Run(0.2f);
		Assert.Equal(18, t.transform.eulerAngles.y, 0.05f);
		Assert.Equal(0, t.transform.eulerAngles.z, 0.05f);
	}

	/// <summary>
	/// The wall's near face is at z 2.45 (centre 2.5, depth 0.1), and at 1000 units a second the
	/// ball crosses it in one 0.02 s step; the mask leaves out layer 8, the ball's own layer, so
	/// the component's mask excludes the ball itself.
	/// </summary>
	static Rigidbody FastBallThroughWall(bool trigger)
	{
		Rigidbody b = null;
		Build(() =>
		{
			GameObject w = Obj("Wall"); w.transform.position = new Vector3(0, 0, 2.5f);
			BoxCollider bc = w.AddComponent<BoxCollider>(); bc.size = new Vector3(4, 4, 0.1f); bc.isTrigger = trigger;
			b = Body("Ball", Vector3.zero, new Vector3(0, 0, 1000), 8);
			b.gameObject.AddComponent<PerffectBallcollision>().myLayermask = ~(1 << 8);
		});
		return b;
	}

	[Fact]
	public void TunnelledBallIsPutBackAtHitPoint()
	{
		Rigidbody b = FastBallThroughWall(false);
		Kit.Run(0.02f);
		// The expected point is 0.09 short of the wall's near face.
		Near(new Vector3(0, 0, 2.45f - 0.09f), b.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TriggerOnTheWayOnlyPrints()
	{
		Rigidbody b = FastBallThroughWall(true);
		// Console output is captured, and the old writer is restored even if the run throws.
		TextWriter old = Console.Out; StringWriter w = new StringWriter(); Console.SetOut(w);
		try { Kit.Run(0.02f); } finally { Console.SetOut(old); }
		Assert.Contains("Hitting", w.ToString());
		// A trigger wall doesn't stop the ball: it travels the full 1000 × 0.02 = 20.
		Near(new Vector3(0, 0, 20), b.transform.position);
	}

	[Fact]
	public void ViewportFollowsAnchorsOnlyWhenBothSet()
	{
		Camera full = null, half = null;
		Build(() =>
		{
			Engine.SetScreen(1000, 800);
			Cam(true, 400); // pixel = world + (500, 400)
			Transform tl = Obj("TopLeft").transform; tl.position = new Vector3(-400, 200, 10);
			Transform br = Obj("BottomRight").transform; br.position = new Vector3(0, -200, 10);
			full = Obj("ViewCam").AddComponent<Camera>();
			UIViewport v = full.gameObject.AddComponent<UIViewport>(); v.topLeft = tl; v.bottomRight = br; v.fullSize = 2;
			half = Obj("HalfCam").AddComponent<Camera>();
			half.gameObject.AddComponent<UIViewport>().topLeft = tl;
		});
		Kit.Run(0.04f);
		// Top left (-400, 200) maps to pixel (100, 600) and bottom right (0, -200) to pixel (500,
		// 200), so the rect is x 100/1000 = 0.1, y 200/800 = 0.25, width 0.4 and height 0.5; the
		// size is fullSize 2 times that height, which gives 1.
		Rect r = full.rect;
		Near(new Vector3(0.1f, 0.25f, 0.4f), new Vector3(r.x, r.y, r.width), 1e-4f);
		Assert.Equal(0.5f, r.height, 1e-4f);
		Assert.Equal(1f, full.orthographicSize, 1e-4f);
		// A viewport with only topLeft set leaves its camera at the full-screen rect and size 5.
		Assert.True(half.rect == new Rect(0, 0, 1, 1) && half.orthographicSize == 5);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CamActionFindsSpotsAndHidesBall()
	{
		GameObject ball = null; CamAction a = null;
		Build(() =>
		{
			Cam(); Obj("CamPosMiddle"); Obj("CamPosRight"); Obj("CamPosLeft"); ball = Obj("BallTennis");
			a = Obj("CamRig").AddComponent<CamAction>();
		});
		Kit.Run(0.02f);
		// The private fields are read by reflection; each spot found by name must have been
		// stored, and the ball is hidden after the first frame.
		Assert.False(ball.activeSelf);
		foreach (string f in new[] { "PlayerCam", "MiddleCamPos", "RightCamPos", "LeftCamPos", "BallTT" })
			Assert.NotNull(typeof(CamAction).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialCameraGlidesToMiddleSpot()
	{
		GameObject cam = null;
		Build(() =>
		{
			cam = Cam().gameObject; cam.transform.position = new Vector3(0, 5, -10);
			GameObject mid = Obj("CamPosMiddle"); mid.transform.position = new Vector3(0, 3, -6); mid.transform.rotation = Quaternion.Euler(20, 0, 0);
			cam.AddComponent<CamAction_Tuto>();
		});
		// Moving from (0, 5, -10) by 6% of the way to (0, 3, -6), that is (0, -0.12, 0.24), gives
		// (0, 4.88, -9.76).
		Kit.Run(0.02f);
		Near(new Vector3(0, 4.88f, -9.76f), cam.transform.position); // 6% of the way per frame
		// After 4 s the camera has reached both the spot's position and its 20 degree pitch.
		Kit.Run(4);
		Near(new Vector3(0, 3, -6), cam.transform.position);
		Assert.True(Quaternion.Angle(Quaternion.Euler(20, 0, 0), cam.transform.rotation) < 0.1f);
	}

	[Fact]
	public void BatCardFadesItsImages()
	{
		Kit.Fresh("BatSelectionScene");
		// 127.5 is half of 255, so every image on the card gets alpha 0.5 with its colour kept,
		// the title stays black at that alpha, and the other card is untouched.
		Kit.Find("BatCard2").SendMessage("SetAlpha", 127.5f);
		BatConfigeration c = Kit.Get<BatConfigeration>("BatCard2");
		Color want = new Color(0.3f, 0.6f, 1f, 0.5f);
		foreach (Image i in new[] { c.GetComponent<Image>(), c.BoarderImage, c.BatImage, c.TextImage }) Assert.Equal(want, i.color);
		Assert.Equal(new Color(0, 0, 0, 0.5f), c._TitleTxt.color);
		Assert.Equal(1f, Kit.Get<Image>("BatCard1").color.a);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UnlocksAreKeptAndUserDetailsOutlivesLoads()
	{
		Kit.Fresh("BatSelectionScene");
		UserDetails u = UserDetails.Instance;
		Assert.False(u.IsAllLevelsUnlocked() || u.IsAllBatsUnlocked());
		u.UnlockAllLevels(); u.UnlockAllBats();
		// The same UserDetails object survives a scene load, its unlock flags stay true, and the
		// tournament record holds 5.
		Engine.LoadScene("LevelSelection");
		Assert.Same(u, UserDetails.Instance);
		Assert.True(u.IsAllLevelsUnlocked() && u.IsAllBatsUnlocked());
		Assert.Equal(5, PlayerPrefs.GetInt(StaticVariables._sUnlockedTournamentStatus));
	}

	[Fact]
	public void UnlockChecksNeedFullCounts()
	{
		Kit.Fresh("LevelSelection");
		UserDetails u = UserDetails.Instance;
		// A level count of 39 and a record of nine 1s and a 0 fail both checks; 41 passes the
		// level check, while the eleven-1 bat record still fails the bat check.
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelStatus, 39);
		PlayerPrefs.SetString(StaticVariables._sUnlockedBatDetails, "1111111110");
		Assert.False(u.IsAllLevelsUnlocked() || u.IsAllBatsUnlocked());
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelStatus, 41);
		PlayerPrefs.SetString(StaticVariables._sUnlockedBatDetails, "11111111111");
		Assert.True(u.IsAllLevelsUnlocked());
		Assert.False(u.IsAllBatsUnlocked());
	}

	/// <summary>
	/// Anchored position of the page's named child, which the slide animations set.
	/// </summary>
	static Vector2 At(TournamentSelectionUIHandler p, string n) => p.transform.Find(n).GetComponent<RectTransform>().anchoredPosition;

	[Fact]
	public void TournamentPageEntersInOrderAndExits()
	{
		Kit.Fresh("LevelSelection");
		TournamentSelectionUIHandler p = Kit.Get<TournamentSelectionUIHandler>("TournamentPage");
		Driver d = null;
		// The coroutine runs on a separate Driver, not on the page, so the exit animation
		// deactivating the page doesn't stop it midway.
		Engine.Build(() => d = Obj("Caller").AddComponent<Driver>());
		Kit.Run(0.02f);
		// Right after the start, the background exists and the play button is at zero scale.
		d.StartCoroutine(p.OnEntryAnimation(e_MENU_STATE.TournamentSelection, 0.2f));
		Assert.NotNull(Kit.Find("TournamentBackground"));
		Assert.Equal(Vector3.zero, p.transform.Find("TournamentPlayButton").localScale);
		// By 0.7 s the bases are in place at ±300 while panel 1 is still at 1500; by 1.2 s panel 1
		// has reached -400 and panel 5, still moving, is at 1280; by 1.6 s panel 5 rests at 400.
		Kit.Run(0.7f);
		Assert.Equal(new Vector2(0, 300), At(p, "TopBase"));
		Assert.Equal(new Vector2(0, -300), At(p, "BottomBase"));
		Assert.Equal(new Vector2(1500, 0), At(p, "TournamentPanel1"));
		Kit.Run(0.5f); // panels start 0.1 s apart
		Assert.Equal(new Vector2(-400, 0), At(p, "TournamentPanel1"));
		Assert.Equal(new Vector2(1280, 0), At(p, "TournamentPanel5"));
		Kit.Run(0.4f);
		Assert.Equal(new Vector2(400, 0), At(p, "TournamentPanel5"));
		// The menu state becomes the requested one only between 1.6 and 1.8 s, and the play button
		// reaches full scale by 2.4 s.
		Assert.Equal(e_MENU_STATE.None, StaticVariables.mMenuState);
		Kit.Run(0.2f);
		Assert.Equal(e_MENU_STATE.TournamentSelection, StaticVariables.mMenuState);
		Kit.Run(0.6f);
		Assert.Equal(Vector3.one, p.transform.Find("TournamentPlayButton").localScale);
		d.StartCoroutine(p.OnExitAnimation());
		// 0.3 s into the exit, TopBase is between its shown 300 and its hidden 500; by 0.7 s the
		// page is off, the background removed and the panels back at 1500.
		Kit.Run(0.3f);
		Assert.InRange(At(p, "TopBase").y, 301, 499);
		Kit.Run(0.4f);
		Assert.False(p.gameObject.activeSelf);
		Assert.Null(Kit.Find("TournamentBackground"));
		Assert.Equal(new Vector2(1500, 0), At(p, "TournamentPanel3"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DisablingTournamentPageMidSlideRestoresPanels()
	{
		Kit.Fresh("LevelSelection");
		TournamentSelectionUIHandler p = Kit.Get<TournamentSelectionUIHandler>("TournamentPage");
		p.StartCoroutine(p.OnEntryAnimation(e_MENU_STATE.LevelSelection));
		Kit.Run(0.7f);
		Assert.NotEqual(new Vector2(1500, 0), At(p, "TournamentPanel1"));
		// Deactivating the page midway through a slide puts the panels and bases straight back to
		// their hidden places.
		p.gameObject.SetActive(false);
		Assert.Equal(new Vector2(1500, 0), At(p, "TournamentPanel1"));
		Assert.Equal(new Vector2(0, 500), At(p, "TopBase"));
		Kit.Run(2);
		Assert.Equal(e_MENU_STATE.None, StaticVariables.mMenuState); // its own coroutine ended with it
	}
}
