/*
 * Counts ball bounces on the bottom trigger of each half of the table and awards a point when the
 * ball bounces twice on one side. The inspector flags choose which half this instance guards.
 * ScoreScoreShot, set by every bat hit, gates the counting so each shot scores at most once, and a
 * bounce on one side resets the other side's count.
 */
using UnityEngine;

public class TbleBtmColliders_Tuto : MonoBehaviour 
{
	public static TbleBtmColliders_Tuto _instance;
	public bool Is_AITbl_BtmCol;
	public bool Is_PlyTbl_BtmCol;

	public bool Is_HitOnAi_Side;
	public bool Is_HitOnPlayer_Side;
	

	public static int StepAtAI;
	public static int StepAtPlayer;

	public bool SpinFlag;
	void Awake()
	{
	}
	void Start () 
	{
		_instance = this;
		StepAtAI = 0;
		StepAtPlayer = 0;
		SpinFlag = false;
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.name == "BallTennis" && Is_AITbl_BtmCol && ScoreScore.ScoreScoreShot)
		{
			print ("Ball Collided at AI Side Bottom");

			StepAtAI++;
			StepAtPlayer = 0;

			// A second consecutive bounce on the AI half scores for the player.
			if (StepAtAI == 2)
			{

				ScoreScore.myscript.Score_Player_1 ++;
				ScoreScore.ScoreScoreShot = false;
								print ("Player Got The Point By AI SecondStep");
			}
		}
		
		if (col.gameObject.name == "BallTennis" && Is_PlyTbl_BtmCol && ScoreScore.ScoreScoreShot)
		{
			print ("Ball Collided at Player Side Bottom");
			SpinFlag = true;

			StepAtPlayer++;
			StepAtAI = 0;

			if (StepAtPlayer == 2)
			{

				ScoreScore.myscript.Score_AI_1 ++;
				ScoreScore.ScoreScoreShot = false;
				
				print ("AI Got The Point By AI SecondStep");
				

				print("---- Done Service" );
				// A double bounce on the player's half also asks for the return-ball instruction
				// after 1.5 seconds.
				TutorialHandler._instance.Invoke("Show_ReturnBall",1.5f);
			}
		}
		
		
		
		
	}
}
