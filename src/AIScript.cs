/*
 * Each frame during active play, slides the AI bat along x toward the player ball and rolls it by
 * its x position. While Service_AI is set and AI_ServiceDone is false, it follows slowly and
 * starts a coroutine that after two seconds moves the bat to z 10. Otherwise it follows at the
 * AISpeedAI rate and clears Service_AI. Start publishes this component through the static aiscript
 * and resets the service flags. Update does nothing unless StaticVariables reports started
 * gameplay in the GamePlay state and ScoreHandler.SetFinished is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIScript : MonoBehaviour {
	public GameObject PlayerBall, Bat_AI;

	public static bool Is_AIAction;

	private float AISpeed;
	public bool Service_AI;

	public bool AI_ServiceDone;

	public bool AIServingState;

	public static int TempCount;

	public float AISpeedAI;

	float yPos;

	public bool _isAIServiceDone;

	public static AIScript aiscript = null;

	// Use this for initialization
	void Start () {
		aiscript = this;
		Is_AIAction = true;

		Service_AI = false;
		AI_ServiceDone = true;
		AIServingState = true;

		TempCount = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!StaticVariables._isStartGamePlay || StaticVariables.mGameState != e_GAME_STATE.GamePlay)
		{
			return ;
		}
		if (Is_AIAction && (ScoreHandler.SetFinished == false)) 
		{
			if (PlayerBall != null) 
			{
				AISpeed = PlayerBall.GetComponent<Rigidbody> ().velocity.z;
				// The bat only tracks the ball while the ball's z is below 12; past that it holds
				// its x.
				if (PlayerBall.transform.position.z < 12) {
					{
						if (Service_AI) {
							if (AI_ServiceDone == false) {
								transform.position = Vector3.Lerp (transform.position, new Vector3 (PlayerBall.transform.position.x, transform.position.y, transform.position.z), Time.deltaTime);
								
								StartCoroutine(WaitForAIShot());
							}
						}

						if (Service_AI == false || AI_ServiceDone == true) {
							yPos = transform.position.y;
							// The Lerp factor is deltaTime times AISpeedAI, so with deltaTime 0.02
							// and AISpeedAI 5 the bat closes 10% of the remaining x gap each
							// frame.
							transform.position = Vector3.Lerp (transform.position, new Vector3 (PlayerBall.transform.position.x, yPos, transform.position.z), Time.deltaTime * AISpeedAI);
							Service_AI = false;
						}
					}
				}
			}

				// The roll is x times 35, clamped to the range -45 to 45: x of -2 gives -70,
				// clamped to -45, and x of 0.5 gives 17.5.
				if (transform.position.x <= 0) {
								float _desRot = transform.position.x * 35;
								if(_desRot < -45)
								{
									_desRot = -45;
								}
								transform.rotation = Quaternion.Euler (0, 180, _desRot);
						}

				if (transform.position.x > 0) {
								float _desRot = transform.position.x * 35;
								if(_desRot > 45)
								{
									_desRot = 45;
								}
								transform.rotation = Quaternion.Euler (0, 180, _desRot);
						}
		}

	}

	IEnumerator WaitForAIShot ()
	{
		yield return new WaitForSeconds(2f);

		// The state is re-checked after the wait so that a pause or game end during those two
		// seconds skips the move.
		if(StaticVariables.mGameState != e_GAME_STATE.GamePlay || StaticVariables._isStartGamePlay == false)
			yield break;

		transform.position = new Vector3(transform.position.x,transform.position.y,10);
	}

	/// <summary>
	/// Hides the first three children and toggles this object's renderer, so the bat needs at least
	/// three children.
	/// </summary>
	public void ChangeBatRender (bool isEnable)
	{
		for(int i=0;i<=2;i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
		GetComponent<Renderer>().enabled = isEnable;
	}
}
