/*
 * Eases the camera each frame toward the pose of the object named CamPosMiddle, closing 3 ×
 * deltaTime of the gap per frame (about 5% at 60 fps).
 */
using UnityEngine;

public class CamAction_Tuto : MonoBehaviour 
{
	private GameObject PlayerCam;
	private GameObject MiddleCamPos;
	private GameObject RightCamPos;
	private GameObject LeftCamPos;

	private  GameObject BallTT;

	void Start () 
	{
		MiddleCamPos = GameObject.Find("CamPosMiddle");
		
	}

	
	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position ,MiddleCamPos.transform.position, Time.deltaTime * 3 );
		transform.rotation = Quaternion.Lerp(transform.rotation ,MiddleCamPos.transform.rotation, Time.deltaTime * 3 );
		
	}
}
