// "LevelSelection": the tournament page (TournamentSelectionUIHandler with its bases, panels and
// buttons); nothing in src/ starts its animation in this version, so it stays as the scene holds it.
// "BatSelectionScene": the bat cards (BatConfigeration).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	[Scene("LevelSelection")]
	static void LevelSelection()
	{
		Transform canvas = Obj("Canvas").transform;
		// The false last argument makes the background start inactive; g_EnableObj holds it for
		// the page script.
		GameObject bg = Obj("TournamentBackground", canvas, null, false);
		bg.AddComponent<Image>();
		// Both bases start off screen at y 500 and -500, and their target positions are 300 and
		// -300.
		TournamentSelectionUIHandler page = Obj("TournamentPage", canvas).AddComponent<TournamentSelectionUIHandler>();
		page.scr_TopBase = Slider("TopBase", page.transform, new Vector2(0, 500));
		page.scr_BottomBase = Slider("BottomBase", page.transform, new Vector2(0, -500));
		page.vec_TopPos = new Vector3(0, 300, 0);
		page.vec_BottomPos = new Vector3(0, -300, 0);
		// n sizes both arrays, which run in parallel: panel i is paired with position i.
		int n = 5;
		page.scr_SlideObjArray = new SlideUI[n];
		page.vec_PosToMove = new Vector3[n];
		for (int i = 0; i < n; i++)
		{
			// Every panel starts at x 1500, and its own entry in vec_PosToMove is -400 + 200 * i,
			// which gives -400, -200, 0, 200 and 400 for the five panels.
			page.scr_SlideObjArray[i] = Slider("TournamentPanel" + (i + 1), page.transform, new Vector2(1500, 0));
			Part<Text>("Text", page.scr_SlideObjArray[i].transform).text = "Tournament " + (i + 1);
			page.vec_PosToMove[i] = new Vector3(-400 + 200 * i, 0, 0);
		}
		page.g_Title = Part<Text>("TournamentTitle", page.transform).gameObject;
		page.g_Title.GetComponent<Text>().text = "SELECT TOURNAMENT";
		page.g_ButtonScaleAniamtion = new[] { ButtonObj("TournamentBackButton", page.transform, "BACK"), ButtonObj("TournamentPlayButton", page.transform, "PLAY") };
		page.g_EnableObj = new[] { bg };
	}

	/// <summary>
	/// SlideUI reads a slide's start at its first update, so the anchoredPosition set here is where
	/// the first slide begins.
	/// </summary>
	static SlideUI Slider(string name, Transform parent, Vector2 at)
	{
		SlideUI s = Part<SlideUI>(name, parent);
		s.gameObject.AddComponent<Image>();
		s.GetComponent<RectTransform>().anchoredPosition = at;
		return s;
	}

	[Scene("BatSelectionScene")]
	static void BatSelectionScene()
	{
		Transform canvas = Obj("Canvas").transform;
		// The number of colours sets the number of cards, one card per colour.
		Color[] colours = { new Color(1f, 0.8f, 0.2f), new Color(0.3f, 0.6f, 1f), new Color(0.9f, 0.2f, 0.2f) };
		for (int i = 0; i < colours.Length; i++)
		{
			BatConfigeration card = Obj("BatCard" + (i + 1), canvas).AddComponent<BatConfigeration>();
			card.gameObject.AddComponent<Image>().color = colours[i];
			card.BoarderImage = Part<Image>("Border", card.transform);
			card.BatImage = Part<Image>("Bat", card.transform);
			card.TextImage = Part<Image>("TextBack", card.transform);
			card._TitleTxt = Part<Text>("Title", card.transform);
			card._TitleTxt.text = "BAT " + (i + 1);
			card.MYNAME = Part<Text>("Name", card.transform);
			// MyName and the Name label get the same string, so the first card shows "Bat 1".
			card.MyName = card.MYNAME.text = "Bat " + (i + 1);
			// The stats grow linearly with i: the first card has grip 3, weight 4 and efficiency
			// 2, and the third has 7, 6 and 8.
			card.mfGrip = 3 + 2 * i;
			card.mfWeight = 4 + i;
			card.mfEfficiancy = 2 + 3 * i;
		}
	}
}
