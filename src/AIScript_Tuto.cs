/*
 * Moves the AI bat sideways to follow the tutorial ball and tilts it by its x position, but only
 * while the instance flag mb_AIStart and the static mb_AIAction are both set. The tutorial handler
 * and the ball script toggle those flags and Service_AI through the static aiscript reference that
 * Start assigns, so this component has to start before they use it.
 */
using UnityEngine;
using System.Collections;

public class AIScript_Tuto : MonoBehaviour 
{
	private GameObject PlayerBall;
	public GameObject Bat_AI;
	public static bool mb_AIAction ;
	

	private float AISpeed;
	public static AIScript_Tuto aiscript = null;
	
	public bool Service_AI;
	public bool mb_Tuto;

	public bool AI_ServiceDone;
	public bool AIServingState;

	public static int TempCount;
	public float AISpeedAI;
	public bool mb_AIStart;
	void Start () 
	{
		aiscript = this;
		Service_AI = false;
		AI_ServiceDone = true;
		AIServingState = true;

		TempCount = 0;

		aiscript.AISpeedAI = 1f;
	}	
	
	void Update ()
	{

		
        
        if(mb_AIStart){
		if( mb_AIAction)
		{
			
			if (TutorialHandler._instance.TT_Ball.activeInHierarchy) 
			{
					
					PlayerBall = GameObject.FindWithTag("PlayerBall").gameObject;
					AISpeed = PlayerBall.GetComponent<Rigidbody>().velocity.z;
				if(PlayerBall.transform.position.z < 12f)
				{
					if (Service_AI && !AI_ServiceDone)
					{
						transform.position = Vector3.Lerp(transform.position,new Vector3(PlayerBall.transform.position.x,transform.position.y,transform.position.z),Time.deltaTime);
						
						StartCoroutine(WaitForAIShot());
						print("AI Condiotion 1111111111111111");

						
					}
					if (!Service_AI || AI_ServiceDone)						 
					{
						// Vector3.Lerp clamps t to 0..1, so the bat tracks the ball only while the
						// ball moves toward it (positive z velocity). For example, z velocity 10
						// with AISpeedAI 1 at 60 fps gives t ≈ 0.17 per frame.
						transform.position = Vector3.Lerp(transform.position ,new Vector3(PlayerBall.transform.position.x,transform.position.y, transform.position.z  ) ,Time.deltaTime * AISpeed / AISpeedAI  );
						Service_AI = false;
					}
				}
			}
			if (transform.position.x <= 0f)
			{
				// The bat rolls 35 degrees per unit of x, so x = -1 gives a roll of -35 degrees.
				transform.rotation  = Quaternion.Euler(0f, 180f, transform.position.x * 35f);
			}
			
			if (transform.position.x > 0f)
			{
				transform.rotation  = Quaternion.Euler(0f, 180f, transform.position.x * 35f);
			}
		}
    }
    }

	IEnumerator WaitForAIShot()
	{
		yield return new WaitForSeconds(2f);
		transform.position = new Vector3(transform.position.x ,transform.position.y, 10f);

	}
}
