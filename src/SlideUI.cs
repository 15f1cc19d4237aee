using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides a UI object to a position and fades its Image, each with an iTween value from 'from' to
/// 'to' sent to an update method on this object.
/// </summary>
public class SlideUI : MonoBehaviour {

	Vector3 vec_StartPos;
	Vector3 vec_TargetPos;
	bool mb_SlideStarted;

	/// <summary>
	/// Slides anchoredPosition to position over time seconds, after delay. The start is read at
	/// the first update, so a slide queued with a delay starts from wherever the object is then.
	/// </summary>
	public void SetSlideValue (float time, float delay, Vector3 position)
	{
		vec_TargetPos = position;
		mb_SlideStarted = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f,
												"to", 1f,
												"time", time,
												"delay", delay,
												"easetype", iTween.EaseType.linear,
												"onupdate", "OnSlideValChange",
												"onupdatetarget", gameObject));
	}

	void OnSlideValChange (float _Val)
	{
		RectTransform rect = GetComponent<RectTransform>();
		if(!mb_SlideStarted)
		{
			vec_StartPos = rect.anchoredPosition;
			mb_SlideStarted = true;
		}
		rect.anchoredPosition = Vector3.Lerp(vec_StartPos, vec_TargetPos, _Val);
	}

	/// <summary>
	/// Fades the Image's alpha from 'from' to 'to' over time seconds, after delay.
	/// </summary>
	public void SetFadeValue (float time, float delay, float from, float to)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", from,
												"to", to,
												"time", time,
												"delay", delay,
												"easetype", iTween.EaseType.linear,
												"onupdate", "OnFadeValChange",
												"onupdatetarget", gameObject));
	}

	void OnFadeValChange (float _Val)
	{
		Image img = GetComponent<Image>();
		if(img == null)
		{
			return;
		}
		Color col = img.color;
		col.a = _Val;
		img.color = col;
	}
}
