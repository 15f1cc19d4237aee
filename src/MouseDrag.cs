/*
 * Moves the bat under the mouse or touch while the button is held and reads the stroke to decide
 * when a smash is ready. On each drag frame the bat follows the cursor with its height pinned at 4
 * and its depth scaled from the drag. The movement since the last frame is classed as Up, Down,
 * Right or Left, and bat positions are collected in mousePosList. A long enough run sets
 * readyToSmash and the start and end positions on GamePlayManager, while a pause clears the
 * samples and, 0.15 seconds later, readyToSmash. Horizontal reversals are tracked in swingPosList
 * to switch on swingMode.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MouseDrag : MonoBehaviour
{

	private bool _mouseState;
	private GameObject target;
	public Vector3 screenSpace;
	public Vector3 offset;
	Vector3 screenPoint;
	/// <summary>
	/// Bat positions sampled during the current stroke; the first and last entries give the stroke
	/// length.
	/// </summary>
	public List<Vector3> mousePosList = new List<Vector3>();
	/// <summary>
	/// Gains an entry whenever the horizontal direction flips or the list is empty, so more than
	/// one entry means at least one reversal.
	/// </summary>
	public List<Vector3> swingPosList = new List<Vector3>();
	public string swingDirection;
	public string movementDirection;
	private Vector3 v3Pos;
	/// <summary>
	/// once marks the first drag frame after a press, noMoment_Once limits pause handling to one
	/// scheduled clear per pause, and swingOnce marks a horizontal move since the last pause.
	/// </summary>
	private bool once = false, noMoment_Once = false, swingOnce = false;
	float fraction_z;
	/// <summary>
	/// threshold is the per-frame cursor movement in screen pixels below which the cursor counts as
	/// paused; time adds up Time.deltaTime during moves and is reset on a pause.
	/// </summary>
	float time, threshold = 9;
	public PlayerManager playermgr;
	public GamePlayManager gamePlayMgr;
  
    void Start()
    {
       playermgr = GetComponent<PlayerManager>();
       // Looks the manager up by object name, so an object called "GamePlayManager" with that
       // component must exist before Start runs.
       gamePlayMgr = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
    }

        void Update()
    {
       if (Input.GetMouseButtonDown(0))
        {
           Vector3 v3 = CFInput.mousePosition;
            // Press depth grows with screen height: a press at y = 160 pixels places the bat 16
            // world units from the camera... at 160 / 16 = 10 units from the camera.
            v3.z =v3.y/16f;
            v3 = Camera.main.ScreenToWorldPoint(v3);
            transform.position =v3;
            target = gameObject;
            if (target != null)
            {
                _mouseState = true;
                screenSpace = Camera.main.WorldToScreenPoint(target.transform.position);
                // offset keeps the grab point relative to the cursor, and screenSpace.z holds the
                // drag at the press depth.
                offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(CFInput.mousePosition.x, CFInput.mousePosition.y, screenSpace.z));
            }
            once = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            _mouseState = false;

        }

        if (_mouseState)
        {
            Vector3 cursorPoint = new Vector3(CFInput.mousePosition.x, CFInput.mousePosition.y, screenSpace.z);
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;
            target.transform.position = targetPos;

            #region Smashing(among zaxis)


            float distance = cursorPoint.z - targetPos.z;




            if (once == true)
            {

                // Captured on the first drag frame only, so zvalue below measures how far the
                // bat's z has moved since the press.
                fraction_z = cursorPoint.z - targetPos.z;

                once = false;

            }


            // zvalue equals the z at press minus the current z. Example: z going from 2 to 2.1
            // gives zvalue -0.1, and the new z is 2.1 + 0.6 = 2.7, clamped to 0.3–5.5.
            float zvalue = distance - (fraction_z);

            if (zvalue != 0)
            {

                // Clamping between 4 and 4 pins the height at 4 whatever targetPos.y is.
                transform.position = new Vector3(targetPos.x, Mathf.Clamp((int)targetPos.y, 4, 4), Mathf.Clamp(targetPos.z - (zvalue * 6), 0.3f, 5.5f));
            }


            else
            {
                transform.position = new Vector3(targetPos.x, Mathf.Clamp((int)targetPos.y, 4, 4), targetPos.z);
            }

            #endregion


            // Screen-space movement since v3Pos. The pause branch returns before v3Pos is updated,
            // so a slow drift keeps building up against the last moving position until it passes
            // threshold.
            Vector3 dir = CFInput.mousePosition-v3Pos;
        dir.Normalize();
        
        // A dot of 0.5 or more means within 60 degrees of straight up on screen, -0.5 or less
        // within 60 degrees of down, and anything else is treated as horizontal.
        float dotYUp = Vector3.Dot( dir , Vector3.up);
        if (Vector3.Distance(v3Pos, CFInput.mousePosition) < threshold)
        {
            if (swingOnce)
            {
                // A swing needs at least one horizontal reversal before the cursor stops.
                if (swingPosList.Count > 1)
                {
                    gamePlayMgr.swingMode = true;
                    swingPosList.Clear();
                }
                swingOnce = false;
            }

            // With at most one sample the stroke is over: the direction is reset, and CancelInvoke
            // drops any pending clear so only one DeactivateSmashHit is queued.
            if (mousePosList.Count <= 1)
            {

                movementDirection = string.Empty;
                mousePosList.Clear();
                if (!noMoment_Once)
                {
                    CancelInvoke();
                    Invoke("DeactivateSmashHit", 0.15f);
                    noMoment_Once = true;
                    time = 0;
                }

            }
            else
            {
                // A run still collected when the cursor stops also triggers the smash check if its
                // ends lie 4.5 units or more apart. The list is cleared either way, so the next
                // still frame reaches the branch above and schedules the clear.
                float dist = 0;
                if (movementDirection == "Up")
                {
                        noMoment_Once = false;

                    dist = Vector3.Distance(mousePosList[0], mousePosList[mousePosList.Count - 1]);
                    if (dist >= 4.5f)
                    {
                        CheckForPowerSmashDirection();
                    }

                }
                else if (movementDirection == "Down")
                {
                        noMoment_Once = false;
                    dist = Vector3.Distance(mousePosList[0], mousePosList[mousePosList.Count - 1]);

                    if (dist >= 4.5f)
                    {
                        CheckForPowerSmashDirection();
                    }
                }
                else if (movementDirection == "Right")
                {
                        noMoment_Once = false;
                    dist = Vector3.Distance(mousePosList[0], mousePosList[mousePosList.Count - 1]);

                    if (dist >= 4.5f)
                    {
                        CheckForPowerSmashDirection();
                    }
                }
                else if (movementDirection == "Left")
                {
                        noMoment_Once = false;
                    dist = Vector3.Distance(mousePosList[0], mousePosList[mousePosList.Count - 1]);
                    if (dist >= 4.5f)
                    {
                        CheckForPowerSmashDirection();
                    }
                }
                mousePosList.Clear();
            }
            return;

            }
        else // If moment is fast then store direction according to the hit.
        {
            if (dotYUp >= 0.5f)
            {
                    
                // Only upward moves are gated on the player's turn and not serving; downward and
                // horizontal moves are always sampled.
                if (gamePlayMgr.playerTurn && ! gamePlayMgr.playerServe)
                {

                    // The first frame in a new direction only records the direction and a sample.
                    // The list is not cleared on a change of direction, so samples from the
                    // earlier direction stay in it until the next pause.
                    if (movementDirection == "Up")
                    {
                            time += Time.deltaTime;
                            mousePosList.Add(transform.position);
                        CheckForSmash();
                    }
                    else
                    {
                            time += Time.deltaTime;
                            movementDirection = "Up";
                            mousePosList.Add(transform.position);
                    }
                }
            }
            else if (dotYUp <= -0.5)
            {

                if (movementDirection == "Down")
                {
                        time += Time.deltaTime;

                        mousePosList.Add(transform.position);
                    CheckForSmash();
                }
                else
                {
                        time += Time.deltaTime;

                        movementDirection = "Down";
                        mousePosList.Add(transform.position);
                }
            }

                // Added horizontal check as well.

              else
                {
                    dotYUp = Vector3.Dot(dir, Vector3.right);



                    // Right and left moves are also checked against swingDirection to add reversal
                    // points to swingPosList.
                    if (dotYUp >= 0.5f)
                    {
                        swingOnce = true;
                        if (swingDirection == "Left" || swingPosList.Count <= 0)
                        {
                            swingDirection = "Right";
                            swingPosList.Add(transform.position);
                        }
                        if (movementDirection == "Right")
                    {
                            time += Time.deltaTime;

                            mousePosList.Add(transform.position);
                        CheckForSmash();
                    }
                    else
                    {
                            time += Time.deltaTime;

                            movementDirection = "Right";
                        mousePosList.Add(transform.position);
                    }
                }
                else
                {
                        swingOnce = true;
                        if (swingDirection == "Right" || swingPosList.Count <= 0)
                        {
                            swingDirection = "Left";
                            swingPosList.Add(transform.position);
                        }
                        if (movementDirection == "Left")
                    {
                            time += Time.deltaTime;

                            mousePosList.Add(transform.position);
                        CheckForSmash();
                    }
                    else
                    {
                            time += Time.deltaTime;

                            movementDirection = "Left";
                        mousePosList.Add(transform.position);
                    }
                }
                }
            }
            v3Pos =  Input.mousePosition; // Update the v3pos old value
        }
    }

    /// <summary>
    /// Triggers while still moving, once there are 3 or more samples whose ends lie at least 3
    /// units apart. Example: x values 0, 1.5 and 3.2 give 3.2, which triggers the check.
    /// </summary>
    public void CheckForSmash() // After the mouse in motion and user starts hitting
    {
        if (mousePosList.Count >= 3)
        {
            float dist = Vector3.Distance(mousePosList[0], mousePosList[mousePosList.Count - 1]);
            if (dist >= 3f)
            {
                CheckForPowerSmashDirection(); // We have added a check that has to reach a point before user release the mouse/finger
            }
        }
    }

 
    /// <summary>
    /// Compares the x of the first and last samples, together with the side of the ball, to choose
    /// a startPos/endPos pair, and always sets readyToSmash. It needs mousePosList to be non-empty,
    /// which both callers ensure.
    /// </summary>
    public void CheckForPowerSmashDirection()
    {

        #region Default Smash Drag - Ball Clamped
        Vector3 a = mousePosList[0];
        Vector3 b = mousePosList[mousePosList.Count - 1];
      
        float ballX = gamePlayMgr.ball.transform.position.x;

      // a.x > b.x means the stroke ended at a smaller x than it started.
      if (a.x > b.x)
        {
            if (ballX >= 0)
            {
                gamePlayMgr.startPos = new Vector3(450, 150, 0);
                gamePlayMgr.endPos = new Vector3(570, 120, 0);
            }
            else
            {
                gamePlayMgr.startPos = new Vector3(570, 150, 0);
                gamePlayMgr.endPos = new Vector3(570, 150, 0);
            }
            
        }
        else
        {
            
            if (ballX < 0)
            {
                gamePlayMgr.startPos = new Vector3(570, 150, 0);
                gamePlayMgr.endPos = new Vector3(450, 120, 0);
            }
            else
            {
                gamePlayMgr.startPos = new Vector3(570, 150, 0);
                gamePlayMgr.endPos = new Vector3(570, 150, 0);
            }
        }
        #endregion
        gamePlayMgr.readyToSmash = true;
    }

    /// <summary>
    /// Called by name through Invoke 0.15 seconds after the cursor stops.
    /// </summary>
    public void DeactivateSmashHit()
    {        
                gamePlayMgr.readyToSmash = false;
                
    }

}
