using UnityEngine;

/// <summary>
/// Survives scene loads. Turns game events into achievements, sent through
/// ExternalInterfaceHandler.
/// </summary>
public class AchievementsHandler : MonoBehaviour {

	public static AchievementsHandler Instance;

	void Awake ()
	{
		DontDestroyOnLoad(this);
		if(Instance == null)
		{
			Instance = this;
		}
	}

	void OnEnable ()
	{
		if(Instance == null)
		{
			Instance = this;
		}
	}

	void OnDisable ()
	{
		if(Instance)
		{
			Instance = null;
		}
	}

	public void WinOneSinglePlayermatch ()
	{
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitAchievement, string.Empty, null,
			eACHIEVEMENTS_STATE.SinglePlayer_1, eADS_STATE.None);
	}
}
