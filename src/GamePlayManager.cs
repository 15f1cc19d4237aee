/*
 * Runs rally and scoring logic. While PlayMode is on, FixedUpdate launches a serve once
 * serviceAcivated is raised, or turns a raised ballHitted into a return aimed by the swipe, then
 * swaps playerTurn and aiTurn. Faults found here or in BallScript switch PlayMode off and, after
 * an Invoke delay, award the point: DataManager and UiManager update, the 11-point two-clear rule
 * is checked, and the serve moves after two points. Other public methods serve UI buttons, trail
 * effects and the serve animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;
using System;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public GameObject ball;
	public GameObject player;
	public Vector3 mouseClickedPoint ;
	public bool serviceAcivated;
	public bool serveBatHitted;

	AudioManager audiomanager;

	public bool playerTurn;
	public bool aiTurn; 
	public bool aiserve; 
	public bool playerServe;
	public bool ballHitted;
	public bool readyToSmash;
	public bool serveStarted;
	public bool resetPlayer;
	public bool resetOpponent;
	/// <summary>
	/// Off while a point is being settled, so FixedUpdate ignores serves and hits until a delayed
	/// reset turns it on.
	/// </summary>
	public bool PlayMode;
	/// <summary>
	/// When set, the player's next normal return adds swing; any table bounce clears it.
	/// </summary>
	public bool swingMode;

	public Vector3 startPos; 
	public Vector3 endPos;

	public GameObject fireTrail;
	public GameObject blueFireTrail;
	public GameObject SmokeTrail;

	BallScript ballscript;
	DataManager dataManager;
	UiManager uiManager;

	public float batSpeed;
	public float downSpeed;

	/// <summary>
	/// Points toward a serve change; both reset when either reaches two.
	/// </summary>
	public int ServiceSequenceCount_Player;
	public int ServiceSequenceCount_Opponent;
	public GameObject ballPrint;
	public Material ball_material;

	public bool PlayerWon;
	public  bool OpponentWon;
	public GameObject errormessage;
	public GameObject touchjone;
	public Vector3 m_SwipeStartPos = Vector3.zero;
	public Vector3 m_SwipeEndPos = Vector3.zero;
	public static bool upgrade;
	static Dictionary<string,int> dq;
	// Use this for initialization
	void Start () 
	{

		// Time.timeScale is global and outlasts scene loads, so a restart after Pause would
		// otherwise begin frozen.
		Time.timeScale = 1;
		audiomanager = GameObject.Find ("AudioManager").GetComponent<AudioManager> ();
		dataManager = GameObject.Find ("DataManager").GetComponent<DataManager> ();
		uiManager = GameObject.Find ("UiManager").GetComponent<UiManager> ();
		ballHitted = false;
		readyToSmash = false;
		serveStarted = false;
		resetPlayer = false;
		resetOpponent = false;
		PlayMode = true;
		swingMode = false;
		mouseClickedPoint = Vector3.zero;
		player = GameObject.FindWithTag ("Player");
		ballscript = ball.GetComponent<BallScript> ();
		batSpeed = 12.5f;
		downSpeed = 8f;
		ServiceSequenceCount_Opponent = 0;
		ServiceSequenceCount_Player = 0;
		PlayerWon = false;
		OpponentWon = false;

	}

	void FixedUpdate () 
	{
		if (PlayMode) {

			if (aiserve || playerServe) {


				if (serviceAcivated) {
					
					serveStarted = true;
					ballscript.ResetBallForce ();
					// Pitch comes from swipe length and yaw from swipe angle: a swipe of (0, 100)
					// gives angle 90 and length 10, so Euler(-10, -180, 0).
					ball.transform.rotation = Quaternion.Euler (new Vector3 (-GetLength(), -(GetAngle () + 90), 0));

					// The AI serves with a forward impulse of 7 and the player with 8; both get a
					// downward impulse of 8.
					float mainForce = 7f;
					float downForce = 8f;

					if (playerServe) {

						mainForce = 8f;
						downForce = 8f;

					}

					ball.GetComponent<Rigidbody> ().AddForce (Vector3.zero);
					ball.GetComponent<Rigidbody> ().AddForce (Vector3.down * downForce, ForceMode.Impulse);
					Invoke ("PrintVelocity", 0.1f);
					ball.GetComponent<Rigidbody> ().AddForce (ball.transform.forward * mainForce, ForceMode.Impulse);
					ball.GetComponent<TrailRenderer> ().enabled = true;
					// Turns are swapped below in this same step, so afterwards playerTurn is true
					// when the AI served, which is when AddAiExtraForce adds its push.
					Invoke ("AddAiExtraForce", 0.1f);
					audiomanager.PlayBatHittingSound ();
					serveBatHitted = true;
					serviceAcivated = false;

					if (aiserve) {
				
						aiserve = false;
				
					} else if (playerServe) {

						playerServe = false;

					}

					if (aiTurn) {

						playerTurn = true;
						aiTurn = false;

					} else {

						playerTurn = false;
						aiTurn = true;
					}
				}

			} else if (!aiserve && aiTurn || playerTurn && !playerServe) {

				if (ballHitted) {

					if (playerTurn) {
						// Clearing the start point makes the player's aim depend on the swipe end
						// position alone.
						m_SwipeStartPos = Vector3.zero;
					}

					ballscript.ResetBallForce ();

					if (aiTurn) {

						ball.transform.rotation = Quaternion.Euler (new Vector3 (-GetLength(), -(GetAngle () + 90), 0));
						// The negative speed sends the AI's return opposite to the ball's facing,
						// lifted by an upward impulse of 8.
						ball.GetComponent <Rigidbody> ().velocity = ball.transform.forward * -13f;
						ball.GetComponent<Rigidbody> ().AddForce (Vector3.up * 8, ForceMode.Impulse);
						ball.GetComponent<TrailRenderer> ().enabled = true;
						Invoke ("AddAiExtraForce", 0.1f);

						audiomanager.PlayBatHittingSound ();

					} else {
						
						// A player hit with no bounce outside a serve is a fault: the error
						// message shows and the opponent scores two seconds later.
						if (ballscript.TapCount <= 0 && !serveStarted && playerTurn) {

							PlayMode = false;
							errormessage.SetActive (true);
							Invoke ("DelayForOpponentServe", 2f);

							return;
						}

						// Returning a serve needs at least two bounces; with TapCount 1 the
						// opponent gets the point.
						if (ballscript.TapCount <= 1 && serveStarted) {

							PlayMode = false;
							Invoke ("DelayForOpponentServe", 2f);

							return;
						} 

						if (readyToSmash) {

							PowerSmash ();
							readyToSmash = false;

						} else {

							ball.transform.rotation = Quaternion.Euler (new Vector3 (-GetLength(), -(GetAngle () + 90), 0));
							// A normal return leaves at batSpeed (12.5 from Start) with an upward
							// impulse of 6.5; AddPlayerExtraForce pushes again 0.1 seconds later,
							// as aiTurn will then be true.
							ball.GetComponent <Rigidbody> ().velocity = ball.transform.forward * batSpeed;
							ball.GetComponent<Rigidbody> ().AddForce (Vector3.up * 6.5f, ForceMode.Impulse);
							ball.GetComponent<TrailRenderer> ().enabled = true;
							Invoke ("AddPlayerExtraForce", 0.1f);
							if (swingMode) {
								ballscript.BallSwing (8);
							}

							audiomanager.PlayBatHittingSound ();

						}

					}

					if (aiTurn) {

						playerTurn = true;
						aiTurn = false;

					} else {

						playerTurn = false;
						aiTurn = true;
					}

					if (serveStarted) {

						serveStarted = false;

					}
				}

				// Cleared on every rally step, so a hit only counts in the step it is raised; the
				// fault returns above skip this and DelayForOpponentServe clears it.
				ballHitted = false;
			}


		}


	}

	/// <summary>
	/// Swipe direction in degrees from Atan2, from -180 to 180; a rightward swipe gives 0.
	/// </summary>
	float GetAngle()
	{
		Vector3 distance = (m_SwipeEndPos - m_SwipeStartPos);
		float angle = Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg;

		return angle;
	}

	/// <summary>
	/// A tenth of the swipe length, so a 50-unit swipe gives 5 degrees of pitch.
	/// </summary>
	float GetLength()
	{
		Vector3 distance = (m_SwipeStartPos - m_SwipeEndPos);
		return distance.magnitude/10;
	}


	public void ResetBallForce()
	{
		ball.GetComponent<Rigidbody> ().isKinematic = true;
		ball.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ball.GetComponent<Rigidbody> ().isKinematic = false;

	}

	//Ui methods

	public void Reset()
	{
		
		SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.instance.SendEvent("GamePlay", "RestartButton", " ");
		gamePlayUI.setno = 0;
		gamePlayUI.oSets = 0;
		gamePlayUI.pSets = 0;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void BackToMenu()
	{
		
		SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.instance.SendEvent("GamePlay", "CloseButton", " ");
		// upgrade is static, so the value set here or in Upgrade outlasts the scene change.
		upgrade = false;
		Application.LoadLevel ("testscene");
	}

	public void Pause()
	{
		touchjone.SetActive (false);
		// A time scale of 0 halts physics steps and pending Invoke timers until Play restores 1.
		Time.timeScale = 0;
	}

	public void Play()
	{
		Time.timeScale = 1;
		touchjone.SetActive (true);
	}

	public void Upgrade()
	{
		upgrade = true;
		Application.LoadLevel ("testscene");
	}

	public void AddAiExtraForce()
	{

		if (playerTurn) {
			ball.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward, ForceMode.Impulse);
		}
	}

	public void AddPlayerExtraForce()
	{
		if (aiTurn) {
			ball.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward, ForceMode.Impulse);
		}
	}

	public void PowerSmash()
	{
		audiomanager.PlayBatSmashing ();

		// Screen points depend on the ball's side and the turn; on playerTurn both are (570, 150),
		// so direction comes out zero and only the forward and downward impulses act.
		if (ball.transform.position.x <= 0) {
		
			if (playerTurn) {
				startPos = new Vector3 (570, 150, 0);
			} else {
				startPos = new Vector3 (200,110,0);
			}
		
		} else {

			if (playerTurn) {
				startPos = new Vector3 (570, 150, 0);
			} else {
				startPos = new Vector3 (570,110,0);
			}

		}

		startPos.z = this.transform.position.z - Camera.main.transform.position.z;
		startPos = Camera.main.ScreenToWorldPoint (startPos);

		if (ball.transform.position.x <= 0) {

			if (playerTurn) {
				endPos = new Vector3 (570, 150, 0);

			} else {
				
				endPos = new Vector3 (570, 105, 0);
			}
		} else {

			if (playerTurn) {
				endPos = new Vector3 (570, 150, 0);

			} else {

				endPos = new Vector3 (200, 105, 0);
			}
		}

				endPos.z = this.transform.position.z - Camera.main.transform.position.z;
				endPos = Camera.main.ScreenToWorldPoint (endPos);

				Vector3 direction = endPos - startPos;
				// Replacing z with the length before normalising tilts the smash toward z: (3, 4,
				// 0) becomes (3, 4, 5), then about (0.42, 0.57, 0.71).
				direction.z = direction.magnitude;
				direction.Normalize();


			ball.GetComponent<Rigidbody> ().useGravity = false;
			// The ball is lifted to height 5.2 with gravity off, and the downward impulse uses
			// 3.9, overwriting downSpeed.
			ball.transform.position = new Vector3 (ball.transform.position.x, 5.2f, ball.transform.position.z);
		    float smashForce = 15f;
			downSpeed = 3.9f;

			// FixedUpdate calls PowerSmash only in the player branch, where playerTurn is true, so
			// the smash impulses there use -15.
			if (playerTurn) {

				smashForce = -15f;

			}

			ball.GetComponent<Rigidbody> ().AddForce (direction * smashForce, ForceMode.Impulse);
			ball.GetComponent<Rigidbody> ().AddForce (ball.transform.forward * smashForce,ForceMode.Impulse);
			ball.GetComponent<Rigidbody> ().AddForce (Vector3.down * downSpeed, ForceMode.Impulse);
		EnableTrailEffect ("Fire");

		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById("SMASH_ACHIEVEMENT_ID");
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.RevealAchievementById("SMASH_ACHIEVEMENT_ID");

	}

	/// <summary>
	/// Hides the plain trail and shows child 1 for Fire and Smoke or child 2 for BlueFire; other
	/// names only hide the trail, and DestroyTrail relies on the same child order.
	/// </summary>
	public void EnableTrailEffect(string EffectName)
	{
		ball.GetComponent<TrailRenderer> ().enabled = false;

		switch (EffectName) {
		case "Fire":
			ball.transform.GetChild (1).gameObject.SetActive (true);
			break;

		case "BlueFire":
			ball.transform.GetChild (2).gameObject.SetActive (true);
			break;

		case "Smoke":
			ball.transform.GetChild (1).gameObject.SetActive (true);
			break;

		default:
			break;
		}
	}

	public void DestroyTrail()
	{
		ball.transform.GetChild (1).gameObject.SetActive (false);
		ball.transform.GetChild (2).gameObject.SetActive (false);
	}

	/// <summary>
	/// Stores and returns downSpeed from the bat's position: 5 when z is below 4, otherwise 4 when
	/// x is at least 0.1 and 3.8 below that.
	/// </summary>
	float CheckBatPos()
	{
		GameObject bat = GameObject.Find ("bat1");
		Vector3 pos = bat.transform.position;

		if (pos.z < 4) {
			downSpeed = 5f;
		}else if (pos.z >= 5) {

			if (pos.x >= 0.1f) {
				downSpeed = 4f;
			} else if (pos.x < 0.1f) {
				downSpeed = 3.8f;
			}
		} else {

			if (pos.x >= 0.1f) {
				downSpeed = 4f;
			} else if (pos.x < 0.1f) {
				downSpeed = 3.8f;
			}
		} 

			
		return downSpeed;
	}

	public int GetTapCount()
	{
		return ballscript.TapCount;
	}

	/// <summary>
	/// The serve hand-over runs before the win check, and ball and tap state are cleared last.
	/// </summary>
	public void PlayerScoreIncrement()
	{
		dataManager.mainPlayerScore++;
		uiManager.playerScore_Lbl.text = dataManager.mainPlayerScore.ToString ();
		ExchangeServeToOpponent ();
		PlayerWinCondition ();

		serveStarted = false;
		resetPlayer = true;
		ballscript.TapCount = 0;
		ResetBallForce ();
	}

	public void OpponentScoreIncrement()
	{
		dataManager.opponentScore++;
		uiManager.opponentScore_Lbl.text = dataManager.opponentScore.ToString ();
		OpponentWinCondition ();

		// ResetForOpponentServe runs first so that, when ExchangeServeToPlayer moves the serve,
		// its player-serve reset overrides it.
		ResetForOpponentServe ();
		ExchangeServeToPlayer ();
	}

	void PrintVelocity()
	{
		
	}

	public void OpponentWinCondition()
	{
		// A win needs 11 points and a two-point lead: 11-9 wins, 11-10 does not, 12-10 does.
		if (dataManager.opponentScore >= 11 && dataManager.opponentScore - dataManager.mainPlayerScore >= 2) {
			
			OpponentWon = true;
		
		}
	}

	public void PlayerWinCondition()
	{
		if (dataManager.mainPlayerScore >= 11 && dataManager.mainPlayerScore - dataManager.opponentScore >= 2) {

			PlayerWon = true;
		
		}
	}

	public void ResetForPlayerServe()
	{
		
		serveStarted = false;
		playerTurn = true;
		playerServe = true;
		aiTurn = false;
		aiserve = false; 
		serveBatHitted = false;
		DestroyTrail ();
		player.transform.position = new Vector3(0,4.52f,5.97f );
		ball.GetComponent<TrailRenderer> ().enabled = false;
		ball.GetComponent<Rigidbody> ().useGravity = false;
		StartBallServeAnimation ();
	}

	public void ResetForOpponentServe()
	{

		serveBatHitted = false;
		aiserve = true; 
		aiTurn = true; 
		playerServe = false;
		playerTurn = false;
		serveStarted = false;
		resetOpponent = true;
		ballscript.TapCount = 0;
		ball.GetComponent<Rigidbody> ().useGravity = false;
		ResetBallForce ();
		StartBallServeAnimation ();

	}

	public void ExchangeServeToPlayer()
	{
		// Each side's points are counted separately; whichever count reaches two first moves the
		// serve and zeroes both, so opponent, player, opponent passes it to the player.
		ServiceSequenceCount_Opponent++;

		if (ServiceSequenceCount_Opponent >= 2) {
			ServiceSequenceCount_Opponent = 0;
			ServiceSequenceCount_Player = 0;

			ResetForPlayerServe ();
		}
	}

	public void ExchangeServeToOpponent()
	{
		ServiceSequenceCount_Player++;

		if (ServiceSequenceCount_Player >= 2) {

			ServiceSequenceCount_Opponent = 0;
			ServiceSequenceCount_Player = 0;

			ResetForOpponentServe ();
		}
	}

	/// <summary>
	/// Scheduled after a player fault: hides the error message, scores for the opponent and resumes
	/// play.
	/// </summary>
	public void DelayForOpponentServe()
	{
		errormessage.SetActive (false);
		OpponentScoreIncrement ();
		serveStarted = false;
		resetOpponent = true;
		ball.GetComponent<TrailRenderer> ().enabled = false;
		ballHitted = false;
		PlayMode = true;

	}

	public void StartBallServeAnimation()
	{
	
		// Child 0 holds the ball's image, whose Animator runs the serve motion from a zeroed local
		// position.
		GameObject ballImage = ball.transform.GetChild (0).gameObject;
	
		ballImage.GetComponent<Animator> ().enabled = true;
		ballImage.transform.localPosition = Vector3.zero;
		ballImage.GetComponent<Animator> ().SetTrigger ("Rotate");
	}

	public void EndBallServeAnimation()
	{
		GameObject ballImage = ball.transform.GetChild (0).gameObject;

		ballImage.GetComponent<Animator> ().enabled = false;
		ballImage.transform.localPosition = Vector3.zero;
	}

	public void SwithFromServeRotationToUp()
	{
		float BallHeight = 4f;
		ball.transform.position = new Vector3 (ball.transform.position.x, BallHeight, ball.transform.position.z);

		GameObject ballImage = ball.transform.GetChild (0).gameObject;
		ballImage.transform.localPosition = Vector3.zero;
		ballImage.GetComponent<Animator> ().SetTrigger ("Up");

	}


}
