// "MenuScene": the menu's pages and popups under MenuPageHandler (inactive until it opens them),
// the country codes, and the background rally of Animation_Ball between the two animated bats.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	[Scene("MenuScene")]
	static void MenuScene()
	{
		GameObject root = Obj("MenuPageHandler");
		MenuPageHandler h = root.AddComponent<MenuPageHandler>();
		Transform r = root.transform;

		// The menu page: user panel, coins, level; the player figures fade in with their flags.
		GameObject menu = Obj("g_Menu", r, active: false);
		MenuPageUIHandler mu = menu.AddComponent<MenuPageUIHandler>();
		mu.scr_SlideObjArray = new SlideUI[4];
		mu.vec_PosToMove = new Vector3[4];
		for (int i = 0; i < 4; i++) { mu.scr_SlideObjArray[i] = Part<SlideUI>("MenuPanel" + i, menu.transform); mu.scr_SlideObjArray[i].transform.localPosition = new Vector3(-900, 100 - 80 * i, 0); mu.vec_PosToMove[i] = new Vector3(-500, 100 - 80 * i, 0); }
		Transform user = mu.scr_SlideObjArray[0].transform, coins = mu.scr_SlideObjArray[1].transform, level = mu.scr_SlideObjArray[2].transform;
		h.txt_MenuUserName = Part<Text>("UserName", user);
		h.txt_MenuUserCountry = Part<Text>("UserCountryCode", user);
		h.img_UserCountryFlag = Part<Image>("UserCountryFlag", user);
		h.txt_Coins = Part<Text>("Coins", coins);
		h.txt_UserLevel = Part<Text>("UserLevel", level);
		h.img_LevelProgressBar = Part<Image>("LevelProgressBar", level);
		h.img_PlusButton = Part<Image>("PlusButton", coins);
		h._SignInBtn = ButtonObj("SignInBtn", mu.scr_SlideObjArray[3].transform, "");
		h.img_SinglePlayerFlag = Part<Image>("SinglePlayerFlag", menu.transform);
		h.img_MultiplayerPlayerFlag = Part<Image>("MultiplayerPlayerFlag", menu.transform);
		mu._SinglePlayerObjs = new[] { Obj("SinglePlayer", menu.transform), h.img_SinglePlayerFlag.gameObject };
		mu._MultiplayerPlayerObjs = new[] { Obj("MultiPlayer", menu.transform), h.img_MultiplayerPlayerFlag.gameObject };
		h.img_SinglePlayerFlag.gameObject.AddComponent<SlideUI>();
		h.img_MultiplayerPlayerFlag.gameObject.AddComponent<SlideUI>();
		mu.g_ButtonScaleAniamtion = System.Array.ConvertAll(new[] { "Play", "Settings", "Store", "Shop", "MoreGames" }, b => ButtonObj(b + "Btn", menu.transform, b));
		Bases(Fill(mu).scr_TopBase, mu.scr_BottomBase);
		h.g_Menu = menu;

		// Settings, store and shop.
		h.g_Settings = Page<SettingsPageUIHandler>("g_Settings", r, 2, "SoundBtn", "MoreGamesBtn", "PromoButton", "BackBtn");
		h.PromoButton = h.g_Settings.transform.Find("PromoButton").gameObject;
		h.g_Store = Page<SettingsPageUIHandler>("g_Store", r, 2, "MoreGamesBtn", "BackBtn");
		h.g_Shop = Page<SettingsPageUIHandler>("g_Shop", r, 2, "MoreGamesBtn", "BackBtn");

		// The popups: tutorial, user name (field and Done), country (list with its scrollbar, Done).
		h.g_TutPopUp = Page<MenuPopUpEffects>("g_TutPopUp", r, 1, "OkBtn");
		h.g_UserNamePopUp = Page<MenuPopUpEffects>("g_UserNamePopUp", r, 1, "DoneBtn");
		h.ip_UserNameField = Part<InputField>("UserNameField", h.g_UserNamePopUp.transform);
		h.btn_UserNameDone = h.g_UserNamePopUp.transform.Find("DoneBtn").gameObject;
		h.g_UserCountryPopUp = Page<MenuPopUpEffects>("g_UserCountryPopUp", r, 1, "DoneBtn");
		h.dp_UserCountryField = Part<Dropdown>("UserCountryField", h.g_UserCountryPopUp.transform);
		Part<Scrollbar>("Scrollbar", h.dp_UserCountryField.transform);
		h.btn_UserCountryDone = h.g_UserCountryPopUp.transform.Find("DoneBtn").gameObject;

		h._FadeObj = Part<Image>("Fade", r);
		h._FadeObj.color = Color.black;
		Fill(h);

		Obj("CountryID").AddComponent<CountryID>()._scountryCode = (string[])CountryCodes.Clone();

		// The rally: the bats stand 6.93 apart beyond the table's ends; a return (vy 3, vz 9) lands
		// once on the far half and meets the other bat, at alternating heights.
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 3, -8);
		GameObject table = Obj("Table");
		table.transform.position = new Vector3(0, -0.05f, 0);
		table.AddComponent<BoxCollider>().size = new Vector3(3, 0.1f, 6.4f);
		GameObject top = Obj("TopCollider");
		top.transform.position = new Vector3(0, 0.01f, 0);
		BoxCollider tc = top.AddComponent<BoxCollider>();
		tc.size = new Vector3(3, 0.06f, 6.4f);
		tc.isTrigger = true;
		Obj("BallShadow").transform.position = new Vector3(0, 0.005f, -3.3f);
		Bat<AnimationScript_Plr>("TennisBatAnim", -3.675f);
		Bat<AnimationScript_AI>("TennisBat_AIAnim", 3.675f);
		GameObject ball = Obj("BallTennisAnim");
		ball.transform.position = new Vector3(0, 0.4f, -3.3f);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.1f;
		Animation_Ball ab = ball.AddComponent<Animation_Ball>();
		// The effects' prefabs (missing art) are active, kept out of play under an inactive holder.
		Transform prefabs = Obj("Prefabs", active: false).transform;
		ab.StepParticle = Obj("StepParticle", prefabs);
		ab.BallStepRing = Obj("BallStepRing", prefabs);
		ab.BatWave = Obj("BatWave", prefabs);
	}

	static void Bat<T>(string name, float z) where T : Component
	{
		GameObject bat = Obj(name);
		bat.transform.position = new Vector3(0, 0.4f, z);
		bat.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1, 0.2f);
		bat.AddComponent<T>();
	}

	/// <summary>A page or popup animated as TournamentSelectionUIHandler: inactive, its bases and
	/// panels sliding in, its buttons popping in.</summary>
	static GameObject Page<T>(string name, Transform parent, int panels, params string[] buttons) where T : TournamentSelectionUIHandler
	{
		GameObject p = Obj(name, parent, active: false);
		T u = p.AddComponent<T>();
		u.scr_SlideObjArray = new SlideUI[panels];
		u.vec_PosToMove = new Vector3[panels];
		for (int i = 0; i < panels; i++) { u.scr_SlideObjArray[i] = Part<SlideUI>("Panel" + i, p.transform); u.scr_SlideObjArray[i].transform.localPosition = new Vector3(900, -100 * i, 0); u.vec_PosToMove[i] = new Vector3(0, -100 * i, 0); }
		u.g_ButtonScaleAniamtion = System.Array.ConvertAll(buttons, b => ButtonObj(b, p.transform, b.Replace("Btn", "").Replace("Button", "")));
		Bases(Fill(u).scr_TopBase, u.scr_BottomBase);
		return p;
	}

	/// <summary>The top and bottom bars start off screen; the pages slide them to the middle.</summary>
	static void Bases(SlideUI top, SlideUI bottom)
	{
		top.transform.localPosition = new Vector3(0, 460, 0);
		bottom.transform.localPosition = new Vector3(0, -460, 0);
	}
}
