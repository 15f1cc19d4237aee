// Stand-in for Unity Ads (UnityEngine.Advertisements): every ad is watched to the end.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool Initialized;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string gameId, bool testMode)
		{
			Initialized = true;
		}

		public static bool isReady(string placementId)
		{
			return Initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[ads] shown " + placementId);
			// Here the callback runs at once with Finished, whereas Unity Ads reports the real
			// result only when the ad closes.
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}

		public static void Reset()
		{
			Initialized = false;
		}
	}
}
