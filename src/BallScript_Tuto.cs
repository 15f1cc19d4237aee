/*
 * Drives the tutorial ball. Before a player serve it holds the ball on the player bat. On contact
 * with either bat it replaces the rigidbody velocity with a scripted shot, records who hit last
 * for scoring, and advances the tutorial steps. The static first-shot markers choose between serve
 * and rally shots: BallRestore_Tuto sets them to 0 for a fresh serve, and hits raise them to 1. An
 * AI serve is requested through AIScript_Tuto.Service_AI, which Update consumes on the next frame.
 */
using UnityEngine;


public class BallScript_Tuto : MonoBehaviour 
{
	public GameObject paddle;
	private bool played;
	private Vector2 vel;
	private float mag;
	private float drag;
	
	float BallVelocity1;
	
	float BallVelocity2;
	public static int AI_FirstShot;
	
	public static int Player_FirstShot;
	
	
	public static bool ServiceDone;
	
	float ServInDirX;
	
	
	public static bool IsBallInGame;
	

	public static int Player_ServiceCount;
	
	public static int AI_ServiceCount;
	
	
	
	public GameObject BatWave;	
	private GameObject BatWaveClone;
	private Vector3 BallVelocityAtAI;
	
	float Ball_ForoceinY;

	/// <summary>
	/// Caps the z speed bonus of a player return; it is recomputed on each rally hit from
	/// ForceToApply.
	/// </summary>
	private float ForceRequired  = 8f;
	public float AIReturnSpeed;
	public static BallScript_Tuto Instance = null;
	
	
	
	void Awake()
	{
		// Instance is published in Awake, before any Start, because TutorialHandler reads
		// mb_SeriveDone through it.
		Instance = this;
	}
	void Start () 
	{
		AI_FirstShot = 0;
		Player_FirstShot = 0;
		IsBallInGame = true;
		ServiceDone = false;
		AI_ServiceCount = 0;
		Player_ServiceCount =0;
		
	}

	public bool mb_FailedTuto;
	public float Spin;
	public bool mb_SeriveDone;
	void Update ()

    {
		
		// An AI serve launches as soon as Service_AI is set: the ball heads toward the player at z
		// speed -8. Clearing Service_AI and setting both markers to 1 makes the following contacts
		// count as rally shots.
		if (AIScript_Tuto.aiscript.Service_AI)
		{
			gameObject.GetComponent<Rigidbody>().useGravity = true;
			gameObject.GetComponent<Rigidbody>().velocity = new Vector3(ServInDirX, -5.75f, -8);
			AIScript_Tuto.aiscript.Service_AI = false;
			AIScript_Tuto.aiscript.AI_ServiceDone = true;
			Player_FirstShot = 1;
			AI_FirstShot = 1;
			AI_ServiceCount = AI_ServiceCount + 1;
			AIScript_Tuto.TempCount = 1;
			return;
		}
		// Until the player serves, the ball copies the bat's x and y and aims back across the
		// centre. For example, x = 0.5 gives ServInDirX = -1.5, x = -0.5 gives 1.5, and x = 0
		// gives 1.
		if(!ServiceDone)
		{
			gameObject.transform.position = new Vector3(DragByTouch_Tuto._instance.MainBat.transform.position.x,DragByTouch_Tuto._instance.MainBat.transform.position.y, gameObject.transform.position.z);
			if (gameObject.transform.position.x <= 0)
			{
				ServInDirX = - (gameObject.transform.position.x - 1);
			}
			
			if (gameObject.transform.position.x > 0)
			{
				ServInDirX = - (gameObject.transform.position.x + 1);
			}
		}
		
		
		
		if (AIScript_Tuto.aiscript.Service_AI)
		{
				TutorialHandler._instance.TT_Ball.SetActive(true);
				gameObject.transform.position = new Vector3(0,-0.058f , 9.48f);
				gameObject.GetComponent<Rigidbody>().useGravity = true;
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(ServInDirX, -2.75f, -8.75f);
				AIScript_Tuto.aiscript.Service_AI = false;
				AIScript_Tuto.aiscript.AI_ServiceDone = true;
				Player_FirstShot = 1;
				AI_FirstShot = 1;
				AI_ServiceCount = AI_ServiceCount + 1;
				AIScript_Tuto.TempCount = 1;
				print("AI_FirstShot Shooooooooot");
				return;
		}
		
		
	}

    void OnTriggerEnter(Collider _obj)
    {
        // The serve step is marked done the first time the ball enters a BallTrigger volume, and
        // the handler is then asked for the return-ball instruction.
        if (_obj.transform.tag == "BallTrigger" && !mb_SeriveDone)
        {
            Debug.Log("---- Change InsState ");
            mb_SeriveDone = true;
            TutorialHandler._instance.Show_ReturnBall();
        }
    }

	void OnCollisionEnter(Collision collide)
	{
		print(collide.transform.tag + "&&" + AIScript_Tuto.aiscript.mb_Tuto);

		// While an attempt is armed (mb_Tuto), the first player bat contact consumes it and
		// schedules the next screen: Success after the spin step, Spin after the return step.
		if (collide.transform.name == "TennisBat" && AIScript_Tuto.aiscript.mb_Tuto)
		{
			AIScript_Tuto.aiscript.mb_Tuto = false;

			if (TutorialHandler._instance.e_InstructionState == TutorialHandler.InstructionState.Spin)
			{
				TutorialHandler._instance.Invoke("Show_Success",1f);
			}
			else if (TutorialHandler._instance.e_InstructionState == TutorialHandler.InstructionState.ReturnBall)
			{
				TutorialHandler._instance.Invoke("Show_Spin",1f);
			}
		}
		
		// Hitting a FailTrigger during an armed attempt restarts the step after 0.5 seconds
		// through Show_ReturnBallAction, which re-arms mb_Tuto and requests another AI serve.
		if (collide.transform.tag == "FailTrigger" && AIScript_Tuto.aiscript.mb_Tuto)
		{
			print("----#### Tuto Failed ");
			AIScript_Tuto.aiscript.mb_Tuto = false;
			AIScript_Tuto.aiscript.Service_AI = false;
			AIScript_Tuto.mb_AIAction = true;
			TutorialHandler._instance.Invoke("Show_ReturnBallAction",0.5f);
		}
		
		if (collide.transform.name == "TennisBat")
		{
			BatWaveClone = Instantiate(BatWave,transform.position,Quaternion.identity) as GameObject;
			ScoreScore.myscript.Is_HitBy_Player = true;
			ScoreScore.myscript.Is_HitBy_AI = false;
			ScoreScore.ScoreScoreShot = true;
			
			BallRestore.temptemp = 0;
			
			gameObject.GetComponent<Rigidbody>().useGravity = true;
			ServiceDone = true;
			BallVelocity1 = gameObject.GetComponent<Rigidbody>().velocity.z;
			AIScript_Tuto.mb_AIAction = true;
						
			DragByTouch.IsBatForces = false;
			Debug.Log("Service DONE");
			Debug.Log(Player_FirstShot);
			
			// Marker 0 means this contact is the player's serve: a fixed forward speed of 13 with
			// the x aim computed in Update.
			if (Player_FirstShot == 0)
			{
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(ServInDirX, -2.9f, 13);
				Player_ServiceCount++;
				print ("Player Shot at 0");
			}
			if (Player_FirstShot == 1)
			{
				// Rally returns take the incoming z speed times ForceToApply, capped at 10, and
				// add a eighth of it to a base z speed of 9. For example, 4.8 gives z 9.6, and
				// anything of 10 or more gives 10.25.
				ForceRequired = gameObject.GetComponent<Rigidbody>().velocity.z * DragByTouch_Tuto._instance.ForceToApply;
				if (ForceRequired >= 10)
				{
					ForceRequired = 10;
				}
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(1.5f * DragByTouch_Tuto._instance.DirectionToApply, 2.5f, 9 + (ForceRequired / 8));
				DragByTouch_Tuto._instance.FirstPressDown = Input.mousePosition;
				
				print("Player Shot at 1");
				
			}
			
			
		}
		
		if (collide.gameObject.tag == "TenniesBat1")
		{
			
			ScoreScore.myscript.Is_HitBy_AI = true;
			ScoreScore.myscript.Is_HitBy_Player = false;
			ScoreScore.ScoreScoreShot = true;
			
			BallRestore.temptemp = 0;
			
			BatWaveClone = Instantiate(BatWave,transform.position,Quaternion.identity) as GameObject;
			
			// AI replies are built from the incoming velocity scaled by AIReturnSpeed.
			BallVelocityAtAI = gameObject.GetComponent<Rigidbody>().velocity * AIReturnSpeed;
			
			
			
			// An AI first shot with no serve pending keeps a third of the x speed, takes half the
			// y speed plus 2, and sends the ball back at z -10.
			if (AI_FirstShot == 0 && !AIScript_Tuto.aiscript.Service_AI )
			{
				
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(BallVelocityAtAI.x/3 , (BallVelocityAtAI.y/2) + 2 , -10);
				AIScript_Tuto.aiscript.Service_AI = false;
				Player_FirstShot = 1;
				AI_FirstShot = 1;
				print("Sencod Shooooooottttttttttttttt");
				
				return;
			}
			
			
			if (AIScript_Tuto.aiscript.Service_AI)
			{
				
				print("##########AI_Serve");
				gameObject.GetComponent<Rigidbody>().useGravity = true;
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(ServInDirX, -2.75f, -8);
				AIScript_Tuto.aiscript.Service_AI = false;
				AIScript_Tuto.aiscript.AI_ServiceDone = true;
				Player_FirstShot = 1;
				AI_FirstShot = 1;
				AI_ServiceCount = AI_ServiceCount + 1;
				AIScript_Tuto.TempCount = 1;
				return;
			}
			
			
			// Contacts at y 0.5 or below get an extra 0.6 of upward speed; higher contacts get
			// none.
			if(transform.position.y <= 0.5f)
			{
				Ball_ForoceinY = 0.6f;
			}
			else
			{
				Ball_ForoceinY = 0;
			}
			
			if (AI_FirstShot == 1)
			{
				// Regular AI returns mirror the incoming x speed and keep z at -10. For example,
				// incoming y -4 with AIReturnSpeed 1 at a low contact gives y -2 + 0.5 + 0.6 =
				// -0.9.
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(-BallVelocityAtAI.x , (BallVelocityAtAI.y/2) + 0.5f + Ball_ForoceinY, -10);
				Player_FirstShot = 1;
				print("AI Regular Shot");
				
			}
			
		}
	}
}
