/*
 * Drives the player's bat each frame while GamePlayManager.PlayMode is on. It tilts the bat from
 * its x position, starts a serve once the bat reaches the pinned ball, registers a hit when the
 * ball is within reach, and detects misses. Serves and misses switch PlayMode off, which stops
 * this Update. Play then resumes from the Serve coroutine or from DelayForAiServe two seconds
 * later. Results reach GamePlayManager through m_SwipeStartPos, m_SwipeEndPos, batSpeed and its
 * state flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerManager : MonoBehaviour {

    public GamePlayManager gamePlayMgr;
    public GameObject ball;
    public MouseDrag mouseDrag;

    float y, z;

    void Start () 
    {
        gamePlayMgr = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
        mouseDrag = GetComponent<MouseDrag>();
        ball = gamePlayMgr.ball;
        y = transform.rotation.eulerAngles.y;
        // Only the starting z rotation is reused, in PlayerMoment.
        z = transform.rotation.eulerAngles.z;
        GetComponent<BoxCollider>().enabled = false;
    }
	
	void Update ()
    {
        if (gamePlayMgr.PlayMode)
        {
            PlayerMoment();
            StartThePlayerServe();
            hitBall();
            PlayerMissingBall();
        }
    }

    public void PlayerMoment() // to make player move like original
    {
        #region y position
        // Example: x = 0 gives 270. For x at or below about -1.56 the angle is clamped to 340 and
        // the y rotation tilts by 5 per unit of height. For x at or above about 1.56 it is clamped
        // to 200.
        float rotation_x = 270 - 45 * transform.position.x;
        float rotation_y = 270;
        if (rotation_x >= 340)
        {
            rotation_x = 340;
            rotation_y = 270f - transform.position.y * 5;
        }

        if (rotation_x <= 200)
        {
            rotation_x = 200;
            rotation_y = 270f + transform.position.y * 5;
        }
        #endregion

        transform.localEulerAngles = new Vector3(rotation_x, rotation_y, z);
    }

    public void StartThePlayerServe()
    {
        if (gamePlayMgr.playerServe && gamePlayMgr.playerTurn && !gamePlayMgr.serviceAcivated && !gamePlayMgr.serveBatHitted)
        {
            // The ball is pinned to the bat's x and y at z 3.36, so the check below fires once the
            // bat's z drops below 5.36.
            ball.transform.position = new Vector3(transform.position.x, transform.position.y, 3.36f);
            if (transform.position.z - ball.transform.position.z < 2f)
            {
                gamePlayMgr.PlayMode = false;
                // With PlayMode off, this check stops running, and StopAllCoroutines keeps a
                // single Serve in flight.
                StopAllCoroutines();
                StartCoroutine(Serve());
            }
        }
    }

    IEnumerator Serve()
    {
        gamePlayMgr.SwithFromServeRotationToUp();
        yield return new WaitForSeconds(0.8f);
        Vector3 serveEndPoint = transform.position;
        // The serve target x is clamped to -1.5..1.8, so a bat at x = 2.4 serves toward 1.8.
        if (serveEndPoint.x <= -1.5f)
        {
            serveEndPoint.x = -1.5f;

        }
        if (serveEndPoint.x > 1.8f)
        {
            serveEndPoint.x = 1.8f;
        }

        
        gamePlayMgr.EndBallServeAnimation();
        gamePlayMgr.m_SwipeStartPos = Vector3.zero;
        gamePlayMgr.m_SwipeEndPos = serveEndPoint;
        gamePlayMgr.serviceAcivated = true;
        ball.GetComponent<Rigidbody>().useGravity = true;
        ball.GetComponent<BallScript>().EnableTrailRenderer();
        GetComponent<BoxCollider>().enabled = false;
        gamePlayMgr.PlayMode = true;
    }

    public void EnableCollider()
    {
    }

    public void hitBall()
    {
        if (gamePlayMgr.playerTurn && !gamePlayMgr.playerServe)
        {
            // The hit window is a z gap (bat minus ball) between -0.7 and 1.5 together with an x
            // gap under 1.
            if (transform.position.z- ball.transform.position.z < 1.5f)
            {
                if (transform.position.z - ball.transform.position.z > -0.7f)
                {

                    if ((Mathf.Abs(ball.transform.position.x - transform.position.x) < 1f))
                    {
                        gamePlayMgr.m_SwipeEndPos = Camera.main.WorldToScreenPoint(transform.position);
                        
                        if (Mathf.Round(gamePlayMgr.m_SwipeEndPos.y) == Mathf.Round(gamePlayMgr.m_SwipeStartPos.y))
                        {
                            gamePlayMgr.m_SwipeEndPos.y = gamePlayMgr.m_SwipeStartPos.y + 50f;
                        }

                        gamePlayMgr.m_SwipeStartPos = Vector3.zero;
                        gamePlayMgr.m_SwipeEndPos = new Vector3(transform.position.x, transform.position.y, 0);

                        ball.GetComponent<Rigidbody>().isKinematic = true;
                        GetComponent<BoxCollider>().enabled = false;

                        gamePlayMgr.ballHitted = true;

                        Vector3 pos = transform.position;
                        // Speed falls one unit per unit of z below 5.5. Example: a bat at z = 3
                        // gives 12.5 - 2.5 = 10.
                        if (pos.z >= 5.5f)
                        {
                            gamePlayMgr.batSpeed = 12.5f;
                        }
                        else
                        {
                            gamePlayMgr.batSpeed = (12.5f - (5.5f - pos.z));
                        }
                    }
                }
            }
        }
    }

    public void PlayerMissingBall()
    {
        // During a serve, a miss is the ball getting 2.5 or more past the bat in absolute z. It is
        // also a miss when the ball is past the bat with an absolute-x gap of 2.25 or more.
        if (gamePlayMgr.playerTurn && gamePlayMgr.serveStarted)
        {
            if (ball.transform.position.z < 10)
            {
                if (Mathf.Abs(ball.transform.position.z) - Mathf.Abs(transform.position.z) >= 2.5f)
                {
                    // Turning PlayMode off stops Update from calling this again, so only one
                    // DelayForAiServe is queued per miss.
                    gamePlayMgr.PlayMode = false;
                    Debug.Log(ball.transform.position);
                    Invoke("DelayForAiServe", 2f);
                }
                else if (Mathf.Abs(ball.transform.position.z) > Mathf.Abs(transform.position.z))
                {

                    if (Mathf.Abs(Mathf.Abs(ball.transform.position.x) - Mathf.Abs(transform.position.x)) >= 2.25f)
                    {
                        gamePlayMgr.PlayMode = false;
                        Debug.Log(ball.transform.position + "1");
                        Invoke("DelayForAiServe", 2f);
                    }
                }
            }


        }
        else if (gamePlayMgr.playerTurn && !gamePlayMgr.playerServe)
        {
            if (ball.transform.position.z < 10)
            {


                // During a rally, the ball counts as missed once it is more than 1 unit beyond the
                // bat's z.
                if (ball.transform.position.z - transform.position.z > 1f)
                {
                    gamePlayMgr.PlayMode = false;
                    Invoke("DelayForAiServe", 2f);
                }
            }
        }
    }

    /// <summary>
    /// Gives the point to the opponent, ends the serve, flags the opponent for reset, hides the
    /// ball trail and resumes play.
    /// </summary>
    public void DelayForAiServe() // To increment the score
    {



        gamePlayMgr.OpponentScoreIncrement();
        gamePlayMgr.serveStarted = false;
        gamePlayMgr.resetOpponent = true;
        ball.GetComponent<TrailRenderer>().enabled = false;
        gamePlayMgr.DestroyTrail();
        gamePlayMgr.PlayMode = true;
    }

    public void PlayerScoreIncrement()
    {


        if (gamePlayMgr.playerTurn && gamePlayMgr.serveStarted)
        {
            // Awards the point only when the ball is beyond the bat in absolute z and GetTapCount
            // returns less than 2.
            if (Mathf.Abs(ball.transform.position.z) > Mathf.Abs(transform.position.z) && gamePlayMgr.GetTapCount() < 2)
            {
                gamePlayMgr.PlayerScoreIncrement();
            }
        }

    }
}
