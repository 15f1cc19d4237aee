// "Gameplay_Stadium 1", the match screens: UIHandler with the players' details, the fade overlay,
// the title and the four pages (start, pause, level complete, level failed), inactive at start.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void StadiumScreens()
	{
		GameObject ui = Obj("UIHandler");
		UIHandler handler = ui.AddComponent<UIHandler>();
		GamePlayUIPlayerDetails details = ui.AddComponent<GamePlayUIPlayerDetails>();
		handler.g_GameStart = MatchPage<GameStartUIHandler>("GameStartPage", ui.transform, "Start", "Back", "MoreGames");
		handler.g_PauseUI = MatchPage<PauseUIHandler>("PausePage", ui.transform, "Resume", "Retry", "Home", "Sounds", "MoreGames");
		handler.g_LCUI = MatchPage<LevelCompleteUIHandler>("LevelCompletePage", ui.transform, "Next", "Retry", "Home", "Share", "FBLike", "MoreGames");
		handler.g_LFUI = MatchPage<LevelFailedUIHandler>("LevelFailedPage", ui.transform, "Retry", "Home", "MoreGames");
		handler._FadeObj = Part<Image>("Fade", ui.transform);
		handler._FadeObj.color = new Color(0, 0, 0, 0.75f);
		handler._BaseTitle = Part<Image>("BaseTitle", ui.transform);
		handler._ExtraTitle = Part<Image>("ExtraTitle", ui.transform);
		// SetTitle picks _title[0..2] for pause, win and loss, _title[tournament + 2] for the start.
		handler._title = Placeholders<Sprite>("Title", StaticVariables._iTotalTournamentNo + 3);
		// The rewarded video for energy, which AdvertisementTest also serves in this scene.
		Obj("FreeEnergy", ui.transform).AddComponent<AdvertisementTest>();
		// Each name, flag and score on the page that shows it (_Lc.., _Lf.., pause: _Pause.. and the sets).
		foreach (FieldInfo f in typeof(GamePlayUIPlayerDetails).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			string n = f.Name;
			GameObject page = n.StartsWith("_Lc") ? handler.g_LCUI : n.StartsWith("_Lf") ? handler.g_LFUI
				: n.StartsWith("_Pause") || n.Contains("Set") ? handler.g_PauseUI : handler.g_GameStart;
			f.SetValue(details, Obj(n, page.transform).AddComponent(f.FieldType));
		}
	}

	/// <summary>A page: top and bottom bars that slide in from off screen, the faded base and
	/// background, and its buttons (on the bottom bar) that scale in.</summary>
	static GameObject MatchPage<T>(string name, Transform parent, params string[] buttons) where T : MonoBehaviour
	{
		GameObject page = Obj(name, parent, active: false);
		T script = page.AddComponent<T>();
		SlideUI top = Part<SlideUI>("TopBase", page.transform), bottom = Part<SlideUI>("BottomBase", page.transform);
		top.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 500);
		bottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -500);
		void Set(string field, object value) => typeof(T).GetField(field).SetValue(script, value);
		Set("scr_TopBase", top); Set("scr_BottomBase", bottom);
		Set("vec_TopPos", new Vector3(0, 150, 0)); Set("vec_BottomPos", new Vector3(0, -150, 0));
		Set("vec_MoveTopPos", new Vector3(0, 900, 0)); Set("vec_MoveBottomPos", new Vector3(0, -900, 0));
		// The start and pause pages never fade their background in (only out, from 1): it is held at 1.
		foreach (string fade in new[] { "scr_FadeBase", "scr_BGFade" })
		{
			SlideUI s = Part<SlideUI>(fade.Substring(4), page.transform);
			s.gameObject.AddComponent<Image>().color = new Color(0, 0, 0, fade == "scr_BGFade" && script is GameStartUIHandler ? 1 : 0);
			Set(fade, s);
		}
		GameObject[] b = new GameObject[buttons.Length];
		for (int i = 0; i < b.Length; i++) b[i] = ButtonObj(buttons[i] + "Button", bottom.transform, buttons[i]);
		Set("g_ButtonScaleAniamtion", b);
		Fill(script);
		return page;
	}
}
