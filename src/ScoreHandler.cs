using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sets won so far and the points of each finished set, read by GamePlayUIPlayerDetails.
/// </summary>
public class ScoreHandler : MonoBehaviour {

	public static ScoreHandler _instance;

	// While true the AI stops playing (AIScript).
	public static bool SetFinished;

	public int _iCurrentPlyerSet;
	public int _iCurrentAISet;

	public List<int> PlayerSetScoreList = new List<int>();
	public List<int> AISetScoreList = new List<int>();

	void Awake ()
	{
		_instance = this;
	}
}
