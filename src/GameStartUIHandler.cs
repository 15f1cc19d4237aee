/*
 * Drives the intro panel's show and hide sequences as coroutines. Awake records where the top bar,
 * bottom bar and each slide element start, so later exits can return them there. OnEntryAnimation
 * slides the bars in, fades the content, moves elements to their targets and pops the buttons in
 * one after another, then sets the game state. OnExitAnimation reverses the elements and sends the
 * bars to the separate move positions, while OnExitAnimationBack only returns the bars to where
 * they started. Each exit deactivates the panel.
 */
using UnityEngine;
using System.Collections;

public class GameStartUIHandler : MonoBehaviour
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
	
	public SlideUI scr_FadeBase;
	public SlideUI scr_BGFade;
	
	public GameObject[] _enableObj;
	
	void Awake(){
		
		// Positions are read here, before any animation runs, so they are the layout positions;
		// any Inspector values in vec_iniTopPos and vec_iniBottomPos are overwritten.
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
		
		// Buttons start at zero scale so the elastic scale-to-one below makes them pop in.
		for(int i= 0; i < g_ButtonScaleAniamtion.Length; i++){
			g_ButtonScaleAniamtion[i].GetComponent<RectTransform>().localScale = Vector3.zero;
		}
		
		yield return new WaitForSeconds(f_iniDelay);
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_TopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_BottomPos);
		yield return new WaitForSeconds(0.5f);
		scr_FadeBase.SetFadeValue(0.5f, 0f, 0f, 1f);
		
		for(int i = 0; i < scr_SlideObjArray.Length; i++){
			// vec_PosToMove is indexed in step with scr_SlideObjArray, so it needs at least as
			// many entries.
			scr_SlideObjArray[i].SetSlideValue(0.5f, 0f, vec_PosToMove[i]);
		}
		
		for(int i= 0; i < g_ButtonScaleAniamtion.Length; i++){
			iTween.ScaleTo(g_ButtonScaleAniamtion[i], iTween.Hash("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
			yield return new WaitForSeconds(0.1f);
		}
		
		// The game state changes only after the whole sequence: with three buttons that is 0.5 + 3
		// × 0.1 + 0.3 = 1.1 s after the initial delay.
		yield return new WaitForSeconds(0.3f);
		StaticVariables.mGameState = mState;
		
	}
	
	public IEnumerator OnExitAnimation(float f_iniDelay = 0f){
		
		yield return new WaitForSeconds(f_iniDelay);
		
		for(int i= 0; i < g_ButtonScaleAniamtion.Length; i++){
			iTween.ScaleTo(g_ButtonScaleAniamtion[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInElastic));
			yield return new WaitForSeconds(0.1f);
		}
		
		for(int i = 0; i < scr_SlideObjArray.Length; i++){
			scr_SlideObjArray[i].SetSlideValue(0.5f, 0f, vec_iniPos[i]);
		}
		
		scr_FadeBase.SetFadeValue(0.5f, 0f, 1f, 0f);
		
		yield return new WaitForSeconds(0.25f);
		// The bars leave toward vec_MoveTopPos and vec_MoveBottomPos, not their starting
		// positions; OnExitAnimationBack is the variant that sends them back.
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_MoveTopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_MoveBottomPos);
		scr_BGFade.SetFadeValue(0.5f, 0f, 1f, 0f);
		
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		
		for(int i= 0; i < _enableObj.Length; i++){
			_enableObj[i].SetActive(false);
		}
	}
	
	public IEnumerator OnExitAnimationBack(float f_iniDelay = 0f){
		
		yield return new WaitForSeconds(f_iniDelay);
		
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_iniTopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_iniBottomPos);
		
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
		
		for(int i= 0; i < _enableObj.Length; i++){
			_enableObj[i].SetActive(false);
		}
	}
	
	void OnDisable(){
	}
}
