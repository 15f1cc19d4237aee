/*
 * Resets a point when the ball hits this object, or when another script sets Is_BallRestoringCal.
 * BallBallRestore hides the ball, parks the AI bat, clears shot and score flags held by the other
 * game scripts, and then starts BallRestoreDelay. That coroutine waits 0.2 s and then until the
 * state is GamePlay. It then places the ball for the next serve: at a random x near the AI end, or
 * at a fixed spot near the player, with gravity off.
 */
using UnityEngine;
using System.Collections;

public class BallRestore : MonoBehaviour {
	public GameObject Ball;

	GameObject  NewBall;
	GameObject BallinScene;
	public static int PointsCount;
	int ServiceCount;
	bool ServiceChance;
	float ServiceDirXAI;
	int Score_AI, Score_Player;
	public static BallRestore mee;
	public bool Is_AI_Net_Collider;
	public bool Is_Player_Net_Collider;
  

	public static bool Is_BallRestoringCal;
	public static int temptemp;
	private GameObject Sounds_PlayerPoint;
	private GameObject Sounds_AIPoint;

	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		mee = this;
		temptemp = 0;	
	}


	void Update () {
		// temptemp latches the restore so the flag triggers it at most once; Start sets temptemp
		// to 0, and nothing in this class sets it back.
		if (Is_BallRestoringCal && temptemp == 0) {
			BallBallRestore ();
			temptemp = 1;
		}
    }

	int count;
	void OnCollisionEnter(Collision collide)//OnCollisionEnter
	{
		// A restore happens either when the tagged ball hits this object, or on any contact while
		// the score script reports a step on the own court.
		if (collide.gameObject.tag=="PlayerBall" || ScoreScript.scoreScript.StepAtOwnCourt) {
			//Ball reset
			if (BallinScene == null) {
				BallinScene = GameObject.Find ("BallTennis");
			}
			BallinScene.GetComponent<TrailRenderer> ().enabled = false;
			BallBallRestore ();
		}
	}

    void BallBallRestore()
    {
        if (BallinScene == null) {
            BallinScene = GameObject.Find("BallTennis");
        }
        if (BallinScene.GetComponent<TrailRenderer>() != null)
        {
            BallinScene.GetComponent<TrailRenderer>().enabled = false;
        }

        BallinScene.gameObject.GetComponent<Renderer>().enabled=false;
		AIScript.Is_AIAction = false;
        // The AI bat is parked at the centre of its end, at z 10.15, facing the player.
        AIScript.aiscript.Bat_AI.transform.position=new Vector3(0,0,10.15f); 
        AIScript.aiscript.Bat_AI.transform.rotation=Quaternion.Euler(0,180,0);
		DragByTouch.BatRestore = false;
		BallScript.IsBallInGame = false;
		// The coroutine yields on its first line, so every reset below this call is done before it
		// places the ball.
		StartCoroutine ("BallRestoreDelay");
		BallScript.AI_FirstShot = 1;
		BallScript.Player_FirstShot = 1;
		ScoreScoreCount();
		ScoreScore.myscript.Is_HitBy_AI = false;
		ScoreScore.myscript.Is_HitBy_Player = false;
		TbleBtmColliders_Tuto.StepAtAI = 0;
		TbleBtmColliders_Tuto.StepAtPlayer = 0;
		Is_BallRestoringCal = false;

		Ball.GetComponent<SphereCollider>().enabled=true;

		TTScoreHandler._instance.mbScore=false;
		TTScoreHandler._instance.mb_FirstAIHit=false;
	}
		
	IEnumerator BallRestoreDelay(){


		yield return new WaitForSeconds (0.2f);

		//reset the values only after the gameState is set to GamePlay
		while (StaticVariables.mGameState != e_GAME_STATE.GamePlay)
		{
			CancelInvoke ("BallRestoreDelay");
			yield return null;
		}

			
		if (BallinScene != null) {
			print ("reseting values ");
			BallScript.PlayerHitonce = true;

			BallScript.Instance.PlayerBatSpinAmount = 0f;
			DragByTouch.mee.SpinTimeStarted = false;
			AIScript.aiscript._isAIServiceDone = false;
			DragByTouch.mee.Direction = 0;

			//AI BallServiceReset

			BallScript.IsBallInGame = true;
			if (AIScript.aiscript.Service_AI) {
				//AI Service
				float _fServeVal = 1f + (1.85f * StaticVariables._fOpponentDifficultyLevel + 0.25f);
				if(_fServeVal > 2.85f){
					_fServeVal=2.85f;
				}
				GameObject.FindWithTag ("PlayerBall").transform.position = new Vector3 (
					Random.Range (-_fServeVal, _fServeVal),
					-0.05845523f,		//extras pos.y adjusting it to the table
					9.75f);

				GameObject.FindWithTag ("PlayerBall").transform.rotation = Quaternion.Euler(0,0,0);
				// Zeroing velocity together with the gravity change below keeps the ball resting
				// at the serve spot instead of falling.
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);

				//disabling gravity
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Rigidbody> ().useGravity = false;
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Collider> ().enabled = true;
				
				BallScript.AI_FirstShot = 0;
				BallScript.Player_FirstShot = 0;

				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Renderer> ().enabled = true;				
				AIScript.Is_AIAction = true;
				AIScript.aiscript.AI_ServiceDone = false;
			    AIScript.TempCount = 0;
			
			}//AI service closed

		
			if (!AIScript.aiscript.Service_AI) {

				GameObject.FindWithTag ("PlayerBall").transform.position = new Vector3 (
					0.02202868f,
					-0.05845523f,		//extras pos.y adjusting it to the table
					0.6689827f);
				
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
				GameObject.FindWithTag ("PlayerBall").transform.rotation = Quaternion.Euler(0,0,0);

				//disabling gravity
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Rigidbody> ().useGravity = false;
				GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Collider> ().enabled = true;
				
				BallScript.Player_FirstShot = 0;
				BallScript.AI_FirstShot = 0;
				BallScript.ServiceDone = false;
                GameObject.FindWithTag ("PlayerBall").gameObject.GetComponent<Renderer> ().enabled = true;				
				
				AIScript.TempCount = 0;
				// The trail was turned off before the ball jumped to the serve spot, and it comes
				// back one second later so that jump leaves no streak.
				Invoke ("Enable_Trail", 1);

			}//Player Service
		}//if closed
	}
	
	void Enable_Trail(){
		if (GameObject.Find ("BallTennis") != null) {
			GameObject.Find ("BallTennis").GetComponent<TrailRenderer> ().enabled = true;
		}
	}

	/// <summary>
	/// This runs before BallBallRestore clears the hit flags, so it sees the last rally's values;
	/// either hit flag clears ScoreScoreShot.
	/// </summary>
	void ScoreScoreCount(){
		if (ScoreScore.myscript.Is_HitBy_AI && ScoreScore.ScoreScoreShot) {
			ScoreScore.ScoreScoreShot = false;
		}
		if (ScoreScore.myscript.Is_HitBy_Player && ScoreScore.ScoreScoreShot) {
			ScoreScore.ScoreScoreShot = false;
		}
	}
	
	/// <summary>
	/// Returns the player's bat to its start pose near the player's end, turned 180 degrees on y.
	/// </summary>
	public void ResetBatAfterSetComplete()
	{
		DragByTouch.mee.MainBat.transform.position = new Vector3 (0, 0, -0.4f);
		DragByTouch.mee.MainBat.transform.rotation = Quaternion.Euler (0, 180, 0);
	}
}//class
