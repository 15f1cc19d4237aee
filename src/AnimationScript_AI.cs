/*
 * Slides this object along x toward the animation ball each frame, quickly while the static
 * AIAction flag is set and slowly otherwise. It also rolls the object about z in proportion to its
 * x position.
 */
using UnityEngine;

public class AnimationScript_AI : MonoBehaviour {

	GameObject PlayerBall;
	public static GameObject Bat_AI;
	public static bool AIAction;

	void Start () {
		PlayerBall = GameObject.Find("BallTennisAnim").gameObject;
		Bat_AI=GameObject.Find ("TennisBat_AIAnim").gameObject;
		AIAction = true;
	}

	void Update () {
		if (AIAction) {
			// The lerp factor of deltaTime times 5 closes about a twelfth of the x gap per frame
			// at 60 fps.
			transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerBall.transform.position.x,transform.position.y,transform.position.z),Time.deltaTime*5);	
		}
		else{
			transform.position=Vector3.Lerp(transform.position,new Vector3(PlayerBall.transform.position.x,transform.position.y,transform.position.z),Time.deltaTime*0.5f);
		}
		if (transform.position.x<=0) {
			// The roll is minus x times 35 degrees, so x of -1 gives 35.
			transform.rotation=Quaternion.Euler(0,0,-transform.position.x*35);
		}
		if (transform.position.x>0) {
			transform.rotation=Quaternion.Euler(0,0,-transform.position.x*35);
		}
}
}
