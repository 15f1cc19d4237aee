/*
 * Only holds the player and opponent score labels; Start and Update are empty.
 */
using UnityEngine;

public class UiManager : MonoBehaviour {

    public UILabel playerScore_Lbl, opponentScore_Lbl;

    void Start ()
    {
		
	}

	void Update ()
    {
		
	}
}
