/*
 * Shows the level-complete panel and pays out the level's rewards when it is created. Awake first
 * runs SetRewardsAndXP, which adds gold, XP and leaderboard score to PlayerPrefs, levels the user
 * up, picks a fact to share with its coin offer and unlocks the next level. Awake then records the
 * starting positions of the animated parts. The entry and exit coroutines use the same timing as
 * the other panels and add a background fade to 0.75. OnExitAnimation returns everything to its
 * start, while OnExitAnimationSceneChange only sends the bars to their move positions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelCompleteUIHandler : MonoBehaviour
{
	[Header("Slide UI:")]
	public SlideUI scr_TopBase;
	public SlideUI scr_BottomBase;
	
	public Vector3 vec_TopPos;
	public Vector3 vec_BottomPos;
	public Vector3 vec_iniTopPos;
	public Vector3 vec_iniBottomPos;
	public Vector3 vec_MoveTopPos;
	public Vector3 vec_MoveBottomPos;
	
	public SlideUI[] scr_SlideObjArray;
	public Vector3[] vec_PosToMove;
	
	private Vector3[] vec_iniPos;
	
	[Header("Other Effects:")]
	public GameObject[] g_ButtonScaleAniamtion;
	public SlideUI scr_BGFade;
	
	public SlideUI scr_FadeBase;
	
	public GameObject[] _enableObj;
	
	public Text _RewardsText;
	public Text _FactToShare;
	public Text _FactReward;
	
	void SetRewardsAndXP(){
		
		// Both grow linearly with the level number: level 3 gives 50 + 2 × 8 = 66 gold and 30 + 2
		// × 15 = 60 XP.
		int i_Rewards = 50 + (StaticVariables._iCurrentLevelNo - 1) * 8;
		int i_XP = 30 + (StaticVariables._iCurrentLevelNo - 1) * 15;
		
		// The label shows only this level's gold; the stored total is the saved gold plus that
		// amount.
		_RewardsText.text = "" + i_Rewards;
		i_Rewards += PlayerPrefs.GetInt(StaticVariables._sTotalGold);
		PlayerPrefs.SetInt(StaticVariables._sTotalGold, i_Rewards);
		
		int i_UserLevel = PlayerPrefs.GetInt(StaticVariables._sUserLevel);
		int i_UserCurLevelXPVal = PlayerPrefs.GetInt(StaticVariables._sUserLevelXPVal);
		i_UserCurLevelXPVal += i_XP;
		
		int i_ScoreVal = PlayerPrefs.GetInt("ScoreForLeaderboard_TT") + i_XP;
		
		PlayerPrefs.SetInt("ScoreForLeaderboard_TT", i_ScoreVal);
		
		// The running leaderboard total is submitted multiplied by ten, e.g. a stored 120 is sent
		// as "1200".
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SubmitScore, "" + (i_ScoreVal  * 10), null,
			eACHIEVEMENTS_STATE.None, eADS_STATE.None);
		
		int i_MaxValForCurLevel = 0;
		
		// The XP needed per level is picked from the level held before this gain and grows in
		// steps, from 50 below level 5 to 1000 from level 60 on.
		if(i_UserLevel < 5){
			i_MaxValForCurLevel = 50;
		}else if(i_UserLevel < 10){
			i_MaxValForCurLevel = 100;
		}else if(i_UserLevel < 20){
			i_MaxValForCurLevel = 250;
		}else if(i_UserLevel < 30){
			i_MaxValForCurLevel = 400;
		}else if(i_UserLevel < 40){
			i_MaxValForCurLevel = 600;
		}else if(i_UserLevel < 60){
			i_MaxValForCurLevel = 800;
		}else{
			i_MaxValForCurLevel = 1000;
		}
		
		// A level-up needs strictly more XP than the threshold, so exactly 50 at level 2 stays
		// unspent. Several levels can be gained at once at the same threshold, e.g. level 4 with
		// 100 XP becomes level 6 with 0 left. The level is capped at 100 and saved only when it
		// changes.
		if(i_UserCurLevelXPVal > i_MaxValForCurLevel){
			i_UserLevel += i_UserCurLevelXPVal / i_MaxValForCurLevel;
			i_UserCurLevelXPVal %= i_MaxValForCurLevel;
			
			if(i_UserLevel > 100){
				i_UserLevel = 100;
			}
			PlayerPrefs.SetInt(StaticVariables._sUserLevel, i_UserLevel);
		}
		PlayerPrefs.SetInt(StaticVariables._sUserLevelXPVal, i_UserCurLevelXPVal);
		
		//Share Fact..........
		
		StaticVariables._iShareSelectedCount = Random.Range(0, StaticVariables._sFactShareContent.Length);
		_FactToShare.text = "" + StaticVariables._sFactShareContent[StaticVariables._iShareSelectedCount];
		
		int i_ShareCountNo = PlayerPrefs.GetInt(StaticVariables._sFactShareCountNo);
		
		// Integer Random.Range excludes its upper bound, so the base is 10 to 34; each past share
		// adds 10, e.g. three shares give 40 to 64, and the offer is capped at 100.
		StaticVariables._iCoinForFactShare = Random.Range(10, 35) + (10 * i_ShareCountNo);
		
		if(StaticVariables._iCoinForFactShare > 100) StaticVariables._iCoinForFactShare = 100;
		
		_FactReward.text = "Share and Get " + StaticVariables._iCoinForFactShare + " Coins for FREE..!!";
		
		int i_CurrentUnlockedLevel = PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelStatus);
		// The next level unlocks only when the player beat the highest unlocked level and more
		// levels remain.
		if(StaticVariables._iCurrentLevelNo == i_CurrentUnlockedLevel && i_CurrentUnlockedLevel < StaticVariables._iTotalLevels){
			PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelStatus, i_CurrentUnlockedLevel + 1);
		}
		
		// Theme selection is flagged after every eighth level (8, 16, ...).
		if(StaticVariables._iCurrentLevelNo % 8 == 0){
			StaticVariables._bShowThemeSelection = true;
		}else{
			StaticVariables._bShowThemeSelection = false;
		}
	}
	
	void Awake(){
		// Awake runs once per component instance, so rewards are granted when the panel first
		// becomes active, not on later reactivations.
		SetRewardsAndXP();
		
		vec_iniPos = new Vector3[scr_SlideObjArray.Length];
		
		for(int i = 0; i < vec_iniPos.Length; i++){
			vec_iniPos[i] = scr_SlideObjArray[i].GetComponent<RectTransform>().anchoredPosition;
		}
		
		vec_iniBottomPos = scr_BottomBase.GetComponent<RectTransform>().anchoredPosition;
		vec_iniTopPos = scr_TopBase.GetComponent<RectTransform>().anchoredPosition;
	}

	public IEnumerator OnEntryAnimation(e_GAME_STATE mState, float f_iniDelay = 0f){
		
		for(int i= 0; i < _enableObj.Length; i++){
			_enableObj[i].SetActive(true);
		}
		
		for(int i= 0; i < g_ButtonScaleAniamtion.Length; i++){
			g_ButtonScaleAniamtion[i].GetComponent<RectTransform>().localScale = Vector3.zero;
		}
		
		yield return new WaitForSeconds(f_iniDelay);
		scr_BGFade.SetFadeValue(0.5f, 0f, 0f, 0.75f);
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_TopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_BottomPos);
		yield return new WaitForSeconds(0.5f);
		scr_FadeBase.SetFadeValue(0.5f, 0f, 0f, 1f);
		
		for(int i = 0; i < scr_SlideObjArray.Length; i++){
			scr_SlideObjArray[i].SetSlideValue(0.5f, 0f, vec_PosToMove[i]);
		}
		
		for(int i= 0; i < g_ButtonScaleAniamtion.Length; i++){
			iTween.ScaleTo(g_ButtonScaleAniamtion[i], iTween.Hash("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.3f);
		StaticVariables.mGameState = mState;
	}
	
	public IEnumerator OnExitAnimation(float f_iniDelay = 0f){
		
		yield return new WaitForSeconds(f_iniDelay);
		
		for(int i = 0; i < scr_SlideObjArray.Length; i++){
			scr_SlideObjArray[i].SetSlideValue(0.5f, 0f, vec_iniPos[i]);
		}
		
		yield return new WaitForSeconds(0.25f);
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_iniTopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_iniBottomPos);
		scr_BGFade.SetFadeValue(0.5f, 0f, 0.75f, 0f);
		
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		
		for(int i= 0; i < _enableObj.Length; i++){
			_enableObj[i].SetActive(false);
		}
		
	}
	
	public IEnumerator OnExitAnimationSceneChange(float f_iniDelay = 0f){
		
		yield return new WaitForSeconds(f_iniDelay);
		
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_MoveTopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_MoveBottomPos);
		
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
	}
	
	void OnDisable(){
	}
}
