// Stand-in for the effects pack's FxCycle: shows one child effect at a time, cycling.
using UnityEngine;

public class FxCycle : MonoBehaviour
{
	public int current;

	public void NextEffect()
	{
		int count = transform.childCount;
		if (count == 0) return;
		current = (current + 1) % count;
		for (int i = 0; i < count; i++)
			transform.GetChild(i).gameObject.SetActive(i == current);
	}
}
