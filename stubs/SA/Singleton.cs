// Stand-in for the SA (Stan's Assets) plug-ins' Singleton pattern: finds or creates the one object of T.
using UnityEngine;

namespace SA.Common.Pattern
{
	public static class Singleton<T> where T : MonoBehaviour, new()
	{
		static T cached;

		public static T Instance
		{
			get
			{
				if (cached) return cached;
				cached = UnityEngine.Object.FindObjectOfType<T>();
				if (cached) return cached;
				GameObject go = new GameObject(typeof(T).Name);
				cached = go.AddComponent<T>();
				UnityEngine.Object.DontDestroyOnLoad(go);
				return cached;
			}
		}

		public static T instance
		{
			get { return Instance; }
		}
	}
}
