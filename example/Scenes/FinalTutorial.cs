// "FinalTutorial": the practice screens (TutorialHandler) over the practice table. The table spans
// z 0..9.4 with its top at y -0.65; the player's bat stands at z -0.4, the AI's at z 10.15.
// The gameplay objects sit under "Gameplay", which starts inactive (Show_Hold turns it on).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	[Scene("FinalTutorial")]
	static void FinalTutorial()
	{
		Transform canvas = Obj("Canvas").transform;
		TutorialHandler tut = Obj("TutorialHandler", canvas).AddComponent<TutorialHandler>();
		tut.Ui_Obj = Obj("InstructionPanel", canvas);
		tut.Text_Title = Part<Text>("Title", tut.Ui_Obj.transform);
		tut.Text_Content = Part<Text>("Content", tut.Ui_Obj.transform);
		ButtonObj("Btn_Next", tut.Ui_Obj.transform, "NEXT");
		tut.im_Hand = Part<Image>("HandHint", canvas);
		tut.im_Hand.transform.position = new Vector3(480, 160, 0);
		tut.im_Bat = Part<Image>("BatHint", canvas);
		tut.im_Bat.transform.position = new Vector3(640, 160, 0);
		Obj("ScoreScore").AddComponent<ScoreScore>();
		Obj("ScoreScript").AddComponent<ScoreScript>();

		// The camera eases from its start to CamPosMiddle, behind and above the player's end.
		Transform mid = Obj("CamPosMiddle").transform;
		mid.position = new Vector3(0, 3, -5);
		mid.rotation = Quaternion.Euler(30, 0, 0);
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<CamAction_Tuto>();
		cam.transform.position = new Vector3(0, 3.5f, -5.5f);
		cam.transform.rotation = Quaternion.Euler(30, 0, 0);

		Transform play = (tut._gGameplayObj = Obj("Gameplay", null, null, false)).transform;
		// The AI bat comes before the ball, so its Update sees a pending AI serve before the ball takes it.
		GameObject ai = Box("AIBat", play, new Vector3(0, 0, 10.15f), new Vector3(1.2f, 1.4f, 0.3f), false, "TenniesBat1");
		ai.transform.rotation = Quaternion.Euler(0, 180, 0);
		ai.AddComponent<AIScript_Tuto>().Bat_AI = tut.AI_Bat = ai;
		GameObject bat = Box("TennisBat", play, new Vector3(0, -0.4f, -0.4f), new Vector3(1.2f, 1.4f, 0.3f));
		bat.transform.rotation = Quaternion.Euler(0, 180, 0);
		bat.AddComponent<DragByTouch_Tuto>().MainBat = bat;

		GameObject ball = tut.TT_Ball = Obj("BallTennis", play, "PlayerBall");
		ball.transform.position = new Vector3(0.02202868f, -0.05845523f, 0.6689827f);
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<MeshRenderer>();
		BallScript_Tuto bs = ball.AddComponent<BallScript_Tuto>();
		bs.paddle = bat;
		bs.BatWave = Obj("BatWave", Obj("Prefabs", null, null, false).transform); // the hit effect's prefab (missing art), out of play
		bs.AIReturnSpeed = 1;

		Box("Table", play, new Vector3(0, -0.75f, 4.7f), new Vector3(5.2f, 0.2f, 9.4f));
		Box("TableBottom_Player", play, new Vector3(0, -0.625f, 2.35f), new Vector3(5.2f, 0.05f, 4.7f), true)
			.AddComponent<TbleBtmColliders_Tuto>().Is_PlyTbl_BtmCol = true;
		Box("TableBottom_AI", play, new Vector3(0, -0.625f, 7.05f), new Vector3(5.2f, 0.05f, 4.7f), true)
			.AddComponent<TbleBtmColliders_Tuto>().Is_AITbl_BtmCol = true;
		Box("BallTrigger", play, new Vector3(0, 0.4f, 7.5f), new Vector3(5.2f, 2.1f, 3.8f), true, "BallTrigger");
		// A ball off the table lands on the floor, which restores it and, while the player has a
		// ball to return, fails the step (FailTrigger): behind or wide, the restore (0.2 s) and the
		// retry (0.5 s) start on the same contact, so the retry's serve comes after the restore.
		Box("Floor", play, new Vector3(0, -3, 10), new Vector3(60, 0.2f, 60), false, "FailTrigger")
			.AddComponent<BallRestore_Tuto>().Ball = ball;
	}
}
