using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The in-between scene: every scene change loads LoadingPage, which opens the scene named in
/// StaticVariables._sSceneToLoad.
/// </summary>
public class LoadingPage : MonoBehaviour {

	void Start ()
	{
		SceneManager.LoadScene(StaticVariables._sSceneToLoad);
	}
}
