using UnityEngine;
using System.Collections;

/// <summary>
/// The pause page: the start page's animations, plus the exit used when leaving the scene.
/// </summary>
public class PauseUIHandler : GameStartUIHandler
{
	public IEnumerator OnExitAnimationSceneChange(float f_iniDelay = 0f){
		
		yield return new WaitForSeconds(f_iniDelay);
		
		scr_TopBase.SetSlideValue(0.5f, 0f, vec_MoveTopPos);
		scr_BottomBase.SetSlideValue(0.5f, 0f, vec_MoveBottomPos);
		
		yield return new WaitForSeconds(0.6f);
		gameObject.SetActive(false);
	}
}
