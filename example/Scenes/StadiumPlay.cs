// "Gameplay_Stadium 1", the match's objects: the camera rig, the two bats, the ball, the restore
// collider under the table and the score holders. The table runs along z: the player's end near
// z 0, the opponent's near z 10. Views by rig yaw: right 0, left 330, scoreboard 90.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void StadiumPlay()
	{
		// The rig first: its script moves the camera before the bat reads the touch through it.
		GameObject rig = Obj("CameraRig");
		rig.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject cam = Obj("Main Camera", rig.transform, "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.localPosition = new Vector3(0, 2.5f, -6);
		CameraRoationEffects effects = rig.AddComponent<CameraRoationEffects>();
		effects._GocameraParent = rig;
		effects._goCamera = cam;
		effects._goScorePoint = Point("ScorePoint", new Vector3(-3, 2, 5), 90);
		effects._goLookAtpoint = Point("LookAtPoint", new Vector3(0, 0, 5), 0);
		for (int i = 0; i < 3; i++)
		{
			effects.RightPos.Add(Point("RightPos" + i, new Vector3(i == 0 ? 0 : i == 1 ? -1 : 1, 1.2f, -4), 0));
			effects.LeftPos.Add(Point("LeftPos" + i, new Vector3(i == 0 ? 2 : i == 1 ? 1 : 3, 1.2f, -3.5f), 0));
		}
		// Start turns to the first point's yaw: 0, the right view.
		effects.RotaionPoints.Add(Point("RotaionPoint0", Vector3.zero, 0));
		effects.RotaionPoints.Add(Point("RotaionPoint1", Vector3.zero, 0));
		effects.RotaionPoints.Add(Point("RotaionPoint2", Vector3.zero, 330));

		GameObject bat = Obj("TennisBat");
		bat.transform.position = new Vector3(0, 0, -0.4f);
		bat.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject ai = Obj("AIBat", null, "TenniesBat1");
		ai.transform.position = new Vector3(0, 0, 10.15f);
		ai.transform.rotation = Quaternion.Euler(0, 180, 0);
		foreach (GameObject b in new[] { bat, ai })
		{
			b.AddComponent<MeshRenderer>();
			for (int i = 0; i < 3; i++) Part<MeshRenderer>(b.name + "Model" + i, b.transform).gameObject.SetActive(i == 0);
		}
		bat.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.05f);
		bat.GetComponent<BoxCollider>().enabled = false;

		GameObject ball = Obj("BallTennis", null, "PlayerBall");
		ball.transform.position = new Vector3(0.02202868f, -0.05845523f, 0.6689827f);
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<TrailRenderer>();
		// Hangs at the player's serve spot until served.
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<SphereCollider>().radius = 0.02f;
		// The older set's ball script holds the serve flags and spin that DragByTouch and BallRestore
		// share; its own play needs the older match's managers, so here it sits disabled, off the ball.
		Obj("BallScript").AddComponent<BallScript>().enabled = false;

		effects._goTennisBat = bat;
		DragByTouch drag = bat.AddComponent<DragByTouch>();
		drag.PlayerBall = ball;
		drag.MainBat = bat;
		AIScript aiScript = ai.AddComponent<AIScript>();
		aiScript.PlayerBall = ball;
		aiScript.Bat_AI = ai;
		aiScript.AISpeedAI = 3f;

		// Under the table: the ball landing here is restored.
		GameObject floor = Obj("Floor");
		floor.transform.position = new Vector3(0, -1, 5);
		floor.AddComponent<BoxCollider>().size = new Vector3(20, 0.2f, 30);
		floor.AddComponent<BallRestore>().Ball = ball;

		BatHandler batHandler = Obj("BatHandler").AddComponent<BatHandler>();
		batHandler.BatModels = new List<GameObject>();
		for (int i = 0; i < 3; i++) batHandler.BatModels.Add(bat.transform.GetChild(i).gameObject);
		batHandler.BatTextures = new List<Texture>(Placeholders<Texture>("BatTexture", 11));

		Obj("ScoreHandler").AddComponent<ScoreHandler>();
		Obj("ScoreScore").AddComponent<ScoreScore>();
		Obj("ScoreScript").AddComponent<ScoreScript>();
		Obj("TTScoreHandler").AddComponent<TTScoreHandler>();
		Obj("NormalizeParams").AddComponent<NormalizeParams>();
	}

	static GameObject Point(string name, Vector3 position, float yaw)
	{
		GameObject p = Obj(name);
		p.transform.position = position;
		p.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return p;
	}
}
