// Stand-in for the engine's UI widgets (UnityEngine.UI): state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Scrollbar : Selectable
	{
		public float value;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class Dropdown : Selectable
	{
		int selected;
		public List<OptionData> options = new List<OptionData>();

		/// <summary>Ignored while there are no options, else held within them, as the widget does.</summary>
		public int value
		{
			get => selected;
			set { if (options.Count > 0) selected = Mathf.Clamp(value, 0, options.Count - 1); }
		}

		public void AddOptions(List<OptionData> list) => options.AddRange(list);

		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}
	}
}
