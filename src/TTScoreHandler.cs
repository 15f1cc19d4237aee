using UnityEngine;

/// <summary>
/// Per-rally flags that BallRestore clears when the ball is restored.
/// </summary>
public class TTScoreHandler : MonoBehaviour {

	public static TTScoreHandler _instance;

	public bool mbScore;
	public bool mb_FirstAIHit;

	void Awake ()
	{
		_instance = this;
	}
}
