/*
 * Moves the player's bat with the mouse or touch. On press, the bat jumps to the touched point
 * mapped onto the table. While held, it follows the pointer, rolls with x, and reads a short
 * sideways swipe as spin direction. On release, its collider is disabled. Update returns early on
 * some tutorial steps and whenever gameplay has not started or the state is not GamePlay. The
 * static mee and BatRestore fields and the public drag values are exposed so that other scripts,
 * such as BallRestore, can read or reset them.
 */
using UnityEngine;

public class DragByTouch : MonoBehaviour {

    public static DragByTouch mee;
    bool ServiceDone;
    public GameObject PlayerBall;
    public static bool BatRestore;
    float dist;
    Vector3 v3Offset;
    Plane plane;
    public Vector2 FirstPressDown;
    public Vector3 Presspos, Deltapos;
    Vector2 FirstPressDrag;
    Vector2 FirstPressUp;

    public GameObject MainBat;

    public static bool IsBatForces;

	public float DirectionToApply;
	public float ForceToApply;
    public float StartTime;
    public float Hittime;
    public bool SpinTimeStarted;
    private float PrevVal, CurrVal, Firstpos, Secpos;
    public float MaxVal;
    bool storefp, storesp;
    float FirstSwipeDirection;
    public int Direction;

    private Vector3 _StTouchWorlPos, _endTouchWorldPos;
    public bool isMouseDown;

    private float _fTimerVal;
	int speed=1;
	float zPos=3f;

	void Start () {
        mee = this;
        BatRestore = true;
        SpinTimeStarted = false;
        storefp = true;
        storesp = true;
	}
	
	void Update () 
	{
		// Tutorial steps 0, 2, 4, 6 and 8 block all input. Step 1 disables the ball's sphere
		// collider every frame but lets input continue.
		if(GameTutorialScript.Instance)
		{
		if(GameTutorialScript.Instance.InstructionCount==0)
			{
				return;
			}
		}
		if(GameTutorialScript.Instance)
			{
			if(GameTutorialScript.Instance.InstructionCount==1)
				{
				PlayerBall.GetComponent<SphereCollider>().enabled = false;
				}
			}

		if(GameTutorialScript.Instance)
			{
			if(GameTutorialScript.Instance.InstructionCount==2)
				{
				return;
				}
			}
		if(GameTutorialScript.Instance)
			{
			if(GameTutorialScript.Instance.InstructionCount==4)
				{
				return;
				}
			}
		if(GameTutorialScript.Instance)
			{
			if(GameTutorialScript.Instance.InstructionCount==6)
				{
				return;
				}
			}
		if(GameTutorialScript.Instance)
			{
			if(GameTutorialScript.Instance.InstructionCount==8)
				{
				return;
				}
			}

        if (!StaticVariables._isStartGamePlay || StaticVariables.mGameState != e_GAME_STATE.GamePlay)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // A depth of 5 puts the screen point 5 units in front of the camera before the
            // conversion to world space.
            _StTouchWorlPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.0f);
            Vector3 endPos = Camera.main.ScreenToWorldPoint(_StTouchWorlPos);

            FirstPressDown = Input.mousePosition;
            Presspos = FirstPressDown;
            _StTouchWorlPos = endPos;
            // World y is folded into z so that dragging up the screen moves the bat forward along
            // the table; y 0.5 and z 1.0 give z 1.35. Then x is clamped to ±3.5, z is capped at
            // 2.3, and y is fixed at 0.1.
            endPos.z = endPos.y + endPos.z - 0.15f;
            if (endPos.x > 3.5f)
                endPos.x = 3.5f;
            else if (endPos.x < -3.5f)
                endPos.x = -3.5f;
            if (endPos.z > 2.3f)
                endPos.z = 2.3f;

            endPos.y = 0.1f;

            isMouseDown = true;
            StartTime = Time.time;
            transform.position = endPos;
            BatRestore = true;
            IsBatForces = true;
            // The collider is enabled only while the pointer is pressed, so the bat can strike the
            // ball only during a drag.
            if (GetComponent<Collider>().enabled != true)
                GetComponent<Collider>().enabled = true;

        }
        else if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
            if (GetComponent<Collider>().enabled != false)
                GetComponent<Collider>().enabled = false;
        }
        else if (isMouseDown)
        {
            // While SpinTimeStarted is true, each frame's pointer movement is divided by the
            // screen width and height, so it becomes a fraction of the screen.
            if (SpinTimeStarted)
            {
                Deltapos = Input.mousePosition - Presspos;
                Deltapos.x = Deltapos.x / Screen.width;
                Deltapos.y = Deltapos.y / Screen.height;

                // storefp is true only on the first tracked frame, so Firstpos takes that frame's
                // x movement and Secpos takes the next frame's.
                if (storefp)
                {
                    Firstpos = Deltapos.x;
                    storesp = true;
                }

                CurrVal = Mathf.Abs(Deltapos.x);

                if (CurrVal > PrevVal && CurrVal > MaxVal)
                {
                    MaxVal = CurrVal;
                }

                if (storesp && !storefp)
                {
                    Secpos = Deltapos.x;
                    storesp = false;
                }

                FirstSwipeDirection = Firstpos - Secpos;

                // A swipe counts once the largest x movement seen exceeds 4.5% of the screen
                // width. For example, Firstpos 0.05 and Secpos 0.02 give a positive difference and
                // Direction 1, and the spin amount comes from the selected bat.
                if (FirstSwipeDirection > 0 && MaxVal > 0.045f)
                {
                    Direction = 1;
					BallScript.Instance.PlayerBatSpinAmount= NormalizeParams.Instance.PlayerBat_Spinval(StaticVariables._iSelectedBat);
                }
                else if (FirstSwipeDirection < 0 && MaxVal > 0.045f)
                {
                    Direction = -1;
					BallScript.Instance.PlayerBatSpinAmount= NormalizeParams.Instance.PlayerBat_Spinval(StaticVariables._iSelectedBat);
				}//if dir

                else {
                    Direction = 0;
				}//else

                storefp = false;
                PrevVal = CurrVal;

                // After 0.15 s of tracking, Stopspintime closes the window and resets the swipe
                // state; Direction keeps its last value.
                _fTimerVal += Time.deltaTime;
                if (_fTimerVal > 0.15f)
                {
                    Stopspintime();
                    _fTimerVal = 0;
                }

            }
            else
            {
                _fTimerVal = 0;
            }


            _endTouchWorldPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5.0f);
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(_endTouchWorldPos);
            _StTouchWorlPos = Camera.main.ScreenToWorldPoint(_endTouchWorldPos);
            worldPos.z = worldPos.y + worldPos.z - 0.15f;
            if (worldPos.x > 3.5f)
                worldPos.x = 3.5f;
            else if (worldPos.x < -3.5f)
                worldPos.x = -3.5f;
            worldPos.y = 0.1f;
            if (worldPos.z > 2.3f)
                worldPos.z = 2.3f;

            transform.position = worldPos;
            if (transform.position.x <= 0)
            {
                // The roll is x times 35 degrees, limited to ±45 through remVal; x of -2 gives
                // -70, which is applied as -45.
                float rotVal = transform.position.x * 35;
                float remVal = rotVal;

                if (rotVal < -10f)
                {
                    rotVal = -10f;
                }
                if (remVal < -45f)
                {
                    remVal = -45f;
                }
                transform.rotation = Quaternion.Euler(0, 180, remVal);
            }

            if (transform.position.x > 0)
            {
                float rotVal = transform.position.x * 35;
                float remVal = rotVal;

                if (rotVal > 10f)
                {
                    rotVal = 10f;
                }

                if (remVal > 45f)
                {
                    remVal = 45f;
                }
                transform.rotation = Quaternion.Euler(0, 180, remVal);
            }

            // The drag is measured from the first press point. For example, 80 pixels to the right
            // gives DirectionToApply 2, and 50 pixels up or down gives ForceToApply 5, because the
            // sign is dropped.
            FirstPressDrag = new Vector2(Input.mousePosition.x - FirstPressDown.x, Input.mousePosition.y - FirstPressDown.y);



            DirectionToApply = FirstPressDrag.x / 40;//40

            ForceToApply = FirstPressDrag.y / 10;//10.0f
            if (ForceToApply <= 0)
                ForceToApply = -ForceToApply;
            // Presspos moves every frame, so Deltapos measures movement since the previous frame
            // rather than the whole drag.
            Presspos = Input.mousePosition;
        }
	}//update

    /// <summary>
    /// Puts the swipe tracker back in its first-frame state so the next spin window starts fresh.
    /// </summary>
    void Stopspintime()
    {
        SpinTimeStarted = false;
        MaxVal = 0;
        CurrVal = 0;
        PrevVal = 0;
        storefp = true;
        storesp = true;
    }

    /// <summary>
    /// Hides the first three children, then shows the one for the selected bat's group when
    /// isEnable is true. An index of 10 or more leaves iVal at 0. Clearing isMouseDown stops a drag
    /// in progress from moving the bat.
    /// </summary>
    public void ChangeBatRender(bool isEnable)
    {
        for (int i = 0; i <= 2; i++) {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        int iVal = 0;
        if (StaticVariables._iSelectedBat <= 2)    iVal = 0;
        else if (StaticVariables._iSelectedBat <= 6) iVal = 1;
        else if (StaticVariables._iSelectedBat < 10) iVal = 2;
        isMouseDown = false;
        transform.GetChild(iVal).gameObject.SetActive( isEnable );

    }
}
