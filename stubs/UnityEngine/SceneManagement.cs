// Stand-in for the engine's scene manager (UnityEngine.SceneManagement): a load destroys what
// DontDestroyOnLoad does not keep and runs the builder the host registered for that name; a
// scene's index is given on its first load.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
		public static void LoadScene(int sceneBuildIndex)
		{
			string name = Engine.SceneName(sceneBuildIndex);
			if (name == null) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
			else Engine.RequestScene(name);
		}
		public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene, buildIndex = Engine.SceneIndex(Engine.ActiveScene) };
	}
}
