// Stand-in for NGUI's UISprite widget: only its fill amount (0..1).
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
}
