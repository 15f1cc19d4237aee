/*
 * Drives a Unity camera rig between score, right and left viewpoints, then keeps the camera
 * tracking a bat object. A rotation request spins the parent object with iTween. When that
 * rotation finishes, DetachCamera unparents the camera and tweens it to the position that matches
 * the yaw it reached. That tween's completion moves the state from Right or Left to its Center
 * variant. In the center states, each Update sorts the bat's x position into a slot and eases the
 * camera toward the matching RightPos or LeftPos marker while it looks at a target point.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraRoationEffects : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several of these components exist, the last one to wake wins.
    /// </summary>
    static public CameraRoationEffects Instance = null;

    /// <summary>
    /// Left, Right and ScoreBoard stop the camera from following; only RightCenter and LeftCenter
    /// enable tracking.
    /// </summary>
    public eCameraPos mCameraState;
    public GameObject _goScorePoint;
    public GameObject _GocameraParent;
    public GameObject _goCamera;
    public float CameraMoveSpeed;
    bool mbRight = false;
    /// <summary>
    /// The camera's local position under the rig parent at startup; re-parenting tweens the camera
    /// back to it.
    /// </summary>
    Vector3 StartposCamera;
    public GameObject _goTennisBat;
    public float mfRoationSpeed;
 
    [Header("Camera_Options")]
    public List<GameObject> RightPos = new List<GameObject>();
    public List<GameObject> LeftPos = new List<GameObject>();
    /// <summary>
    /// Index 0 is the start yaw, 1 the right view and 2 the left view, matching the calls below.
    /// </summary>
    public List<GameObject> RotaionPoints = new List<GameObject>();
    public GameObject _goLookAtpoint;
    /// <summary>
    /// Slot for the follow position: -1 means none, 0 center, and 1 and 2 the corner markers.
    /// </summary>
    public int miPlayerState = -1;
    float _fCameraMovespeed = 1f;
    int miPreviousState;
    bool mbStateChanged;
    int miPreviousPlayerState = -1;

    private void Awake()
    {
        Instance = this;
        // Looked up by name, so a scene object called TennisBat must exist before
        // CheckingPlayerPosition runs.
        _goTennisBat = GameObject.Find("TennisBat");
    }
    // Use this for initialization
    void Start()
    {
        if (SoundManager.Insatnce)
        {
            SoundManager.Insatnce.SetBGSounds(BG_SOUNDS.GAMEPLAY);
        }
     mCameraState = eCameraPos.Right;
        mbRight = false;
        StartposCamera = _goCamera.transform.localPosition;
        CameraRotationTowardsPoint(RotaionPoints[0].transform.eulerAngles);
    }

    // Update is called once per frame
    void Update()
    {
        CheckingPlayerPosition();
        PlayerFollowCamera();
    }

    void LerpingTowardsPoints(Vector3 pos)
    {
        // Elastic 2.5 s move in world space; its completion callback is sent to this object, which
        // advances the state.
        iTween.MoveTo(_goCamera,
            iTween.Hash("position", pos, "time", 2.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete",
                "ChangeStateForMove", "oncompletetarget", gameObject));
    }

    void ChangeStateForMove()
    {
        // Clears the slot so no follow target applies until CheckingPlayerPosition sets one on the
        // next frame.
        miPlayerState = -1;
        if (mCameraState == eCameraPos.Right)
        {
            mCameraState = eCameraPos.RightCenter;
        }
        else if(mCameraState == eCameraPos.Left)
        {
            mCameraState = eCameraPos.LeftCenter;
        }
        else if (mCameraState == eCameraPos.ScoreBoard)
        {
            mCameraState = eCameraPos.ScoreBoard;
        }


    }

    void DetachCamera()
    {
        _goCamera.transform.parent = null;

        // Picks the destination by which marker the parent's yaw now matches within 3 degrees; if
        // none match, the camera stays detached where it is and the state is not advanced.
        if (Mathf.Abs(_GocameraParent.transform.eulerAngles.y - _goScorePoint.transform.eulerAngles.y) < 3f)
        {
         
            LerpingTowardsPoints(_goScorePoint.transform.position);
        }
        else if (Mathf.Abs(_GocameraParent.transform.eulerAngles.y - RotaionPoints[1].transform.eulerAngles.y) < 3f)
        {
            LerpingTowardsPoints(RightPos[0].transform.position);
        }
        else if (Mathf.Abs(_GocameraParent.transform.eulerAngles.y - RotaionPoints[2].transform.eulerAngles.y) < 3f)
        {
            LerpingTowardsPoints(LeftPos[0].transform.position);
        }

    }
    void CameraRotationTowardsPoint(Vector3 targetAngles)
    {
        // A camera still detached from an earlier move is re-parented and eased back to its start
        // local position before the rig rotates.
        if (!_goCamera.transform.parent)
        {


            if (mCameraState != eCameraPos.RightCenter || mCameraState != eCameraPos.LeftCenter)
            {
                _goCamera.transform.parent = _GocameraParent.transform;

               iTween.MoveTo(_goCamera,iTween.Hash("position",StartposCamera,
                   "time", 2,"easetype", iTween.EaseType.easeOutBounce,"islocal",true));
            }
        }
        // The rotation takes 1 s and DetachCamera runs on completion, so the camera only moves
        // after the rig faces the new direction.
        iTween.RotateTo(_GocameraParent, iTween.Hash("y", targetAngles.y, "time", 1, "easetype", iTween.EaseType.spring, "oncomplete", "DetachCamera", "oncompletetarget", gameObject));
    }

    public void OnButtonClick(string Btnname)
    {
        if (Btnname == "Score")
        {
            ScoreCameraRotation();
        }
        else if (Btnname == "Right")
        {
            RightCameraRotation();
        }
        else if (Btnname == "Left")
        {
            LeftCameraRotation();
        }        
        else if (Btnname == "Center")
        {
            // These set the slot directly; in center states, CheckingPlayerPosition overwrites it
            // on the next Update.
            miPlayerState = 0;
        }
        else if (Btnname == "LeftCorner")
        {
            miPlayerState = 1;
        }
        else if (Btnname == "RightCorner")
        {
            miPlayerState = 2;
        }
    }

    void SmoothRotation()
    {
        // Zeroing y keeps only the horizontal direction, and RotateTowards turns the camera at
        // most 10 degrees per call.
        Vector3 rotationtoLookAt = _goLookAtpoint.transform.position - _goCamera.transform.position;
        rotationtoLookAt.y = 0;
        _goCamera.transform.rotation = Quaternion.RotateTowards(_goCamera.transform.rotation,
             Quaternion.LookRotation(rotationtoLookAt), 10);
    }

    void PlayerFollowCamera()
    {

        // No following during transitions or on the score view.
        if (mCameraState == eCameraPos.ScoreBoard || mCameraState == eCameraPos.Left 
            || mCameraState == eCameraPos.Right)
        {
            return;
        }
        StaticVariables._isStartGamePlay = true;
        _goCamera.transform.LookAt(_goLookAtpoint.transform);
        if (mCameraState == eCameraPos.RightCenter)
        {
            switch (miPlayerState)
            {
                case 0:
                    // The lerp factor is speed times frame time, so with speed 1 at 60 fps the
                    // camera closes about 1.7% of the remaining distance each frame, an easing
                    // approach that slows as it nears the marker.
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position, 
                        RightPos[0].transform.position, _fCameraMovespeed* Time.deltaTime);
                    break;
                case 1:
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position,
                        RightPos[1].transform.position, _fCameraMovespeed* Time.deltaTime);
                    break;
                case 2:
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position,
                        RightPos[2].transform.position, _fCameraMovespeed* Time.deltaTime);
                    break;
            }
     
        }
        else if (mCameraState == eCameraPos.LeftCenter)
        {

            // On the left side, slots 1 and 2 map to LeftPos[2] and LeftPos[1], the reverse of the
            // right side's index order.
            switch (miPlayerState)
            {
                case 0:
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position,
                        LeftPos[0].transform.position, _fCameraMovespeed * Time.deltaTime);
                    break;
                case 1:
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position,
                        LeftPos[2].transform.position, _fCameraMovespeed* Time.deltaTime);
                    break;
                case 2:
                    _goCamera.transform.position = Vector3.Lerp(_goCamera.transform.position,
                        LeftPos[1].transform.position, _fCameraMovespeed* Time.deltaTime);
                    break;
            }
        }

     
    }

    public void LeftCameraRotation()
    { 
        // The state is set after the tween starts, so DetachCamera later sees Left and
        // ChangeStateForMove turns it into LeftCenter.
        CameraRotationTowardsPoint(RotaionPoints[2].transform.eulerAngles);
        mCameraState = eCameraPos.Left;
    }

    public void RightCameraRotation()
    {
        CameraRotationTowardsPoint(RotaionPoints[1].transform.eulerAngles);
        mCameraState = eCameraPos.Right;
    }

    public void ScoreCameraRotation()
    {
        CameraRotationTowardsPoint(_goScorePoint.transform.eulerAngles);
        mCameraState = eCameraPos.ScoreBoard;
    }   

    void CheckingPlayerPosition()
    {
     

        mbStateChanged = false;
        if (mCameraState == eCameraPos.RightCenter)
        {
            // A bat x beyond ±1 picks a corner; for example, x = -1.5 gives slot 1 here and slot 2
            // on the left side, where the mapping is mirrored.
            if (_goTennisBat.transform.position.x < -1)
            {
                  miPlayerState = 1;


            }
            else if (_goTennisBat.transform.position.x > 1)
            {
                  miPlayerState = 2;
            }
            else
            {
                  miPlayerState = 0;
            }  
            
        }
        else if (mCameraState == eCameraPos.LeftCenter)
        {

            if (_goTennisBat.transform.position.x < -1)
            {
                  miPlayerState = 2;


            }
            else if (_goTennisBat.transform.position.x > 1)
            {
                  miPlayerState = 1;
            }
            else
            {
                  miPlayerState = 0;
            }
        }

        miPreviousPlayerState = miPlayerState;
    }
}
