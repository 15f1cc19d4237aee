using UnityEngine;

/// <summary>
/// Set counts of the old (NGUI) match; MainUI and GamePlayManager reset them before a match.
/// </summary>
public class gamePlayUI : MonoBehaviour {

	public static int setno;
	public static int oSets;
	public static int pSets;
}
