using UnityEngine;

/// <summary>
/// The step of the in-game tutorial; DragByTouch reads it to hold the bat on some steps.
/// </summary>
public class GameTutorialScript : MonoBehaviour {

	public static GameTutorialScript Instance;

	public int InstructionCount;

	void Awake ()
	{
		Instance = this;
	}
}
