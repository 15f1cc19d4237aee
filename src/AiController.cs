/*
 * Drives a computer-controlled bat by reading and writing shared flags on a GamePlayManager that
 * it looks up by name. Each frame while PlayMode is on, Update runs these steps in order: aiming,
 * serving, hitting, pulling the bat back in z, miss detection and reset. A serve runs as a
 * coroutine. It sways the bat sideways through InvokeRepeating, sets the swipe start, then pushes
 * the bat forward until it meets the ball and writes the swipe end. A miss awards the player a
 * point two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AiController : MonoBehaviour {
	public  GamePlayManager gamePlayMgr;
	public  GameObject ball;
	/// <summary>
	/// Static, so it is shared by every AiController. It is the Slerp factor in AiMovement: 0 snaps
	/// the bat to the ball's x, and 1 leaves it in place.
	/// </summary>
	public static float batspeed;
	public  float movespeed;
	/// <summary>
	/// The starting z rotation, reused so that AiMovement only rewrites the x and y angles.
	/// </summary>
	float z;
	float xPos;
	/// <summary>
	/// Sideways step sign, either +1 or -1, flipped at ±2.7 by AiBatMovingForServe.
	/// </summary>
	int xDirection=1;
	/// <summary>
	/// Keeps AiServing from starting again every frame of a serve until ResetAi clears it.
	/// </summary>
	bool couroutinecalledOnce;
	bool moveToOrizinalZPos;
	/// <summary>
	/// Start position, restored after a miss in DelayForPlayerServe.
	/// </summary>
	Vector3 actualPos;
	// Use this for initialization
	void Start () {
		gamePlayMgr=GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
		ball=gamePlayMgr.ball;
		z=transform.rotation.eulerAngles.z;
		xPos=transform.position.x;
		couroutinecalledOnce=false;
		moveToOrizinalZPos=false;
		actualPos=transform.position;
		StopAllCoroutines ();
	}
	
	// Update is called once per frame
	void Update () {
		if (gamePlayMgr.PlayMode) {
			AiMovement ();
			AiServe ();
			AiHitting ();
			if (moveToOrizinalZPos) {
				transform.position = new Vector3 (transform.position.x, 4.02f, -5.3f);
				// actualPos.z is fixed at Start, so this clears the flag on the first pass only if
				// the start z is at least -5.3. Otherwise the snap repeats until ResetAi.
				if (-5.3f <= actualPos.z) {
					moveToOrizinalZPos = false;
				}
			}
			AiMissingBall ();
			ResetAi ();
		}
	}
	public void AiMovement(){
		// Tilts the bat with its x position. At x=1 this gives 270-45=225. At x=-2 it gives 360,
		// which clamps to 340 and adds a y tilt of 270+y*5.
		float rotation_x = 270 - (transform.position.x * 45f);
		float rotation_y = 270;
		if (rotation_x >= 340f) {
			rotation_x = 340;
			rotation_y = 270 + transform.position.y * 5;
		}
		if (rotation_x <= 200) {
			rotation_x = 200;
			rotation_y = 270 - transform.position.y * 5;
		}
		transform.localEulerAngles = new Vector3 (rotation_x, rotation_y, z);
		float ballZ = ball.transform.position.z;
		// The bat follows the ball's x only outside an AI serve and while the ball's z is at most
		// 0.
		if (!gamePlayMgr.aiserve && ballZ <= 0) {
			transform.position = Vector3.Slerp (new Vector3 (ball.transform.position.x, transform.position.y, transform.position.z), 
			                                    transform.position,
			                                    batspeed);
		} 
	}
	public void AiServe(){
		if (gamePlayMgr.aiserve) {
			if (!couroutinecalledOnce) {
				StartCoroutine (AiServing ());
				couroutinecalledOnce=true;
			}
			if (gamePlayMgr.aiTurn && !gamePlayMgr.serviceAcivated && !gamePlayMgr.serveBatHitted) {
				// Holds the ball at the bat's x and y at z -4.16 until the bat's forward push
				// brings the bat within 0.1 of it in z. Only then is gravity enabled.
				ball.transform.position = new Vector3 (transform.position.x ,transform.position.y,-4.16f);
				float posZ = Mathf.Abs (transform.position.z - ball.transform.position.z);
				if (posZ < .1) {
					gamePlayMgr.serviceAcivated = true;
					ball.GetComponent<Rigidbody>().useGravity = true;
					ball.GetComponent<BallScript>().EnableTrailRenderer();
				}
			}
		}
	}
	public void AiBatMovingForServe(){
		// Moves 0.1 per call and reverses once past ±2.7, so the sway stays roughly between -2.8
		// and 2.8.
		xPos = xPos + 0.1f * xDirection;
		transform.position=new Vector3(xPos,transform.position.y,transform.position.z);
		if (transform.position.x >= 2.7f) {
			xDirection=-1;
		} else if (transform.position.x <= -2.7f) {
			xDirection=1;
		}
	}
	IEnumerator AiServing(){
		gamePlayMgr.DestroyTrail ();
		InvokeRepeating("AiBatMovingForServe",0,movespeed);
		// Integer overload with an exclusive max, so the sway lasts 1 to 4 whole seconds.
		yield return new WaitForSeconds (Random.Range(1,5));
		gamePlayMgr.SwithFromServeRotationToUp();
		CancelInvoke();
		yield return new WaitForSeconds (0.7f);
		int bat_xPos,bat_yPos;
		// Swipe start is chosen by bat side: right of 0.4, left of -0.4, or centre.
		if (transform.position.x > 0.4f) {
			bat_xPos=Random.Range(215,275);
			bat_yPos=Random.Range(240,250);
		}else if (transform.position.x < -0.4f) {
			bat_xPos=Random.Range(400,360);
			bat_yPos=Random.Range(245,255);
		} else{
			bat_xPos=Random.Range(385,400);
			bat_yPos=Random.Range(120,250);
		}

		gamePlayMgr.m_SwipeStartPos=new Vector3(bat_xPos,bat_yPos,0);
		// Every 0.01 s this pushes the bat forward. AiBatHittingForServe cancels it on contact, or
		// it is cancelled after 2 s.
		InvokeRepeating ("AiBatHittingForServe", 0, 0.01f);	
		yield return new WaitForSeconds (2);
		//for aiserver
		CancelInvoke ();
		// After those 2 s, CancelInvoke stops any still-repeating call and PlayMode is turned back
		// on.
		gamePlayMgr.PlayMode = true;
	}
	public void AiBatHittingForServe(){
		float zPos = transform.position.z;
		zPos += 0.1f;
		transform.position = new Vector3 (transform.position.x, transform.position.y, zPos);
		float posZ = Mathf.Abs (transform.position.z - ball.transform.position.z);
		if (posZ < .1) {
			int bat_xPos,bat_yPos;
			if (transform.position.x > .4f) {
				bat_xPos=Random.Range(270,300);
				bat_yPos=Random.Range(60,140);
			}else if (transform.position.x < -0.4f) {
				bat_xPos=Random.Range(300,370);
				bat_yPos=Random.Range(80,130);
			} else{
				bat_xPos=Random.Range(400,410);
				bat_yPos=Random.Range(100,120);
			}
			gamePlayMgr.EndBallServeAnimation();
			gamePlayMgr.m_SwipeEndPos=new Vector3(bat_xPos,bat_yPos,0);
			// Contact reached, so the repeating forward push stops here.
			CancelInvoke ();
			moveToOrizinalZPos=true;
		} 
	}
	public void AiHitting(){
		if (gamePlayMgr.aiTurn && !gamePlayMgr.aiserve) {
			// A hit needs the ball within 0.8 of the bat on both z and x.
			float zDistance = Mathf.Abs (transform.position.z - ball.transform.position.z);
			float xDistance = Mathf.Abs (ball.transform.position.x - transform.position.x);
			if (zDistance < 0.8 && !gamePlayMgr.aiserve) {
				if (xDistance < 0.8f) {
					if (gamePlayMgr.swingMode) {
						// Shot target is chosen by zone. Exactly 0.4 or ±2.0 falls through to the
						// centre range of -0.6 to 0.5. Past 2.0 the target is -3.0 to -1.5, and
						// past -2.0 it is 1.5 to 2.9.
						if (transform.position.x > 0.4f && transform.position.x < 2.0f) {
							gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.6f, 0.2f), 4, 0);
						} else if (transform.position.x < -0.4f && transform.position.x > -2.0f) {
							gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.5f, 1.8f), 4, 0);
						} else {
							if (transform.position.x > 2.0f) {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-1.5f, -3.0f), 4, 0);
							} else if (transform.position.x < -2.0f) {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (1.5f, 2.9f), 4, 0);
							} else {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.6f, 0.5f), 4, 0);
							}
						}
						// Freezes the ball's physics and raises ballHitted for the manager, then
						// starts pulling the bat back in z.
						ball.GetComponent<Rigidbody> ().isKinematic = true;
						gamePlayMgr.ballHitted = true;
						moveToOrizinalZPos=true;
					} else {
						if (transform.position.x > 0.4f && transform.position.x < 2.0f) {
							gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.6f, 0.2f), 4, 0);
						} else if (transform.position.x < -0.4f && transform.position.x > -2.0f) {
							gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.5f, 1.8f), 4, 0);
						} else {
							if (transform.position.x > 2.0f) {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-1.5f, -3.0f), 4, 0);
							} else if (transform.position.x < -2.0f) {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (1.5f, 2.9f), 4, 0);
							} else {
								gamePlayMgr.m_SwipeEndPos = new Vector3 (Random.Range (-0.6f, 0.5f), 4, 0);
							}
						}
						ball.GetComponent<Rigidbody> ().isKinematic = true;
						gamePlayMgr.ballHitted = true;
						moveToOrizinalZPos=true;

					}
				
				}
			}
		}
	}
	public void AiMissingBall(){
		if (gamePlayMgr.aiTurn && gamePlayMgr.serveStarted) {
			// A miss is when the ball is at least 3 below the bat in z, for example bat at -5.3
			// and ball at -8.3. PlayMode goes off at once, and the queued call restores it.
			float posZ=transform.position.z-ball.transform.position.z;
			if (posZ >= 3) {
				Invoke ("DelayForPlayerServe", 2f);
				gamePlayMgr.PlayMode=false;
			}
		} else if(gamePlayMgr.aiTurn && !gamePlayMgr.aiserve){
			float posZ=transform.position.z-ball.transform.position.z;
			if (posZ >= 3) {
				Invoke("DelayForPlayerServe",2f);
				gamePlayMgr.PlayMode=false;
			}
		}
	}
	public void ResetAi(){
		// Clears the serve guards and coroutine so the next AI serve starts fresh. It then
		// consumes the manager's request flag.
		if (gamePlayMgr.resetOpponent) {
			couroutinecalledOnce=false;
			moveToOrizinalZPos=false;
			StopAllCoroutines();
			gamePlayMgr.resetOpponent=false;
		}
	}
	public void DelayForPlayerServe(){
		gamePlayMgr.PlayMode=true;
		gamePlayMgr.ResetForPlayerServe ();
		gamePlayMgr.PlayerScoreIncrement ();
		// Returns the bat to where it started, after the player's point is counted.
		transform.position=actualPos;
		gamePlayMgr.DestroyTrail ();
	}
}
