/*
 * Exercises the menu scene, including the first-run tutorial, the name and country popups, and the
 * main menu with its settings, store and shop pages. It also covers sign-in, the path to level
 * selection and the background rally animation. Input reaches the MenuPageHandler object as
 * OnButtonClick messages or as SendMessage calls to its handlers. Results are read from that
 * handler's fields, the menu state static and PlayerPrefs. The prefs present decide the first
 * screen: without TT_Tutorial the tutorial opens, without ShowMenuPage the name popup opens, and
 * with both set the menu opens.
 */
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static MenuPageHandler H => MenuPageHandler.Instance;
	static e_MENU_STATE State => StaticVariables.mMenuState;
	static void Tap(string b) => Kit.Find("MenuPageHandler").SendMessage("OnButtonClick", b);
	/// <summary>
	/// Calls any handler on the menu object by name with one argument, the way its input fields and
	/// dropdown would.
	/// </summary>
	static void Call(string m, object v = null) => Kit.Find("MenuPageHandler").SendMessage(m, v);
	/// <summary>
	/// Counts live objects by name; spawned effects appear as "Name(Clone)".
	/// </summary>
	static int Count(string name) => Engine.Objects.Count(g => g.name == name);

	// A returning player (tutorial done, name and country chosen) at the menu once it takes input.
	static void Menu(int country = 2, string name = "Ann")
	{
		Kit.Fresh();
		PlayerPrefs.SetString("TT_Tutorial", "true");
		PlayerPrefs.SetInt("ShowMenuPage", 1);
		PlayerPrefs.SetInt(StaticVariables._sUserCountry, country);
		PlayerPrefs.SetString(StaticVariables._sUserName, name);
		// The menu state turns Menu between 4.0 and 4.4 s after the load; before that taps are
		// ignored.
		Kit.Run(4.4f);
		Assert.Equal(e_MENU_STATE.Menu, State);
	}

	static void AssertButton(GameObject b, bool on)
	{
		// An enabled button shows at alpha 1 on its image and label, a disabled one at 0.5.
		float a = on ? 1 : 0.5f;
		Assert.Equal(on, b.GetComponent<Button>().interactable);
		Assert.Equal(a, b.GetComponent<Image>().color.a);
		Assert.Equal(a, b.transform.GetChild(0).GetComponent<Text>().color.a);
	}

	[Fact]
	public void StartLoadsTheMenuWithTheKeptManagersAndItsTrack()
	{
		Kit.Fresh();
		Kit.Run(0.1f);
		Assert.Equal("MenuScene", Engine.ActiveScene);
		Assert.True(UserDetails.Instance && SoundManager.Insatnce && ExternalInterfaceHandler.Instance && AdsManager.Instance
			&& PlayGameServicesHandler.Instance && AchievementsHandler.Instance && H);
		AudioSource bg = SoundManager.Insatnce._BGSource;
		// The background track is played once, the MAIN_MENU clip.
		Assert.Equal(new[] { SoundManager.Insatnce._BGClips[(int)BG_SOUNDS.MAIN_MENU] }, bg.played);
		Assert.Equal(ReachedPage.Menu, AdsManager.Instance.mReachedPage);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstRunOpensTheTutorialWhoseOkTakesEffectAfterItsAnimation()
	{
		Kit.Fresh();
		Kit.Run(0.1f);
		Assert.True(H.g_TutPopUp.activeSelf);
		Assert.False(H.g_Menu.activeSelf || H.g_UserNamePopUp.activeSelf);
		Tap("Ok");
		Kit.Run(0.1f);
		// Ok before the popup's animation ends is not taken: the target stays MenuScene.
		Assert.Equal("MenuScene", StaticVariables._sSceneToLoad);
		Kit.Run(1f);
		Assert.Equal(e_MENU_STATE.TutPopUp, State);
		Tap("Ok");
		// After 1.1 s the state is TutPopUp, and Ok then sets FinalTutorial, which loads within
		// 0.1 s.
		Assert.Equal("FinalTutorial", StaticVariables._sSceneToLoad);
		Kit.Run(0.1f);
		Assert.Equal("FinalTutorial", Engine.ActiveScene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NamePopupSavesEveryEditAndEnablesDoneOnlyForANameThenAsksTheCountry()
	{
		Kit.Fresh();
		PlayerPrefs.SetString("TT_Tutorial", "true");
		Kit.Run(0.1f);
		// With the tutorial done but no ShowMenuPage, the name popup opens first with Done
		// disabled.
		Assert.True(H.g_UserNamePopUp.activeSelf);
		AssertButton(H.btn_UserNameDone, false);
		Call("OnCompleteEnteringName", "Bob");
		AssertButton(H.btn_UserNameDone, true);
		Call("OnCompleteEnteringName", "");
		Assert.True(PlayerPrefs.HasKey(StaticVariables._sUserName));
		// An empty name is still stored as "", so the key exists, and Done turns off again.
		Assert.Equal("", PlayerPrefs.GetString(StaticVariables._sUserName));
		AssertButton(H.btn_UserNameDone, false);
		Call("OnCompleteEnteringName", "Ann");
		Assert.Equal("Ann", PlayerPrefs.GetString(StaticVariables._sUserName));
		Kit.Run(1.5f);
		Assert.Equal(e_MENU_STATE.UserName, State);
		Tap("Done");
		// Done opens the country popup at once with its own Done disabled; the name popup closes
		// within 0.7 s.
		Assert.True(H.g_UserCountryPopUp.activeSelf);
		AssertButton(H.btn_UserCountryDone, false);
		Kit.Run(0.7f);
		Assert.False(H.g_UserNamePopUp.activeSelf);
		Assert.Equal("Ann", H.txt_MenuUserName.text);
		Kit.Run(1f);
		// The state becomes UserCountry about 1.7 s after Done, and the menu stays hidden until a
		// country is chosen.
		Assert.Equal(e_MENU_STATE.UserCountry, State);
		Assert.False(H.g_Menu.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CountryPopupSavesTheIndexAndItsDoneOpensTheMenuOnce()
	{
		Kit.Fresh();
		PlayerPrefs.SetString("TT_Tutorial", "true");
		PlayerPrefs.SetString(StaticVariables._sUserName, "Ann");
		// With a stored name, the name popup still opens and Done is tapped once it takes input.
		Kit.Run(1.6f);
		Tap("Done");
		Kit.Run(1.6f);
		Assert.Equal(e_MENU_STATE.UserCountry, State);
		Call("OnSelectingCountry", 3);
		// The chosen index is stored as soon as it is selected.
		Assert.Equal(3, PlayerPrefs.GetInt(StaticVariables._sUserCountry));
		AssertButton(H.btn_UserCountryDone, true);
		Scrollbar bar = H.dp_UserCountryField.GetComponentInChildren<Scrollbar>();
		Call("OnDropDownEnable");
		// OnDropDownEnable sets the list's scrollbar to 1 − index / 5: index 3 gives 0.4.
		Assert.Equal(1 - 3 / 5f, bar.value, 5);
		Call("OnSelectingCountry", 5);
		Call("OnDropDownEnable");
		Assert.Equal(0.00005f, bar.value, 6);
		Call("OnSelectingCountry", 0);
		Call("OnDropDownEnable");
		// Index 0 puts the scrollbar at 1 and leaves Done disabled, so no country counts as
		// chosen.
		Assert.Equal(1f, bar.value);
		AssertButton(H.btn_UserCountryDone, false);
		// ShowMenuPage is only written when the country popup's Done is taken.
		Assert.False(PlayerPrefs.HasKey("ShowMenuPage"));
		Call("OnSelectingCountry", 3);
		// Clears the recorded native calls so that only the ones Done makes are checked.
		NativePhone.Reset();
		Tap("Done");
		Kit.Run(0.1f);
		Tap("Done"); // a second tap during the popup's exit is not taken
		Assert.Equal(new[] { "ShowGPlus" }, NativePhone.Calls);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowMenuPage"));
		Assert.True(H.g_Menu.activeSelf);
		// Done calls ShowGPlus once, stores ShowMenuPage = 1 and shows the menu with the code for
		// index 3, "GBR".
		Assert.Equal("GBR", H.txt_MenuUserCountry.text);
		Kit.Run(0.7f);
		Assert.False(H.g_UserCountryPopUp.activeSelf);
		Kit.Run(3.6f);
		// The menu takes input about 4.4 s after the popup's Done.
		Assert.Equal(e_MENU_STATE.Menu, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuShowsThePlayerAndTakesTapsOnlyAfterItsAnimation()
	{
		Kit.Fresh();
		PlayerPrefs.SetString("TT_Tutorial", "true");
		PlayerPrefs.SetInt("ShowMenuPage", 1);
		PlayerPrefs.SetInt(StaticVariables._sTotalGold, 250);
		PlayerPrefs.SetInt(StaticVariables._sUserLevel, 7);
		PlayerPrefs.SetInt(StaticVariables._sUserLevelXPVal, 60);
		PlayerPrefs.SetInt(StaticVariables._sUserCountry, 2);
		PlayerPrefs.SetString(StaticVariables._sUserName, "Ann");
		Kit.Run(0.1f);
		Assert.True(H.g_Menu.activeSelf);
		// User level 7 sits in the 100 XP tier, so 60 XP fills the bar to 0.6.
		Assert.Equal(("250", "7", 0.6f), (H.txt_Coins.text, H.txt_UserLevel.text, H.img_LevelProgressBar.fillAmount));
		Assert.Equal(("Ann", "USA"), (H.txt_MenuUserName.text, H.txt_MenuUserCountry.text));
		Sprite flag = UserDetails.Instance._CountryImages[2].image;
		Assert.True(H.img_UserCountryFlag.sprite == flag && H.img_SinglePlayerFlag.sprite == flag && H.img_MultiplayerPlayerFlag.sprite == flag);
		Assert.Contains("ShowGPlus", NativePhone.Calls);
		Assert.True(H.img_PlusButton.enabled);
		Kit.Run(3.9f);
		// At 4.0 s the menu is still entering (state None), so the Settings tap below is ignored.
		Assert.Equal(e_MENU_STATE.None, State);
		Tap("Settings");
		Kit.Run(2f);
		Assert.False(H.g_Settings.activeSelf);
		Assert.Equal(e_MENU_STATE.Menu, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void XpBarFollowsTheLevelTiersAndStaysWithinZeroAndOne()
	{
		Menu();
		// level, XP, fill: each tier's first and last level (50/100/250/400/600/800/1000).
		foreach (var (level, xp, fill) in new[] { (4, 50, 1f), (5, 50, 0.5f), (9, 50, 0.5f), (10, 50, 0.2f), (19, 50, 0.2f), (20, 50, 0.125f),
			(30, 60, 0.1f), (40, 80, 0.1f), (59, 80, 0.1f), (60, 50, 0.05f), (7, -5, 0f), (70, 5000, 1f) })
		{
			// Level 20 at 50 XP gives 50 / 400 = 0.125; −5 XP clamps to 0 and 5000 XP at level 70
			// clamps to 1.
			PlayerPrefs.SetInt(StaticVariables._sUserLevel, level);
			PlayerPrefs.SetInt(StaticVariables._sUserLevelXPVal, xp);
			// UpdateCoinCount re-reads the level and XP prefs and redraws the bar.
			Call("UpdateCoinCount");
			Assert.Equal(fill, H.img_LevelProgressBar.fillAmount, 5);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsStoreAndShopOpenAfterTheFadeAndBackReturnsToTheMenu()
	{
		Menu();
		// Each page is paired with another button whose tap right after the first is ignored, so
		// only one page opens.
		foreach (var (page, state, other) in new[] { ("Settings", e_MENU_STATE.Settings, "Store"), ("Store", e_MENU_STATE.Store, "Shop"), ("Shop", e_MENU_STATE.Shop, "Settings") })
		{
			GameObject p = page == "Settings" ? H.g_Settings : page == "Store" ? H.g_Store : H.g_Shop;
			Tap(page);
			Tap(other);
			Kit.Run(1.04f);
			// The page opens between 1.04 and 1.14 s, with the menu hidden in between and the plus
			// button disabled while it is open.
			Assert.False(p.activeSelf);
			Assert.False(H.g_Menu.activeSelf);
			Kit.Run(0.1f);
			Assert.True(p.activeSelf);
			Assert.False(H.img_PlusButton.enabled);
			Tap("Back");
			Kit.Run(1.5f);
			// A Back tap before the page's state is reached is ignored; after 1.5 s the state
			// matches the page.
			Assert.True(p.activeSelf);
			Assert.Equal(state, State);
			Tap("Back");
			Kit.Run(1.2f);
			// The second Back closes the page within 1.2 s and shows the menu, which takes input
			// again 4.3 s later.
			Assert.False(p.activeSelf);
			Assert.True(H.g_Menu.activeSelf);
			Kit.Run(4.3f);
			Assert.Equal(e_MENU_STATE.Menu, State);
		}
		Assert.False(H.g_Settings.activeSelf || H.g_Store.activeSelf || H.g_Shop.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChangeNameAndCountryReturnToTheMenuWithTheNewValues()
	{
		Menu();
		Tap("ChangeName");
		// ChangeName opens the popup over the menu, filled with the current name.
		Assert.True(H.g_UserNamePopUp.activeSelf && H.g_Menu.activeSelf);
		Assert.Equal("Ann", H.ip_UserNameField.text);
		Kit.Run(1.6f);
		Call("OnCompleteEnteringName", "Zed");
		Tap("Done");
		// From the menu, Done returns straight to the Menu state with the new name and no country
		// step.
		Assert.Equal(e_MENU_STATE.Menu, State);
		Assert.Equal("Zed", H.txt_MenuUserName.text);
		Kit.Run(0.7f);
		Assert.False(H.g_UserNamePopUp.activeSelf || H.g_UserCountryPopUp.activeSelf);
		Tap("ChangeCountry");
		// The country dropdown opens preset to the stored index, 2.
		Assert.Equal(2, H.dp_UserCountryField.value);
		Kit.Run(1.6f);
		Call("OnSelectingCountry", 4);
		Tap("Done");
		Assert.Equal(e_MENU_STATE.Menu, State);
		// Index 4 shows "GER" and the matching flag.
		Assert.Equal("GER", H.txt_MenuUserCountry.text);
		Assert.True(H.img_UserCountryFlag.sprite == UserDetails.Instance._CountryImages[4].image);
		Kit.Run(0.7f);
		Assert.False(H.g_UserCountryPopUp.activeSelf || H.g_UserNamePopUp.activeSelf);
		Assert.True(H.g_Menu.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsSoundPromoAndMoreGames()
	{
		Menu();
		Tap("Settings");
		Kit.Run(2.6f);
		Assert.Equal(e_MENU_STATE.Settings, State);
		// The promo button stays hidden while PromoEnabled is false.
		Assert.False(H.PromoButton.activeSelf);
		AudioSource bg = SoundManager.Insatnce._BGSource, fx = SoundManager.Insatnce._EffectsSource;
		Tap("Sound");
		// The Sound toggle stores 1 and mutes both the background and effects sources; a second
		// tap undoes both.
		Assert.Equal((1, true, true), (PlayerPrefs.GetInt("Sound"), bg.mute, fx.mute));
		Tap("Sound");
		Assert.Equal((0, false, false), (PlayerPrefs.GetInt("Sound"), bg.mute, fx.mute));
		Tap("Promo");
		Tap("MoreGames");
		Assert.Equal(new[] { "PromoCode", "MoreGames" }, NativePhone.Calls.Skip(NativePhone.Calls.Count - 2));
		Assert.Equal(e_MENU_STATE.Settings, State);
		// PromoEnabled is read when settings opens, so the change shows only on the next visit.
		AdsManager.Instance.PromoEnabled = true;
		Tap("Back");
		Kit.Run(5.5f);
		Tap("Settings");
		Kit.Run(1.2f);
		Assert.True(H.PromoButton.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SignInTogglesThroughTheGamesServiceAndItsScreensOpen()
	{
		Kit.Fresh();
		PlayerPrefs.SetString("TT_Tutorial", "true");
		PlayerPrefs.SetInt("ShowMenuPage", 1);
		Kit.Run(0.9f);
		Text label = H._SignInBtn.transform.GetChild(0).GetComponent<Text>();
		// The sign-in label is empty until between 0.9 and 1.1 s.
		Assert.Equal("", label.text);
		Kit.Run(0.2f);
		Assert.Equal("Sign In", label.text);
		Kit.Run(3.2f);
		GooglePlayManager gp = Singleton<GooglePlayManager>.Instance;
		Tap("SignIn");
		// Each SignIn tap flips the games-service connection and the label with it.
		Assert.Equal(("Sign Out", true), (label.text, gp.IsConnected));
		Tap("SignIn");
		Assert.Equal(("Sign In", false), (label.text, gp.IsConnected));
		Tap("Achivements");
		Tap("Leaderboard");
		// Each button opens its games-service screen once, and the menu state is unchanged.
		Assert.Equal((1, 1), (gp.AchievementsUIShown, gp.LeaderboardUIShown));
		Assert.Equal(e_MENU_STATE.Menu, State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PlayOpensLevelSelectionThroughTheLoadingPage()
	{
		Menu();
		Tap("Play");
		Kit.Run(1.08f);
		// At 1.08 s the menu is still up; the scene changes a few frames later.
		Assert.Equal("MenuScene", Engine.ActiveScene);
		while (Engine.ActiveScene == "MenuScene") Engine.RunFrames(1);
		Assert.Equal("LevelSelection", StaticVariables._sSceneToLoad);
		// Play passes through LoadingPage with LevelSelection as its target, which loads one frame
		// later.
		Assert.Equal("LoadingPage", Engine.ActiveScene);
		Engine.RunFrames(1);
		Assert.Equal("LevelSelection", Engine.ActiveScene);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackgroundRallyGoesBackAndForthBetweenTheBats()
	{
		Kit.Fresh("MenuScene");
		Engine.RunFrames(1);
		Rigidbody rb = Kit.Get<Rigidbody>("BallTennisAnim");
		Transform ball = rb.transform, shadow = Kit.Find("BallShadow").transform;
		// The rally ball starts moving at x 2, z 10.
		Assert.Equal((2f, 10f), (rb.velocity.x, rb.velocity.z));
		// Returns in order: AI, player (x -2), AI, player (x +2), ...
		Vector3[] want = { new Vector3(0, 3, -9), new Vector3(-2, 3, 9), new Vector3(0, 3, -9), new Vector3(2, 3, 9) };
		// hits counts reversals of the ball's z direction; waves tracks the BatWave clones that
		// should exist.
		int hits = 0, waves = 0;
		float shadowY = shadow.position.y;
		// 1500 frames are enough for roughly 36–40 hits.
		for (int f = 0; f < 1500; f++)
		{
			float vz = rb.velocity.z;
			Engine.RunFrames(1);
			// The shadow follows the ball's x and z and keeps its own height.
			Assert.Equal((ball.position.x, shadowY, ball.position.z), (shadow.position.x, shadow.position.y, shadow.position.z));
			// A change in the sign of z velocity marks a bat contact; other frames are skipped.
			if (Mathf.Sign(rb.velocity.z) == Mathf.Sign(vz)) continue;
			// After each contact the velocity is set to the next entry in want, cycling every four
			// hits.
			Assert.Equal(want[hits % 4], rb.velocity);
			// A ball moving toward −z before the contact sets AIAction, and one moving toward +z
			// sets PlayerAction.
			Assert.Equal(vz < 0, AnimationScript_AI.AIAction);
			Assert.Equal(vz > 0, AnimationScript_Plr.PlayerAction);
			// Each contact leaves one more BatWave clone.
			Assert.Equal(++waves, Count("BatWave(Clone)"));
			hits++;
		}
		Assert.InRange(hits, 36, 40);
		// Each contact is matched by one step particle and one step ring.
		Assert.Equal((hits, hits), (Count("StepParticle(Clone)"), Count("BallStepRing(Clone)")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstPlayerBatContactKeepsThePhysicsBounce()
	{
		Kit.Fresh("MenuScene");
		Engine.RunFrames(1);
		Rigidbody rb = Kit.Get<Rigidbody>("BallTennisAnim");
		// A straight −z ball gives the player's bat a first contact with no scripted return in
		// play.
		rb.velocity = new Vector3(0, 0, -10);
		for (int f = 0; f < 10 && rb.velocity.z < 0; f++) Engine.RunFrames(1);
		Assert.Equal(0f, rb.velocity.x);
		// That contact sends the ball back at z 10 with no sideways x, the physics bounce, not an
		// entry from the rally's cycle.
		Assert.Equal(10f, rb.velocity.z);
		Assert.True(AnimationScript_AI.AIAction && !AnimationScript_Plr.PlayerAction);
		Assert.Equal(1, Count("BatWave(Clone)"));
	}

	[Fact]
	public void TheRallysEffectsShowWhereTheBallStepsAndMeetsABat()
	{
		Kit.Fresh("MenuScene");
		Kit.Run(0.7f);
		// The text from Host.Show lists each clone on a line of its own.
		string shown = Host.Show();
		foreach (string fx in new[] { "StepParticle", "BallStepRing", "BatWave" })
			Assert.Contains("\n" + fx + "(Clone)", shown);
		// The step particle sits near the ground, at a y of 0–0.15.
		Assert.InRange(Engine.Objects.First(g => g.name == "StepParticle(Clone)").transform.position.y, 0, 0.15f);
	}
}
