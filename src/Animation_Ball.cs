/*
 * Runs a looping rally animation. Start launches the ball, and Update keeps its shadow under it
 * along x and z. Bat collisions flip the static AIAction and PlayerAction flags so that the bat
 * due to hit next chases the ball quickly. Each bat hit spawns a BatWave effect, and entering the
 * TopCollider trigger spawns a particle and a ring.
 */
using UnityEngine;

public class Animation_Ball : MonoBehaviour {

	float ServInDirX;
	Vector3 BallVelocity1,BallVelocity2;
	int returnSide,count2;
	public GameObject StepParticle;
	GameObject StepParticleClone;
	
	public GameObject BallStepRing;
	GameObject BallStepRingClone;
	public GameObject BatWave;
	GameObject BatWaveClone;
	GameObject BallShadow;

	void Start () 
	{
	  		gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (2f,2.5f,10);
		BallShadow=GameObject.Find("BallShadow");
	}
	

	void Update () {

		if (gameObject.transform.position.x<=0) {
		// ServInDirX points one unit beyond the mirrored position: x of -2 gives 3, and x of 2
		// gives -3.
		ServInDirX=-(gameObject.transform.position.x-1);	
		}
		if (gameObject.transform.position.x>0) {
			ServInDirX=-(gameObject.transform.position.x+1);	
		}
		// Only x and z are copied, so the shadow keeps its own height on the table.
		BallShadow.transform.position=new Vector3(transform.position.x,BallShadow.transform.position.y,transform.position.z);
	
	
	   }//update

	void OnCollisionEnter(Collision collide)
	{
		if (collide.transform.name=="TennisBatAnim") 
		{
			AnimationScript_AI.AIAction=true;
			AnimationScript_Plr.PlayerAction=false;
			BatWaveClone=Instantiate(BatWave,transform.position,Quaternion.identity)as GameObject;        
			// returnSide stays 0 until the AI bat has returned once, so the first player-bat contact
			// keeps the velocity physics gave it. After that, returns alternate between x of -2
			// and +2.
			if (returnSide==1) 
			{	
							
			gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (-2f,3,9);
				returnSide=2;
			}

			else if(returnSide==2){				
			gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (2f,3,9);
				returnSide=1;
			}
	}
		if (collide.gameObject.name=="TennisBat_AIAnim") 
		{
			AnimationScript_AI.AIAction=false;
			AnimationScript_Plr.PlayerAction=true;
			BatWaveClone=Instantiate(BatWave,transform.position,Quaternion.identity)as GameObject;        
			// Every AI-bat contact sends the ball straight back toward negative z at speed 9, with
			// no sideways drift.
			gameObject.GetComponent<Rigidbody> ().velocity = new Vector3 (0,3,-9);
			if(returnSide==0)
			{
				returnSide=1;
			}

		}
    }
		
	void OnTriggerEnter(Collider Trig)
	{
		if(Trig.gameObject.name=="TopCollider")
		{
			StepParticleClone=Instantiate(StepParticle,transform.position,Quaternion.identity)as GameObject;
			BallStepRingClone=Instantiate(BallStepRing,transform.position,Quaternion.identity)as GameObject;
		}
	}

	void OnGUI()
	{
	}
}//main
