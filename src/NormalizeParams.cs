using UnityEngine;

/// <summary>
/// Turns game values into 0..1 parameters for the ball physics.
/// </summary>
public class NormalizeParams : MonoBehaviour {

	public static NormalizeParams Instance;

	// Bats are numbered 0 to 9.
	const int TOTAL_BATS = 10;

	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// The spin a bat gives: 0 for the first bat, 1 for the last, growing evenly between.
	/// </summary>
	public float PlayerBat_Spinval (int bat)
	{
		return Mathf.Clamp((float)bat / (TOTAL_BATS - 1), 0f, 1f);
	}
}
