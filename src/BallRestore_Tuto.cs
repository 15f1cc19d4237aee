/*
 * Resets a rally in two stages. First it hides and disables the ball, parks the AI bat, and clears
 * the hit and bounce bookkeeping held in other scripts' statics. Then, after 0.2 seconds, it
 * places the ball for either an AI or a player serve. The reset runs from a collision on this
 * object, or from Update once Is_BallRestoringCal is set. In the Update path, temptemp lets the
 * reset fire only once until it is set back to 0 elsewhere. Start publishes the instance through
 * the static mee.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BallRestore_Tuto : MonoBehaviour 
{
	public GameObject Ball;
	private GameObject NewBall;
	private GameObject BallinScene;
	
	public static int PointsCount;
	private int ServiceCount;
	private bool ServiceChance;
	private float ServiceDirXAI;

	private int Score_AI;
	private int Score_Player;

	public static BallRestore_Tuto mee;


	public bool Is_AI_Net_Collider;
	public bool Is_Player_Net_Collider;

	
	
	public static bool Is_BallRestoringCal;
	public static int temptemp;


	private GameObject Sounds_PlayerPoint;
	private GameObject Sounds_AIPoint;

	int count = 0;
	void Awake()
	{

	}
	void Start () 
	{
		mee = this;
		temptemp = 0;	

	}

	

	
	void Update ()
	{
		// BallRestoreDelay proceeds only when this lookup by name returned null, while the ball
		// itself is reached by tag. An object named PlayerBall in the scene therefore blocks the
		// respawn.
		BallinScene = GameObject.Find("PlayerBall");
		if (Is_BallRestoringCal == true)
		{
			Debug.Log("B RESTORE");
			if (temptemp == 0)
			{
				BallBallRestore();
				temptemp = 1;
				Debug.Log("B RESTORE");
			}
		}
		
		
	}
	void OnCollisionEnter(Collision collide)
	{
		// A restore runs when the other object carries the PlayerBall tag, or whenever
		// StepAtOwnCourt is set, whatever the collision was with.
		if ((collide.gameObject.tag == "PlayerBall") || ScoreScript.scoreScript.StepAtOwnCourt)
		{
			BallBallRestore ();
		}
	}

	public void  BallBallRestore ()
	{
		// Hiding the ball and disabling its collider keeps it out of play for the 0.2 seconds
		// until BallRestoreDelay re-enables both.
		GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Collider>().enabled = false;
		
		GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Renderer>().enabled = false;
		AIScript_Tuto.mb_AIAction = false;
		// Puts the AI bat back at z 10.15 facing the player, the same pose
		// TutorialHandler.Show_ReturnBallAction uses.
		AIScript_Tuto.aiscript.Bat_AI.transform.position = new Vector3(0,0,10.15f);
		AIScript_Tuto.aiscript.Bat_AI.transform.rotation = Quaternion.Euler(0,180,0);
		
		DragByTouch_Tuto.mb_BatRestore = false;
		BallScript_Tuto.IsBallInGame =false;
		
		StartCoroutine("BallRestoreDelay");

		// Both first-shot markers go to 1 here and are lowered to 0 by BallRestoreDelay once the
		// ball is placed. That makes the next bat contact play as a serve in BallScript_Tuto.
		BallScript_Tuto.AI_FirstShot = 1;
		BallScript_Tuto.Player_FirstShot = 1;
		
		ScoreScore.myscript.Is_HitBy_AI = false;
		ScoreScore.myscript.Is_HitBy_Player = false;
		TbleBtmColliders_Tuto.StepAtAI = 0;
		TbleBtmColliders_Tuto.StepAtPlayer = 0;
		
		
		// Clearing the request flag stops Update from calling this again until the flag is set
		// once more.
		Is_BallRestoringCal = false;
	}
	void OnGUI()
	{
		
	}
	
	IEnumerator BallRestoreDelay()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (BallinScene == null)
		{
			print("reseting values ");
			// The player bat is placed at z -0.4, which satisfies the check below, so IsBallInGame
			// becomes true here.
			DragByTouch_Tuto._instance.MainBat.transform.position = new Vector3(0,0,-0.4f);
			if( DragByTouch_Tuto._instance.MainBat.transform.position.z >= -0.4f)
			{
				BallScript_Tuto.IsBallInGame = true;
				print("BallScript_Tuto.IsBallInGame " + BallScript_Tuto.IsBallInGame);
			}
			DragByTouch_Tuto._instance.MainBat.transform.rotation = Quaternion.Euler (0,180,0);
			
			// For an AI serve, the ball appears at a random x between -2.5 and 2.5 just in front
			// of the AI bat, with gravity off. Setting AI_ServiceDone to false lets AIScript_Tuto
			// steer the bat toward it.
			if(AIScript_Tuto.aiscript.Service_AI)
			{
				print("########### AI Serve");
				GameObject.FindWithTag("PlayerBall").transform.position = new Vector3(Random.Range(-2.5f,2.5f),-0.05845523f,9.75f);
				GameObject.FindWithTag("PlayerBall").transform.rotation = Quaternion.Euler (0,0,0);
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0,0,0);
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Rigidbody>().useGravity = false;
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Collider>().enabled = true;
				BallScript_Tuto.AI_FirstShot = 0;
				BallScript_Tuto.Player_FirstShot = 0;
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Renderer>().enabled = true;
				AIScript_Tuto.mb_AIAction = true;
				AIScript_Tuto.aiscript.AI_ServiceDone = false;
				AIScript_Tuto.TempCount = 0;
				print("AIScript.aiscript.Service_AI"  + AIScript_Tuto.aiscript.Service_AI);
			}
			
			else if (!AIScript_Tuto.aiscript.Service_AI)
			{
				// Otherwise the ball waits near the player bat with gravity off. ServiceDone false
				// makes BallScript_Tuto.Update keep it on the bat's x and y until the player
				// strikes it.
				GameObject.FindWithTag("PlayerBall").transform.position = new Vector3(0.02202868f,-0.05845523f,0.6689827f);
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0,0,0);
				GameObject.FindWithTag("PlayerBall").transform.rotation = Quaternion.Euler (0,0,0);
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Rigidbody>().useGravity = false;
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Collider>().enabled = true;
				BallScript_Tuto.Player_FirstShot = 0;
				BallScript_Tuto.AI_FirstShot = 0;

				BallScript_Tuto.ServiceDone = false;
				GameObject.FindWithTag("PlayerBall").gameObject.GetComponent<Renderer>().enabled = true;
				AIScript_Tuto.TempCount = 0;
				Debug.Log("False here");
				print("AIScript.aiscript.Service_AI"  + AIScript_Tuto.aiscript.Service_AI);
			}
			
			
		}
	}

	
	
	/// <summary>
	/// Awards one point to whichever side last hit the ball. Consuming ScoreScoreShot means only
	/// one point is counted per shot.
	/// </summary>
	void ScoreScoreCount()
	{
		if (ScoreScore.myscript.Is_HitBy_AI && ScoreScore.ScoreScoreShot)
		{
			ScoreScore.myscript.Score_AI_1++;
			ScoreScore.ScoreScoreShot = false;
		}
		if (ScoreScore.myscript.Is_HitBy_Player && ScoreScore.ScoreScoreShot)
		{
			ScoreScore.myscript.Score_Player_1++;
			ScoreScore.ScoreScoreShot = false;
		}	
	}
	
	
	
	
	
}
