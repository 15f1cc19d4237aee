/*
 * Plays the menu page's entry and exit animations as coroutines started by MenuPageHandler. Awake
 * records the starting anchored positions of the top and bottom bases and of every slide object,
 * so the exit can slide them back. Entry slides the bases in, then each object with 0.1 s
 * staggers, pops the buttons up from zero scale and brings in the single and multiplayer groups.
 * Only after a final 2 s wait does it set StaticVariables.mMenuState to the given state, which
 * lets MenuPageHandler accept clicks again. Exit reverses the motion and deactivates this object
 * after 0.6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuPageUIHandler : MonoBehaviour {

    [HeaderAttribute("Slide UI:")]
    public SlideUI scr_TopBase;
    public SlideUI scr_BottomBase;
    public Vector3 vec_TopPos;
    public Vector3 vec_BottomPos;
    public Vector3 vec_iniTopPos;
    public Vector3 vec_iniBottomPos;

    public GameObject[] _SinglePlayerObjs;
    public GameObject[] _MultiplayerPlayerObjs;

    public SlideUI[] scr_SlideObjArray;
    /// <summary>
    /// Indexed in step with scr_SlideObjArray, so it needs at least as many entries.
    /// </summary>
    public Vector3[] vec_PosToMove;
    Vector3[] vec_iniPos;

    [HeaderAttribute("Other Effects:")]
    public GameObject[] g_ButtonScaleAniamtion;
    public GameObject[] g_EnableObj;

    void Awake()
    {
        // Taken once in Awake, so these are the layout positions from before any animation moved
        // them.
        vec_iniPos = new Vector3[scr_SlideObjArray.Length];
        for (int i = 0; i < vec_iniPos.Length; i++)
        {
            vec_iniPos[i] = scr_SlideObjArray[i].GetComponent<RectTransform>().anchoredPosition;
        }
        vec_iniBottomPos = scr_BottomBase.GetComponent<RectTransform>().anchoredPosition;
        vec_iniTopPos = scr_TopBase.GetComponent<RectTransform>().anchoredPosition;
    }
    public IEnumerator OnEntryAnimation(e_MENU_STATE mState, float f_iniDelay = 0)
    {
        for (int i = 0; i < g_EnableObj.Length; i++)
        {
            g_EnableObj[i].SetActive(true);
        }
        for (int i = 0; i < g_ButtonScaleAniamtion.Length; i++)
        {
            // Button scales are zeroed on every entry because the exit leaves them unchanged.
            g_ButtonScaleAniamtion[i].GetComponent<RectTransform>().localScale = Vector3.zero;
        }
        yield return new WaitForSeconds(f_iniDelay);
        scr_TopBase.SetSlideValue(0.5f, 0, vec_TopPos);
        scr_BottomBase.SetSlideValue(0.5f, 0, vec_BottomPos);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < scr_SlideObjArray.Length; i++)
        {
            scr_SlideObjArray[i].SetSlideValue(0.5f, 0, vec_PosToMove[i]);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < g_ButtonScaleAniamtion.Length; i++)
        {
            iTween.ScaleTo(g_ButtonScaleAniamtion[i], iTween.Hash("scale", Vector3.one, "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < _SinglePlayerObjs.Length; i++)
        {
            // Element 0 of each group is scaled and turned with iTween, and the rest need a
            // SlideUI and fade in. The multiplayer element uses scale (-1, 1, 1) and the opposite
            // turn, a mirror image of the single player one.
            if (i != 0)
            {
                _SinglePlayerObjs[i].GetComponent<SlideUI>().SetFadeValue(0.5f, 0, 0f, 1f);
            }
            else
            {
                iTween.ScaleTo(_SinglePlayerObjs[i], iTween.Hash("scale", Vector3.one, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
                iTween.RotateTo(_SinglePlayerObjs[i], iTween.Hash("y", -15, "time", 2f, "easetype", iTween.EaseType.easeOutBack));

            }
        }
        for (int i = 0; i < _MultiplayerPlayerObjs.Length; i++)
        {
            if (i != 0)
            {
                _MultiplayerPlayerObjs[i].GetComponent<SlideUI>().SetFadeValue(0.5f, 0, 0f, 1f);
            }
            else
            {
                iTween.ScaleTo(_MultiplayerPlayerObjs[i], iTween.Hash("scale", new Vector3(-1, 1, 1), "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
                iTween.RotateTo(_MultiplayerPlayerObjs[i], iTween.Hash("y", 15, "time", 2f, "easetype", iTween.EaseType.easeOutBack));

            }
        }
        // Clicks on the page stay ignored until this state is set.
        yield return new WaitForSeconds(2f);
        StaticVariables.mMenuState = mState;
    }
    public IEnumerator OnExitAnimation(float f_iniDelay = 0)
    {
        yield return new WaitForSeconds(f_iniDelay);
        for (int i = 0; i < _SinglePlayerObjs.Length; i++)
        {
            if (i != 0)
            {
                _SinglePlayerObjs[i].GetComponent<SlideUI>().SetFadeValue(0.5f, 0, 1, 0f);
            }
            else
            {
                iTween.ScaleTo(_SinglePlayerObjs[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                iTween.RotateTo(_SinglePlayerObjs[i], iTween.Hash("y", 70, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));

            }
        }
        for (int i = 0; i < _MultiplayerPlayerObjs.Length; i++)
        {
            if (i != 0)
            {
                _MultiplayerPlayerObjs[i].GetComponent<SlideUI>().SetFadeValue(0.5f, 0, 1, 0f);
            }
            else
            {
                iTween.ScaleTo(_MultiplayerPlayerObjs[i], iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                iTween.RotateTo(_MultiplayerPlayerObjs[i], iTween.Hash("y", -65, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));

            }
        }
        scr_TopBase.SetSlideValue(0.5f, 0, vec_iniTopPos);
        scr_BottomBase.SetSlideValue(0.5f, 0, vec_iniBottomPos);
        for (int i = 0; i < scr_SlideObjArray.Length; i++)
        {
            scr_SlideObjArray[i].SetSlideValue(0.5f, 0, vec_iniPos[i]);
        }
        // Waits past the slides started above before hiding the page and the extra objects that
        // entry enabled.
        yield return new WaitForSeconds(0.6f);
        this.gameObject.SetActive(false);
        for (int i = 0; i < g_EnableObj.Length; i++)
        {
            g_EnableObj[i].SetActive(false);
        }
    }
}
