// Stand-in for NGUI's UILabel widget: only the text the scripts set.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
