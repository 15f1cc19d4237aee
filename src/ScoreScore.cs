using UnityEngine;

/// <summary>
/// Points of the rally and who hit the ball last. ScoreScoreShot is true while a point can still be
/// scored for the last shot.
/// </summary>
public class ScoreScore : MonoBehaviour {

	public static ScoreScore myscript;

	public static bool ScoreScoreShot;

	public int Score_Player_1;
	public int Score_AI_1;

	public bool Is_HitBy_AI;
	public bool Is_HitBy_Player;

	void Awake ()
	{
		myscript = this;
	}
}
