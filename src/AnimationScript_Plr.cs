/*
 * Slides this bat along x toward the animation ball each frame, quickly while the static
 * PlayerAction flag is set and slowly otherwise. The flag starts false and is flipped by
 * Animation_Ball's collisions. The bat stays turned 180 degrees on y.
 */
using UnityEngine;

public class AnimationScript_Plr : MonoBehaviour {

	GameObject PlayerBall;
	public static GameObject Bat_AI;
	public static bool PlayerAction;
	// Use this for initialization
	void Start () {
		PlayerBall = GameObject.Find ("BallTennisAnim").gameObject;
		Bat_AI = GameObject.Find ("TennisBat_AIAnim").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerAction) {
			transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerBall.transform.position.x,transform.position.y,transform.position.z),Time.deltaTime*5);	
		}
		else{
			transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerBall.transform.position.x,transform.position.y,transform.position.z),Time.deltaTime*0.5f);
		}
		if (transform.position.x<=0) {
			// The roll is x times 35 degrees, the opposite sign to the AI bat, so x of 0.5 gives
			// 17.5.
			transform.rotation=Quaternion.Euler(0,180,transform.position.x*35);
		}
		if (transform.position.x>0) {
			transform.rotation=Quaternion.Euler(0,180,transform.position.x*35);
		}
	}
}
