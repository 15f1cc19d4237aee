// Stand-in for NGUI's UISlider widget: only its value (0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
