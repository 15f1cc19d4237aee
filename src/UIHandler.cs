/*
 * Drives the gameplay scene's screen flow through start, pause, level-complete and level-failed
 * panels. Each panel is opened with an entry coroutine on its own handler, which is passed the
 * state to use, and closed with an exit coroutine. Leaving the scene fades a full-screen image up
 * to 0.75 alpha, sets StaticVariables._sSceneToLoad on Home, Next and Back, and loads LoadingPage
 * one second later. Retry paths leave the target as it is. External actions such as more games,
 * like, share and ads go through ExternalInterfaceHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Routes each button press by the current game state. Handlers that start a delay or animation,
/// except Pause (ShowPausePage clears it), set the state to None first, so taps meanwhile are dropped.
/// </summary>
public class UIHandler : MonoBehaviour {
	
	/// <summary>
	/// Set only when empty on Awake or OnEnable; OnDisable clears it whenever it is non-null, even
	/// if another instance set it.
	/// </summary>
	public static UIHandler Instance;

	/// <summary>
	/// The state to restore after an external call; OnButtonClick saves it just before switching to
	/// None.
	/// </summary>
	e_GAME_STATE mPrevState;

	public GameObject g_GameStart;
	public GameObject g_PauseUI;
	public GameObject g_LCUI;
	public GameObject g_LFUI;

	[Header("Fade :")]
	public Image _FadeObj;
	/// <summary>
	/// FadeIn and FadeOut refresh this from the image's color, and OnFadeValChange changes only its
	/// alpha, keeping the image's RGB.
	/// </summary>
	Color _col;

	public Image _BaseTitle;
	public Image _ExtraTitle;
	/// <summary>
	/// Entries 0 to 2 serve title ids 1 to 3, and larger ids read index tournament number plus 2,
	/// so tournament 2 uses index 4.
	/// </summary>
	public Sprite[] _title;

	void Awake ()
	{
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
		// All states start at None, which matches no case in OnButtonClick, so presses are ignored
		// until a later step sets a real state.
		StaticVariables.mCurrentScene = e_SCENE_STATE.GamePlay;
		StaticVariables.mMenuState = e_MENU_STATE.None;
		StaticVariables.mGameState = e_GAME_STATE.None;

		// Fades the overlay from 0.75 to 0 alpha over 0.5 seconds; ShowGameStart is invoked 0.25
		// seconds into that fade.
		FadeOut(0f);
		Invoke ("ShowGameStart",0.25f);
	}

	public void OnButtonClick (string _btnName)
	{
		Debug.Log(_btnName+"::::"+StaticVariables.mGameState);
		// States without a case, and button names a case doesn't list, fall through with no
		// effect.
		switch(StaticVariables.mGameState)
		{
			case e_GAME_STATE.StartMatch:
				if(_btnName == "Back")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					OnStartPageBakClick();
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = e_GAME_STATE.StartMatch;
					StaticVariables.mGameState = e_GAME_STATE.None;
					MoregamesClick();
				}
				else if(_btnName == "Start")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnStartClick",0f);
				}
			break;

			case e_GAME_STATE.GamePlay:
				// The state stays GamePlay here, so a second tap within 0.5 seconds queues another
				// ShowPausePage. That call returns early because the first has already set None.
				if(_btnName == "Pause")
				{
					Invoke("ShowPausePage",0.5f);
				}
			break;

			case e_GAME_STATE.Pause:
				if(_btnName == "Resume")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnResumeClick",0.5f);
				}
				else if(_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnPauseRetryClick",0.5f);
				}
				else if(_btnName == "Home")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnPauseHomeClick",0.5f);
				}
				else if(_btnName == "Sounds")
				{
					// The state is left as Pause, so the sound toggle keeps the pause buttons
					// live.
					SoundManager.Insatnce.OnSoundButtonClick();
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = e_GAME_STATE.Pause;
					StaticVariables.mGameState = e_GAME_STATE.None;
					MoregamesClick();
				}
			break;

			case e_GAME_STATE.failed:
				if(_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnLFRetryClick",0.5f);
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = e_GAME_STATE.failed;
					StaticVariables.mGameState = e_GAME_STATE.None;
					MoregamesClick();
				}
				else if(_btnName == "Home")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnLFHomeClick",0.5f);
				}
			break;

			case e_GAME_STATE.Victory:
				if(_btnName == "Retry")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnLCRetryClick",0.5f);
				}
				else if(_btnName == "Next")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Debug.Log("coin particles --- ");
					Invoke("OnNextClick",0.5f);
				}
				else if(_btnName == "Home")
				{
					StaticVariables.mGameState = e_GAME_STATE.None;
					Invoke("OnLCHomeClick",0.5f);
				}
				else if(_btnName == "Share")
				{
					mPrevState = e_GAME_STATE.Victory;
					StaticVariables.mGameState = e_GAME_STATE.None;
					FBContentShare();
				}
				else if(_btnName == "FBLike")
				{
					mPrevState = e_GAME_STATE.Victory;
					StaticVariables.mGameState = e_GAME_STATE.None;
					FBLike();
				}
				else if(_btnName == "MoreGames")
				{
					mPrevState = e_GAME_STATE.Victory;
					StaticVariables.mGameState = e_GAME_STATE.None;
					MoregamesClick();
				}
			break;
		}
	}

	void MoregamesClick()
	{
		// Restores the saved state before the external call, so the None set by OnButtonClick
		// lasts only within that click.
		StaticVariables.mGameState = mPrevState;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}

	void FBLike ()
	{
		StaticVariables.mGameState = mPrevState;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FBLike,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}

	void FBContentShare ()
	{
		StaticVariables.mGameState = mPrevState;
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Share_Content,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.None);
	}

	/// <summary>
	/// Called from ShowLevelComplete with no argument, so the delay is zero seconds.
	/// </summary>
	public IEnumerator ShowLCAdsAfterDelay (float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.LevelComplete);
	}

	public IEnumerator ShowLFAdsAfterDelay (float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.LevelFailed);
	}

	public void CheckForRateAndShare()
	{
		// Passes the current level number to both dialog checks; ShowLevelComplete invokes this
		// 1.5 seconds after the panel opens.
		AdsManager.Instance.ShowRateDialog(StaticVariables._iCurrentLevelNo);
		AdsManager.Instance.ShowShareDialog(StaticVariables._iCurrentLevelNo);
	}

	void ShowGameStart ()
	{
		// An id above 3 selects the tournament title and shows the extra title image.
		SetTitle(5);
		g_GameStart.SetActive(true);
		StartCoroutine(g_GameStart.GetComponent<GameStartUIHandler>().OnEntryAnimation(e_GAME_STATE.StartMatch,0f));
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAds,string.Empty,null,eACHIEVEMENTS_STATE.None,eADS_STATE.GamePlay);
	}

	void OnStartClick ()
	{
		StartCoroutine(g_GameStart.GetComponent<GameStartUIHandler>().OnExitAnimation(0f));
		// The state switches to GamePlay while the exit animation is still running; AIScript's
		// Update only acts in this state.
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}

	void OnStartPageBakClick ()
	{
		StartCoroutine(g_GameStart.GetComponent<GameStartUIHandler>().OnExitAnimationBack(0f));
		StaticVariables._sSceneToLoad = "BatSelectionScene";
		// The one-second wait gives the exit animation time to play before the loading scene
		// replaces this one.
		Invoke("ChangeScene",1f);
	}

	public void ShowPausePage ()
	{
		// Drops the call if the state left GamePlay during the 0.5-second Invoke delay, for
		// example when the level ended.
		if(StaticVariables.mGameState != e_GAME_STATE.GamePlay)
		{
			return ;
		}
		StaticVariables.mGameState = e_GAME_STATE.None;
		SetTitle(1);
		g_PauseUI.SetActive(true);
		GetComponent<GamePlayUIPlayerDetails>().setObjectValOnPause();
		StartCoroutine(g_PauseUI.GetComponent<PauseUIHandler>().OnEntryAnimation(e_GAME_STATE.Pause,0f));
	}

	void OnResumeClick ()
	{
		StartCoroutine(g_PauseUI.GetComponent<PauseUIHandler>().OnExitAnimation(0f));
		StaticVariables.mGameState = e_GAME_STATE.GamePlay;
	}

	void OnPauseHomeClick ()
	{
		FadeIn(0.5f);
		StartCoroutine(g_PauseUI.GetComponent<PauseUIHandler>().OnExitAnimationSceneChange(0f));
		StaticVariables._sSceneToLoad = "MenuScene";
		Invoke("ChangeScene",1f);
	}

	void OnPauseRetryClick ()
	{
		FadeIn(0.5f);
		StartCoroutine(g_PauseUI.GetComponent<PauseUIHandler>().OnExitAnimationSceneChange(0f));
		// Unlike Home, Retry doesn't assign _sSceneToLoad, so whatever value it already holds
		// remains.
		Invoke("ChangeScene",1f);
	}

	public void ShowLevelComplete () 
	{
		if(SoundManager.Insatnce)
		{
			SoundManager.Insatnce.OnLevelCompleteSound();
		}
		SetTitle(2);
		g_LCUI.SetActive(true);

		Debug.Log("FADE VITORY");
		GetComponent<GamePlayUIPlayerDetails>().setObjectValOnLevelComplete();
		StartCoroutine(g_LCUI.GetComponent<LevelCompleteUIHandler>().OnEntryAnimation(e_GAME_STATE.Victory,0f));
		// Goes through the static Instance rather than this, so it relies on Instance being set.
		StartCoroutine(Instance.ShowLCAdsAfterDelay ());

		//send achievements :
		if(AchievementsHandler.Instance)
		{
			// The win achievement is sent only when an AchievementsHandler exists.
			AchievementsHandler.Instance.WinOneSinglePlayermatch();
		}

		Invoke("CheckForRateAndShare",1.5f);
	}

	void OnNextClick ()
	{	
		Debug.Log("FADE SCENE");
		FadeIn(0.5f);
		StartCoroutine(g_LCUI.GetComponent<LevelCompleteUIHandler>().OnExitAnimationSceneChange(0f));
		StaticVariables._sSceneToLoad = "LevelSelection";
		Invoke("ChangeScene",1f);
	}

	void OnLCHomeClick ()
	{
		FadeIn(0.5f);
		StartCoroutine(g_LCUI.GetComponent<LevelCompleteUIHandler>().OnExitAnimationSceneChange(0f));
		StaticVariables._sSceneToLoad = "MenuScene";
		Invoke("ChangeScene",1f);
	}

	void OnLCRetryClick ()
	{	
		FadeIn(0.5f);
		StartCoroutine(g_LCUI.GetComponent<LevelCompleteUIHandler>().OnExitAnimationSceneChange(0f));
		Invoke("ChangeScene",1f);
	}

	public void ShowLevelFailed ()
	{
		SetTitle(3);
		GetComponent<GamePlayUIPlayerDetails>().setObjectValOnLf();
		g_LFUI.SetActive(true);
		StartCoroutine(g_LFUI.GetComponent<LevelFailedUIHandler>().OnEntryAnimation(e_GAME_STATE.failed,0f));
		StartCoroutine(Instance.ShowLFAdsAfterDelay ());
	}

	void OnLFHomeClick ()
	{
		FadeIn(0.5f);
		StartCoroutine(g_LFUI.GetComponent<LevelFailedUIHandler>().OnExitAnimationSceneChange(0f));
		StaticVariables._sSceneToLoad = "MenuScene";
		Invoke("ChangeScene",1f);
	}

	void OnLFRetryClick ()
	{
		FadeIn(0.5f);
		StartCoroutine(g_LFUI.GetComponent<LevelFailedUIHandler>().OnExitAnimationSceneChange(0f));
		Invoke("ChangeScene",1f);
	}

	void ChangeScene ()
	{
		SceneManager.LoadScene("LoadingPage");
	}

	void FadeIn (float delay = 0)
	{
		_col =  _FadeObj.color;
		// Alpha rises from 0 to 0.75 over 0.5 seconds after the delay, and each step calls
		// OnFadeValChange on this object. With the 0.5 delay used by the exit handlers, the fade
		// ends at one second, just as ChangeScene runs.
		iTween.ValueTo(_FadeObj.gameObject,iTween.Hash("from",0,
														"to",0.75f,
														"time",0.5f,
														"easetype",iTween.EaseType.linear,
														"delay",delay,
														"onupdate","OnFadeValChange",
														"onupdatetarget",gameObject));
	}

	void FadeOut (float delay = 0)
	{
		_col =  _FadeObj.color;
		iTween.ValueTo(_FadeObj.gameObject,iTween.Hash("from",0.75f,
														"to",0,
														"time",0.5f,
														"easetype",iTween.EaseType.linear,
														"delay",delay,
														"onupdate","OnFadeValChange",
														"onupdatetarget",gameObject));
	}

	void OnFadeValChange(float _ValChnage)
	{
		// Writes the tweened value into the cached color's alpha and reassigns it, since the image
		// color must be set as a whole.
		_col.a = _ValChnage;
		_FadeObj.color = _col;
	}

	void SetTitle (int titleID)
	{
		Debug.Log("TITLE ID :"+titleID);
		// Ids 1 to 3 map to _title[0] through _title[2], so ShowLevelFailed's 3 reads _title[2];
		// the start page passes 5 and takes the tournament branch.
		if(titleID > 3)
		{
			_BaseTitle.sprite  = _title[StaticVariables._iCurrentTournamentNo+2];
			_ExtraTitle.enabled = true;
		}
		else
		{
			_BaseTitle.sprite = _title[titleID-1];
			_ExtraTitle.enabled = false;
		}
	}
}
