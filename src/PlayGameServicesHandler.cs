/*
 * Forwards sign-in, sign-out, leaderboard, achievement and score calls to the GooglePlayManager
 * singleton, reached here through ExternalInterfaceHandler. The first object to wake or be enabled
 * claims Instance, and DontDestroyOnLoad keeps it across scene loads.
 */
using UnityEngine;
using SA.Common.Pattern;

/// <summary>
/// Survives scene loads. Sign-in, leaderboard and achievements on the Google Play games service.
/// </summary>
public class PlayGameServicesHandler : MonoBehaviour {

	public static PlayGameServicesHandler Instance;

	/// <summary>
	/// Every submitted score goes to this single leaderboard id.
	/// </summary>
	const string LEADERBOARD_ID = "TT_Leaderboard";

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

	public bool IsSignedIn ()
	{
		// ExternalInterfaceHandler reads this to choose whether the sign-in button signs in or
		// signs out.
		return Singleton<GooglePlayManager>.Instance.IsConnected;
	}

	public void SignIn ()
	{
		Singleton<GooglePlayManager>.Instance.Connect();
	}

	public void SignOut ()
	{
		Singleton<GooglePlayManager>.Instance.Disconnect();
	}

	public void ShowLeaderboard ()
	{
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
	}

	public void ShowAchievements ()
	{
		Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
	}

	public void SubmitScore (long score)
	{
		Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_ID, score);
	}

	//the achievement's id is the name of its enum member
	public void SubmitAchievement (eACHIEVEMENTS_STATE achievement)
	{
		// None is ExternalInterfaceHandler's default for calls without an achievement, so it
		// returns before the manager is reached.
		if(achievement == eACHIEVEMENTS_STATE.None)
		{
			return;
		}
		Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achievement.ToString());
	}
}
