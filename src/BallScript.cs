/*
 * Handles the ball's collisions during play: table bounces count in TapCount, turn gravity on and
 * leave a brief mark, while a net hit or a floor landing with no bounce halts play and awards the
 * point two seconds later through GamePlayManager, which also reads and clears TapCount. Border
 * hits stop the ball.
 */
using UnityEngine;

public class BallScript : MonoBehaviour 
{
	AudioManager audiomanager;
	GamePlayManager gamePlayMgr;

	public int TapCount;
	public float PlayerBatSpinAmount;
	public static bool IsBallInGame, ServiceDone, PlayerHitonce;
	public static int AI_FirstShot, Player_FirstShot;
	public static BallScript Instance;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		audiomanager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();
		gamePlayMgr = GameObject.Find ("GamePlayManager").GetComponent<GamePlayManager>();
		// Gravity stays off until the first table bounce turns it on.
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<TrailRenderer> ().enabled = false;
		TapCount = 0;
	}

	void OnCollisionEnter(Collision collision)
	{
		if (gamePlayMgr.PlayMode) {
			if (GetComponent<Collider> ().tag == "Ball") {
				if (collision.collider.tag == "PlayerFloor") {
					audiomanager.PlayTableTap ();
					TapCount++;

					if (gamePlayMgr.swingMode) {
						gamePlayMgr.swingMode = false;
					}

					Time.timeScale = 1;
					GetComponent<Rigidbody> ().useGravity = true;
					ContactPoint contact = collision.contacts [0];
					GameObject obj = Object.Instantiate (gamePlayMgr.ballPrint);
					// The mark goes at the contact point expressed in the GamePlayManager object's
					// local space and is destroyed after 0.3 seconds.
					obj.transform.position = gamePlayMgr.gameObject.transform.InverseTransformPoint (contact.point);
					Destroy (obj, 0.3f);
				}

				if (collision.collider.tag == "AiFloor") {

					audiomanager.PlayTableTap ();
					TapCount++;
					Time.timeScale = 1;
					GetComponent<Rigidbody> ().useGravity = true;

					if (gamePlayMgr.swingMode) {
						gamePlayMgr.swingMode = false;
					}

					ContactPoint contact = collision.contacts [0];
					GameObject obj = Object.Instantiate (gamePlayMgr.ballPrint);
					obj.transform.position = gamePlayMgr.gameObject.transform.InverseTransformPoint (contact.point);
					Destroy (obj, 0.3f);

				}

				if (collision.collider.tag == "Net") {
					// GamePlayManager swaps turns on each hit, so playerTurn is true once the AI
					// has struck: a net here scores for the player, and on aiTurn for the
					// opponent.
					if (gamePlayMgr.playerTurn) {

						
						gamePlayMgr.PlayMode = false;
						Invoke ("DelayForResetPlayerServe", 2f);

					} else if (gamePlayMgr.aiTurn) {

						gamePlayMgr.PlayMode = false;
						Invoke ("DelayForResetAiServe", 2f);

					}

				}

				if (collision.gameObject.tag == "Floor") {

					// Zero means the ball reached the floor without touching the table since its
					// last reset.
					if (TapCount <= 0) {
						
						if (gamePlayMgr.playerTurn) {

							gamePlayMgr.PlayMode = false;
							Invoke ("DelayForResetPlayerServe", 2f);

						} else if (gamePlayMgr.aiTurn) {
							
							gamePlayMgr.PlayMode = false;
							Invoke ("DelayForResetAiServe", 2f);

						}

					}

				}

			} 
		}

		if (collision.gameObject.tag == "Floor")
		{	
			audiomanager.PlayFloorTap ();
		}

		if(collision.gameObject.tag == "boder")
		{
			ResetBallForce ();
		}

	}

	public void EnableTrailRenderer()
	{
	}


	/// <summary>
	/// ResetForPlayerServe runs before the score so that, when this point hands over the serve, the
	/// opponent-serve reset inside PlayerScoreIncrement overrides it.
	/// </summary>
	public void DelayForResetPlayerServe()
	{
		gamePlayMgr.ResetForPlayerServe ();
		gamePlayMgr.PlayerScoreIncrement ();
		gamePlayMgr.PlayMode = true;
	}

	/// <summary>
	/// OpponentScoreIncrement itself sets up the opponent serve or passes it to the player.
	/// </summary>
	public void DelayForResetAiServe()
	{
		gamePlayMgr.OpponentScoreIncrement ();

		gamePlayMgr.serveStarted = false;
		gamePlayMgr.resetOpponent = true;
		GetComponent<TrailRenderer>().enabled = false;
		gamePlayMgr.PlayMode = true;

	}
	public void ResetBallForce()
	{
		// Zeroes rotation and velocity between kinematic toggles, hides the fire effects, and
		// clears TapCount 0.05 seconds later.
		GetComponent<Rigidbody> ().isKinematic = true;
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody> ().isKinematic = false;
		gamePlayMgr.DestroyTrail ();
		Invoke ("ResetTapCount", 0.05f);
	}

	/// <summary>
	/// Pushes the ball along its own x axis for 0.2 seconds (GamePlayManager passes 8), shows the
	/// blue fire effect and unlocks the swing achievement.
	/// </summary>
	public void BallSwing(float SwingValue)
	{
		GetComponent<ConstantForce> ().enabled = true;
		GetComponent<ConstantForce> ().relativeForce = new Vector3 (SwingValue, 0, 0);
		gamePlayMgr.EnableTrailEffect ("BlueFire");
		Invoke ("EndSwing", 0.2f);

		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("SWING_ACHIEVEMENT_ID");
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.RevealAchievementById("SWING_ACHIEVEMENT_ID");
	}

	public void EndSwing()
	{
		GetComponent<ConstantForce> ().relativeForce = new Vector3 (0, 0, 0);
		GetComponent<ConstantForce>().enabled = false;
	}

	public void ResetTapCount()
	{
		TapCount = 0;
	}
		

}
