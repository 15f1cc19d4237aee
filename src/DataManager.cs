/*
 * Holds both players' scores, which GamePlayManager increments and checks for wins.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	public int mainPlayerScore;
	public int opponentScore;


	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}
