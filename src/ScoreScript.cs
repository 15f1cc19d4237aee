using UnityEngine;

/// <summary>
/// While StepAtOwnCourt is true, BallRestore and BallRestore_Tuto restore the ball on its next
/// collision with them.
/// </summary>
public class ScoreScript : MonoBehaviour {

	public static ScoreScript scoreScript;

	public bool StepAtOwnCourt;

	void Awake ()
	{
		scoreScript = this;
	}
}
