using UnityEngine;

/// <summary>
/// Survives scene loads. Every call from the game to the outside goes through here: the games
/// service (sign-in, leaderboard, achievements) to PlayGameServicesHandler, ads to AdsManager and
/// the rest to the phone.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour {

	public static ExternalInterfaceHandler Instance;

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

	/// <summary>
	/// value is the score for SubmitScore; achievement is for SubmitAchievement and ads for ShowAds.
	/// The callback, if any, runs once the call has been made.
	/// </summary>
	public void OnExternalCallFromGame (eBUTTON_CALL_STATE state, string value = "", System.Action callback = null,
		eACHIEVEMENTS_STATE achievement = eACHIEVEMENTS_STATE.None, eADS_STATE ads = eADS_STATE.None)
	{
		Debug.Log("External call : " + state + " " + value);
		switch(state)
		{
			case eBUTTON_CALL_STATE.SignIn:
				// The same button signs in, or out when already signed in.
				if(PlayGameServicesHandler.Instance)
				{
					if(PlayGameServicesHandler.Instance.IsSignedIn())
					{
						PlayGameServicesHandler.Instance.SignOut();
						if(MenuPageHandler.Instance)
						{
							MenuPageHandler.Instance.ChangeToSignOut();
						}
					}
					else
					{
						PlayGameServicesHandler.Instance.SignIn();
						if(MenuPageHandler.Instance)
						{
							MenuPageHandler.Instance.CheckSignin();
						}
					}
				}
			break;

			case eBUTTON_CALL_STATE.ShowLeaderboard:
				if(PlayGameServicesHandler.Instance)
				{
					PlayGameServicesHandler.Instance.ShowLeaderboard();
				}
			break;

			case eBUTTON_CALL_STATE.ShowAchievement:
				if(PlayGameServicesHandler.Instance)
				{
					PlayGameServicesHandler.Instance.ShowAchievements();
				}
			break;

			case eBUTTON_CALL_STATE.SubmitScore:
				long score;
				if(PlayGameServicesHandler.Instance && long.TryParse(value, out score))
				{
					PlayGameServicesHandler.Instance.SubmitScore(score);
				}
			break;

			case eBUTTON_CALL_STATE.SubmitAchievement:
				if(PlayGameServicesHandler.Instance)
				{
					PlayGameServicesHandler.Instance.SubmitAchievement(achievement);
				}
			break;

			case eBUTTON_CALL_STATE.ShowAds:
				if(AdsManager.Instance)
				{
					AdsManager.Instance.ShowAds(ads);
				}
			break;

			case eBUTTON_CALL_STATE.MoreGames:
			case eBUTTON_CALL_STATE.PromoCode:
			case eBUTTON_CALL_STATE.ShowGPlus:
			case eBUTTON_CALL_STATE.HideGPlus:
			case eBUTTON_CALL_STATE.FBLike:
			case eBUTTON_CALL_STATE.Rate_Native:
			case eBUTTON_CALL_STATE.Share_Native:
				NativePhone.Send(state.ToString(), value);
			break;

			case eBUTTON_CALL_STATE.Share_Content:
				// The phone shares the fact that the level complete page shows; once shared, the
				// page's offer is paid and the share counts towards the next offer.
				NativePhone.Send(state.ToString(), StaticVariables._sFactShareContent[StaticVariables._iShareSelectedCount]);
				PlayerPrefs.SetInt(StaticVariables._sTotalGold, PlayerPrefs.GetInt(StaticVariables._sTotalGold) + StaticVariables._iCoinForFactShare);
				PlayerPrefs.SetInt(StaticVariables._sFactShareCountNo, PlayerPrefs.GetInt(StaticVariables._sFactShareCountNo) + 1);
			break;
		}

		if(callback != null)
		{
			callback();
		}
	}
}
