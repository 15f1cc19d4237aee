// Stand-in for Control Freak's CFInput: hands on to UnityEngine.Input.
using UnityEngine;

public static class CFInput
{
	public static Vector3 mousePosition
	{
		get { return Input.mousePosition; }
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return Input.GetKeyDown(key);
	}

	public static float GetAxis(string axisName)
	{
		return Input.GetAxis(axisName);
	}
}
