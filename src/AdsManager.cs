using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Survives scene loads. Shows the ads the pages ask for and, after a won level, the rate and
/// share prompts.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager Instance;

	// Whether the settings page shows the promo code button.
	public bool PromoEnabled;

	// The page the player last reached.
	public ReachedPage mReachedPage;
	// The last ad asked for.
	public eADS_STATE mLastAdState;

	public string _sGameId = "TT_GameId";
	public string _sPlacementId = "video";
	public bool _bTestMode = true;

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

	void Start ()
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(_sGameId, _bTestMode);
		}
	}

	public void SetStatus (ReachedPage page)
	{
		mReachedPage = page;
	}

	/// <summary>
	/// Shows an ad when one is ready; otherwise only the request is kept.
	/// </summary>
	public void ShowAds (eADS_STATE adState)
	{
		if(adState == eADS_STATE.None)
		{
			return;
		}
		mLastAdState = adState;
		Debug.Log("Ads : " + adState + " on page " + mReachedPage);
		if(Advertisement.isSupported && Advertisement.isReady(_sPlacementId))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = OnAdResult;
			Advertisement.Show(_sPlacementId, options);
		}
	}

	void OnAdResult (ShowResult result)
	{
		Debug.Log("Ads : " + mLastAdState + " ended " + result);
	}

	//asks for a rating on every third level
	public void ShowRateDialog (int level)
	{
		if(level > 0 && level % 3 == 0)
		{
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Rate_Native);
		}
	}

	//asks to share on every fifth level
	public void ShowShareDialog (int level)
	{
		if(level > 0 && level % 5 == 0)
		{
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Share_Native);
		}
	}
}
