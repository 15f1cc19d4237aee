using UnityEngine;

/// <summary>
/// Country codes, filled in the scene. Entry i belongs to the country stored as i + 1 (0 is none).
/// </summary>
public class CountryID : MonoBehaviour {

	public static CountryID _instance;

	public string[] _scountryCode;

	void Awake ()
	{
		_instance = this;
	}
}
