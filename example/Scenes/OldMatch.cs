// "Environment1".."Environment3": the older (NGUI) match. The player's side is z > 0 (bat at y 4,
// dragged within z 0.3..5.5, rests at 5.97), the AI's side z < 0 (bat at z -5.3); the table top is
// at y 3, the net at z 0, the floor at y 0. The camera stands behind the player, pitched 10° down,
// so that MouseDrag's press point (depth = mouse y / 16) lies near y 4: mouse y 200 puts the bat
// at z 5, and x runs about 50 pixels to a unit (screen right is world -x). The player serves first.
// Gravity is this version's physics setting: at 25 the scripts' impulses (serve 8, returns 13 and
// 12.5 with lifts of 8 and 6.5) land on the table (at 9.81 every return flies past the far end).
using UnityEngine;

public static partial class Scenes
{
	[Scene("Environment1")]
	[Scene("Environment2")]
	[Scene("Environment3")]
	static void OldMatch()
	{
		Physics.gravity = new Vector3(0, -25, 0);
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.transform.position = new Vector3(0, 9.33f, 16.76f);
		cam.transform.rotation = Quaternion.Euler(10, 180, 0);

		GameObject ball = Obj("Ball", null, "Ball");
		ball.transform.position = new Vector3(0, 4.52f, 3.36f);
		ball.AddComponent<BallScript>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<ConstantForce>().enabled = false;
		Part<Animator>("BallImage", ball.transform);
		Obj("Fire", ball.transform, null, false);
		Obj("BlueFire", ball.transform, null, false);

		GamePlayManager gpm = Obj("GamePlayManager").AddComponent<GamePlayManager>();
		gpm.ball = ball;
		gpm.ballPrint = Obj("ballPrint", Obj("Prefabs", gpm.transform, null, false).transform); // a prefab, out of play
		gpm.errormessage = Obj("errormessage", gpm.transform, null, false);
		gpm.playerServe = gpm.playerTurn = true;
		Fill(gpm, "player");

		GameObject bat = Obj("bat1", null, "Player");
		bat.transform.position = new Vector3(0, 4.52f, 5.97f);
		bat.AddComponent<PlayerManager>();
		bat.AddComponent<MouseDrag>();
		bat.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.1f);

		GameObject ai = Obj("AiBat");
		ai.transform.position = new Vector3(0, 4.02f, -5.3f);
		ai.AddComponent<AiController>().movespeed = 0.02f;

		Fill(Obj("AudioManager").AddComponent<AudioManager>(), "ballSounds");
		Obj("DataManager").AddComponent<DataManager>();
		UiManager ui = Fill(Obj("UiManager").AddComponent<UiManager>());
		ui.playerScore_Lbl.text = ui.opponentScore_Lbl.text = "0";
		Obj("gamePlayUI").AddComponent<gamePlayUI>();

		Box("PlayerFloor", null, new Vector3(0, 2.9f, 2.4f), new Vector3(6, 0.2f, 4.8f), tag: "PlayerFloor");
		Box("AiFloor", null, new Vector3(0, 2.9f, -2.4f), new Vector3(6, 0.2f, 4.8f), tag: "AiFloor");
		Box("Net", null, new Vector3(0, 3.2f, 0), new Vector3(6.4f, 0.4f, 0.04f), tag: "Net");
		Box("Floor", null, new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40), tag: "Floor");
		Box("boder", null, new Vector3(0, 5, -12), new Vector3(24, 10, 1), tag: "boder");
		Box("boder", null, new Vector3(0, 5, 12), new Vector3(24, 10, 1), tag: "boder");
		Box("boder", null, new Vector3(-10, 5, 0), new Vector3(1, 10, 24), tag: "boder");
		Box("boder", null, new Vector3(10, 5, 0), new Vector3(1, 10, 24), tag: "boder");
	}
}
