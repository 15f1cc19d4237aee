/*
 * Animates a selection panel in and out by sliding UI pieces through SlideUI and scaling buttons
 * with iTween. Awake records each piece's starting anchored position. The entry coroutine shows
 * extra objects, zeroes the button scales, slides the top and bottom bases, then each slide object
 * and button in turn, and finally sets the menu state. The exit coroutine slides the bases back
 * and deactivates the panel. OnDisable then snaps every piece back to its recorded start, so the
 * next entry begins from there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentSelectionUIHandler : MonoBehaviour
{
#region SlideAnimation
	[Header("Slide UI:")]
	public SlideUI scr_TopBase;
	public SlideUI scr_BottomBase;
	public Vector3 vec_TopPos;
	public Vector3 vec_BottomPos;
	public Vector3 vec_iniTopPos;
	public Vector3 vec_iniBottomPos;
	public SlideUI[] scr_SlideObjArray;
	public Vector3[] vec_PosToMove;
	Vector3[] vec_iniPos;
#endregion

#region Other Animation
	[Header("Other Effects:")]
	public GameObject g_Title;
	public GameObject[] g_ButtonScaleAniamtion;
	[Space(10)]
	public GameObject[] g_EnableObj;

#endregion

	void Awake()
	{
		// vec_iniPos matches scr_SlideObjArray in length, and vec_PosToMove is indexed by the same
		// loop in the entry animation, so it must be at least as long.
		vec_iniPos = new Vector3[scr_SlideObjArray.Length];

		for(int i=0;i<vec_iniPos.Length;i++)
		{
			vec_iniPos[i] = scr_SlideObjArray[i].GetComponent<RectTransform>().anchoredPosition;
		}

		vec_iniBottomPos = scr_BottomBase.GetComponent<RectTransform>().anchoredPosition;
		vec_iniTopPos = scr_TopBase.GetComponent<RectTransform>().anchoredPosition;
	}

	public IEnumerator OnEntryAnimation(e_MENU_STATE mState,float f_iniDelay = 0f)
	{
		for(int i=0;i<g_EnableObj.Length;i++)
		{
			g_EnableObj[i].SetActive(true);
		}

		for(int i=0;i<g_ButtonScaleAniamtion.Length;i++)
		{
			g_ButtonScaleAniamtion[i].GetComponent<RectTransform>().localScale = Vector3.zero;
		}

		// With no initial delay, three slide objects and four buttons, the menu state changes
		// after 0.5 + 0.3 + 0.4 + 0.3 = 1.5 seconds.
		yield return new WaitForSeconds(f_iniDelay);

		scr_TopBase.SetSlideValue(0.5f,0f,vec_TopPos);
		scr_BottomBase.SetSlideValue(0.5f,0f,vec_BottomPos);

		yield return new WaitForSeconds(0.5f);

		for(int i=0;i<scr_SlideObjArray.Length;i++)
		{
			scr_SlideObjArray[i].SetSlideValue(0.5f,0f,vec_PosToMove[i]);

			yield return new WaitForSeconds(0.1f);
		}


		for(int i=0;i<g_ButtonScaleAniamtion.Length;i++)
		{
			iTween.ScaleTo(g_ButtonScaleAniamtion[i],iTween.Hash("scale",new Vector3(1f,1f,1f), "time", 1f,"easetype",iTween.EaseType.easeOutElastic));

			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.3f);

		// The menu state is set only after every animation step has been started, so code waiting
		// on it sees the change at the end.
		StaticVariables.mMenuState = mState;
	}

	public IEnumerator OnExitAnimation(float f_iniDelay = 0f)
	{
		yield return new WaitForSeconds(f_iniDelay);

		scr_TopBase.SetSlideValue(0.5f,0f,vec_iniTopPos);
		scr_BottomBase.SetSlideValue(0.5f,0f,vec_iniBottomPos);

		yield return new WaitForSeconds(0.6f);

		// Deactivating the panel runs OnDisable, which restores every recorded position.
		this.gameObject.SetActive(false);

		for(int i=0;i<g_EnableObj.Length;i++)
		{
			g_EnableObj[i].SetActive(false);
		}
	}

	void OnDisable()
	{
		for(int i=0;i<scr_SlideObjArray.Length;i++)
		{
			scr_SlideObjArray[i].GetComponent<RectTransform>().anchoredPosition = vec_iniPos[i];
		}

		// Only the two bases are null-checked here; every slide object is assumed present.
		if(scr_TopBase)
		scr_TopBase.GetComponent<RectTransform>().anchoredPosition = vec_iniTopPos;

		if(scr_BottomBase)
		scr_BottomBase.GetComponent<RectTransform>().anchoredPosition = vec_iniBottomPos;
	}
}
