/*
 * At Start, looks up the main camera, three camera position markers and the ball, then deactivates
 * the ball; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamAction : MonoBehaviour {
    GameObject PlayerCam,MiddleCamPos,RightCamPos,LeftCamPos,BallTT;

	void Start () {
		PlayerCam = GameObject.Find ("Main Camera");

		MiddleCamPos = GameObject.Find ("CamPosMiddle");
		RightCamPos = GameObject.Find ("CamPosRight");
		LeftCamPos = GameObject.Find ("CamPosLeft");
		BallTT = GameObject.Find ("BallTennis");
		BallTT.gameObject.SetActive(false);
	}

	void Update () {
	
	}
}
