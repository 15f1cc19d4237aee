/*
 * Drives the stadium gameplay scene through its start, pause, level complete and level failed
 * pages. The tests check titles, player details, rewards, stored prefs and scene changes. Open
 * writes the names, countries, level and tournament before loading the scene. Playing then waits
 * out the entry and taps Start. Scores writes straight into the ScoreHandler lists that the pages
 * read. Button presses reach the UIHandler as OnButtonClick messages, and each test ends with
 * Clean so that any logged engine error fails it.
 */
using System.Linq;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;
using SV = StaticVariables;

public class MatchScreenTests
{
	static UIHandler UI => UIHandler.Instance;
	static GamePlayUIPlayerDetails D => GamePlayUIPlayerDetails.Instance;
	static GooglePlayManager Play => Singleton<GooglePlayManager>.Instance;
	/// <summary>
	/// Open stores country 2 for the player and 4 for the opponent, so the flag asserts compare
	/// against Flag(2) and Flag(4).
	/// </summary>
	static Sprite Flag(int i) => UserDetails.Instance._CountryImages[i].image;
	/// <summary>
	/// Imitates a button press by sending the button's name to OnButtonClick on the UIHandler's
	/// object.
	/// </summary>
	static void Tap(string button) => UI.gameObject.SendMessage("OnButtonClick", button);
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	// The match's ball (another builder) stops in BallScript.Start on the older set's missing AudioManager.
	static void Clean() => Assert.Empty(Engine.Errors);

	/// <summary>The scene, loaded with the players' records, the level and these PlayerPrefs ints.</summary>
	static void Open(int level = 1, int tournament = 1, params (string key, int value)[] prefs)
	{
		Kit.Fresh("Gameplay_Stadium 1");
		// Names, countries, level and tournament are all written before LoadScene, so the scene's
		// start-up code can read them; the page asserts depend on that order.
		PlayerPrefs.SetString(SV._sUserName, "Ana");
		PlayerPrefs.SetInt(SV._sUserCountry, 2);
		PlayerPrefs.SetString(SV._sOpponentName, "Bo");
		PlayerPrefs.SetInt(SV._sOpponentCountry, 4);
		// Extra prefs are applied after the names and countries, so a caller can override any of
		// them.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		// Level and tournament are statics rather than prefs, so they are set directly.
		SV._iCurrentLevelNo = level;
		SV._iCurrentTournamentNo = tournament;
		Engine.LoadScene("Gameplay_Stadium 1");
	}

	/// <summary>Opened, started and playing.</summary>
	static void Playing(int level = 1, params (string, int)[] prefs)
	{
		Open(level, 1, prefs);
		// 1.6 s covers the fade-in; a Start tap before it is ignored because the state is still
		// None.
		Kit.Run(1.6f);
		Tap("Start");
		Kit.Run(0.1f);
		// Guards every test built on Playing against a start that did not take.
		Assert.Equal(e_GAME_STATE.GamePlay, SV.mGameState);
	}

	static void Scores(int player, int ai, int[] playerSets, int[] aiSets)
	{
		ScoreHandler s = ScoreHandler._instance;
		// Sets won per side; the pages show them as text, so Scores(1, 2, ...) reads back as "1"
		// and "2".
		s._iCurrentPlyerSet = player; s._iCurrentAISet = ai;
		// Per-set points become independent lists, so a caller's array is not shared with the
		// handler.
		s.PlayerSetScoreList = playerSets.ToList(); s.AISetScoreList = aiSets.ToList();
	}

	[Fact]
	public void OpeningFadesInThenShowsTheStartPageWithTitleNamesAndRound()
	{
		// Level 14 in tournament 2 is shown as level 6 (14 − 8) and takes title sprite _title[4]
		// (tournament + 2).
		Open(14, 2);
		Kit.Run(0.2f);
		// At 0.2 s the fade is part way, alpha 0.3–0.6; the start page appears between 0.2 and 0.3
		// s.
		Assert.InRange(UI._FadeObj.color.a, 0.3f, 0.6f);
		Assert.False(UI.g_GameStart.activeSelf);
		Kit.Run(0.1f);
		Assert.True(UI.g_GameStart.activeSelf);
		Assert.Same(UI._title[4], UI._BaseTitle.sprite);
		Assert.True(UI._ExtraTitle.enabled);
		Assert.Equal(("Ana", "Bo"), (D._playerName.text, D._oppoName.text));
		Assert.Equal((Flag(2), Flag(4)), (D._playerFlag.sprite, D._oppoFlag.sprite));
		Assert.Equal("Level 6 Quater Finals", D._LevelDetails.text);
		Assert.Equal(eADS_STATE.GamePlay, AdsManager.Instance.mLastAdState);
		// The state stays None until the fade ends and becomes StartMatch by 1.6 s, which is why
		// earlier Start taps do nothing.
		Assert.Equal(e_GAME_STATE.None, SV.mGameState);
		Kit.Run(1.3f);
		Assert.Equal(0f, UI._FadeObj.color.a);
		Assert.Equal(e_GAME_STATE.StartMatch, SV.mGameState);
		Clean();
	}

	[Fact]
	public void RoundNameFollowsTheLevelsPlaceInItsTournamentAndTitleItsTournament()
	{
		// Shown number = level − 8 × (tournament − 1): 11 in tournament 2 gives 3, 31 in
		// tournament 4 gives 7, and 1 in tournament 2 gives −7. Round names by that number: 2 and
		// −7 Qualifier, 3, 5 and 9 Group Match, 7 Semi Finals, 8 Finals.
		foreach (var (level, t, text) in new[] { (2, 1, "Level 2 Qualifier"), (11, 2, "Level 3 Group Match"), (5, 1, "Level 5 Group Match"),
			(31, 4, "Level 7 Semi Finals"), (40, 5, "Level 8 Finals"), (9, 1, "Level 9 Group Match"), (1, 2, "Level -7 Qualifier") })
		{
			Open(level, t);
			Kit.Run(0.3f);
			Assert.Equal(text, D._LevelDetails.text);
			// Tournament t always uses title sprite t + 2.
			Assert.Same(UI._title[t + 2], UI._BaseTitle.sprite);
		}
		Clean();
	}

	[Fact]
	public void StartClosesTheStartPageAndPlayBegins()
	{
		Open();
		Kit.Run(0.5f);
		Tap("Start"); // still entering: state None, ignored
		Kit.Run(1.1f);
		Assert.Equal(e_GAME_STATE.StartMatch, SV.mGameState);
		Tap("Resume"); // not a start page button
		Tap("Start");
		// Start changes the state within 0.02 s, but the page is still closing; it is gone by 1.5
		// s later.
		Kit.Run(0.02f);
		Assert.Equal(e_GAME_STATE.GamePlay, SV.mGameState);
		Kit.Run(1.5f);
		Assert.False(UI.g_GameStart.activeSelf);
		// Start keeps the same scene; play runs inside it.
		Assert.Equal("Gameplay_Stadium 1", Engine.ActiveScene);
		Clean();
	}

	[Fact]
	public void BackGoesToBatSelectionAfterASecondAndMoreGamesKeepsThePage()
	{
		Open();
		Kit.Run(1.6f);
		Tap("MoreGames");
		// MoreGames only makes a native call and leaves the state at StartMatch.
		Assert.Equal(new[] { "MoreGames" }, NativePhone.Calls);
		Assert.Equal(e_GAME_STATE.StartMatch, SV.mGameState);
		Tap("Back");
		// Back sets the target scene at once, but the scene itself changes between 0.9 and 1.1 s
		// later.
		Assert.Equal("BatSelectionScene", SV._sSceneToLoad);
		Kit.Run(0.9f);
		Assert.Equal("Gameplay_Stadium 1", Engine.ActiveScene);
		Kit.Run(0.2f);
		Assert.Equal("BatSelectionScene", Engine.ActiveScene);
		Clean();
	}

	[Fact]
	public void PauseOpensThePageWithScoresAndResumeGoesOn()
	{
		Open();
		Kit.Run(1.6f);
		UI.ShowPausePage(); // outside play: nothing
		Assert.False(UI.g_PauseUI.activeSelf);
		Tap("Start");
		Kit.Run(0.1f);
		// Scores go in before Pause so that the pause page is filled from them.
		Scores(1, 2, new[] { 11, 7, 9 }, new[] { 9, 11, 11 });
		Tap("Pause");
		Kit.Run(0.4f);
		// The pause page appears between 0.4 and 0.6 s after the tap.
		Assert.False(UI.g_PauseUI.activeSelf);
		Kit.Run(0.2f);
		Assert.True(UI.g_PauseUI.activeSelf);
		// The pause page uses title sprite 0; level complete uses 1 and level failed uses 2.
		Assert.Same(UI._title[0], UI._BaseTitle.sprite);
		Assert.Equal(("Ana", "Bo"), (D._PauseplayerName.text, D._PauseoppoName.text));
		Assert.Equal((Flag(2), Flag(4)), (D._PauseplayerFlag.sprite, D._PauseoppoFlag.sprite));
		Assert.Equal(("1", "2"), (D._playerSetPoint.text, D._oppoSetPoint.text));
		Assert.Equal(("11", "7", "9"), (D._playerSet1Points.text, D._playerSet2Points.text, D._playerSet3Points.text));
		Assert.Equal(("9", "11", "11"), (D._oppoSet1Points.text, D._oppoSet2Points.text, D._oppoSet3Points.text));
		Kit.Run(1.5f);
		// The state reads Pause once the page has finished entering, about 2 s after the tap.
		Assert.Equal(e_GAME_STATE.Pause, SV.mGameState);
		Tap("Resume");
		Kit.Run(2f);
		Assert.False(UI.g_PauseUI.activeSelf);
		// Resume closes the page and returns to GamePlay within 2 s.
		Assert.Equal(e_GAME_STATE.GamePlay, SV.mGameState);
		Clean();
	}

	[Fact]
	public void TheStartAndPausePagesHoldTheirBackgroundDimmedAndOnlyFadeItOut()
	{
		// Reads the alpha of the page's BGFade child image, the dimmed backdrop.
		float Bg(GameObject page) => page.transform.Find("BGFade").GetComponent<UnityEngine.UI.Image>().color.a;
		void FadesOut(GameObject page)
		{
			// Steps one frame at a time while the page is active; each alpha must be no higher
			// than the one before, so the backdrop only fades down.
			for (float a = 1; page.activeSelf; Engine.RunFrames(1)) { Assert.InRange(Bg(page), 0, a); a = Bg(page); }
			Assert.Equal(0f, Bg(page));
		}
		Open();
		Kit.Run(1.6f);
		// Once entered, the start page's backdrop is fully dimmed (1), while the level complete
		// and level failed backdrops sit at 0.
		Assert.Equal((1f, 0f, 0f), (Bg(UI.g_GameStart), Bg(UI.g_LCUI), Bg(UI.g_LFUI)));
		Tap("Start");
		FadesOut(UI.g_GameStart);
		Tap("Pause");
		Kit.Run(2f);
		Assert.Equal(1f, Bg(UI.g_PauseUI));
		Tap("Resume");
		FadesOut(UI.g_PauseUI);
		Clean();
	}

	[Fact]
	public void PauseSoundsMoreGamesRetryAndHome()
	{
		Playing();
		Tap("Pause");
		Kit.Run(2f);
		Tap("Sounds");
		// The first Sounds tap stores 1 and mutes the background source; the second stores 0.
		Assert.Equal(1, Pref("Sound"));
		Assert.True(SoundManager.Insatnce._BGSource.mute);
		Tap("Sounds");
		Assert.Equal(0, Pref("Sound"));
		Tap("MoreGames");
		Assert.Equal(new[] { "MoreGames" }, NativePhone.Calls);
		// Retry leads to whatever scene is already held in _sSceneToLoad, so the test presets it.
		SV._sSceneToLoad = "BatSelectionScene";
		Tap("Retry");
		Tap("Home"); // the first choice holds
		Kit.Run(1.45f);
		// At 1.45 s the closing fade is at alpha 0.6–0.75; the scene changes by 1.6 s.
		Assert.InRange(UI._FadeObj.color.a, 0.6f, 0.75f);
		Kit.Run(0.15f);
		Assert.Equal(("BatSelectionScene", "BatSelectionScene"), (Engine.ActiveScene, SV._sSceneToLoad));

		Playing();
		Tap("Pause");
		Kit.Run(2f);
		Tap("Home");
		Kit.Run(1.6f);
		// Home from the pause page always targets MenuScene.
		Assert.Equal(("MenuScene", "MenuScene"), (Engine.ActiveScene, SV._sSceneToLoad));
		Clean();
	}

	[Fact]
	public void LevelCompleteRewardsUnlocksAsksAndNextOpensLevelSelection()
	{
		// Level 15 is also the highest unlocked level, so finishing it unlocks the next one.
		Playing(15, (SV._sTotalGold, 100), (SV._sUserLevel, 4), (SV._sUserLevelXPVal, 40), ("ScoreForLeaderboard_TT", 200),
			(SV._sUnlockedLevelStatus, 15), (SV._sFactShareCountNo, 2));
		UI.ShowLevelComplete();
		SoundManager sound = SoundManager.Insatnce;
		// Exactly one effect is played, the level-complete clip.
		Assert.Same(sound._LevelCompleteClip, sound._EffectsSource.played.Single());
		Assert.Same(UI._title[1], UI._BaseTitle.sprite);
		Assert.False(UI._ExtraTitle.enabled);
		Assert.Equal(("Ana", "Bo"), (D._LcplayerName.text, D._LcoppoName.text));
		Assert.Equal((Flag(2), Flag(4)), (D._LcplayerFlag.sprite, D._LcoppoFlag.sprite));
		LevelCompleteUIHandler lc = UI.g_LCUI.GetComponent<LevelCompleteUIHandler>();
		// Level 15 pays 162 gold: 100 + 162 = 262.
		Assert.Equal("162", lc._RewardsText.text);
		Assert.Equal(262, Pref(SV._sTotalGold));
		// XP 40 + 240 passes 50 at user level 4: five levels up (level 9), 280 % 50 carried over
		Assert.Equal((9, 30), (Pref(SV._sUserLevel), Pref(SV._sUserLevelXPVal)));
		// The leaderboard pref grows by 240, the same amount as the XP (15 × 15 + 15; level 8's
		// 135 and level 1's 30 fit that rule too), and ten times the total, 4400, is submitted.
		Assert.Equal(440, Pref("ScoreForLeaderboard_TT"));
		Assert.Equal(4400, Play.SubmittedScores.Single().Value);
		Assert.Contains(lc._FactToShare.text, SV._sFactShareContent);
		// With two earlier shares the offer lies in 30–54.
		Assert.InRange(SV._iCoinForFactShare, 30, 54);
		Assert.Equal("Share and Get " + SV._iCoinForFactShare + " Coins for FREE..!!", lc._FactReward.text);
		// Finishing the highest unlocked level raises it by one: 15 becomes 16.
		Assert.Equal(16, Pref(SV._sUnlockedLevelStatus));
		Assert.False(SV._bShowThemeSelection);
		Assert.Equal(new[] { "SinglePlayer_1" }, Play.UnlockedAchievements);
		Kit.Run(0.1f);
		// The ad state changes within 0.1 s, but the rate and share prompts only come between 0.1
		// and 1.6 s.
		Assert.Equal(eADS_STATE.LevelComplete, AdsManager.Instance.mLastAdState);
		Assert.Empty(NativePhone.Calls);
		Kit.Run(1.5f);
		Assert.Equal(new[] { "Rate_Native", "Share_Native" }, NativePhone.Calls);
		Assert.Equal(e_GAME_STATE.Victory, SV.mGameState);
		Tap("Next");
		Kit.Run(1.6f);
		// Next goes to LevelSelection after the closing fade.
		Assert.Equal(("LevelSelection", "LevelSelection"), (Engine.ActiveScene, SV._sSceneToLoad));
		Clean();
	}

	[Fact]
	public void LevelCompleteTiersCapsUnlockAndThemeRules()
	{
		// level 8, not the highest unlocked; 790 + 135 passes 800 at user level 59
		Playing(8, (SV._sUserLevel, 59), (SV._sUserLevelXPVal, 790), (SV._sUnlockedLevelStatus, 10));
		// 790 + 135 = 925 at level 59, whose tier top is 800.
		UI.ShowLevelComplete();
		Kit.Run(1.6f);
		// Level 60 with 925 − 800 = 125 carried; the unlocked level stays 10 because 8 is below
		// it.
		Assert.Equal((60, 125, 10), (Pref(SV._sUserLevel), Pref(SV._sUserLevelXPVal), Pref(SV._sUnlockedLevelStatus)));
		Assert.True(SV._bShowThemeSelection);
		// No rate or share prompt is made here.
		Assert.Empty(NativePhone.Calls);
		// the last level; user level at most 100; offer at most 100; 40 asks to share only
		Playing(40, (SV._sUserLevel, 100), (SV._sUserLevelXPVal, 990), (SV._sUnlockedLevelStatus, 40), (SV._sFactShareCountNo, 9));
		UI.ShowLevelComplete();
		Kit.Run(1.6f);
		// The user level stays at 100, and 40 stays unlocked as the last level.
		Assert.Equal((100, 605, 40), (Pref(SV._sUserLevel), Pref(SV._sUserLevelXPVal), Pref(SV._sUnlockedLevelStatus)));
		Assert.Equal(100, SV._iCoinForFactShare);
		// With nine earlier shares, only the share prompt is made.
		Assert.Equal(new[] { "Share_Native" }, NativePhone.Calls);
		// reaching the tier's top exactly is no level up
		Playing(1, (SV._sUserLevelXPVal, 20));
		UI.ShowLevelComplete();
		// Level 1 gives 30 XP: 20 + 30 = 50 equals the top of user level 0's tier, so the level
		// stays 0 holding 50.
		Assert.Equal((0, 50), (Pref(SV._sUserLevel), Pref(SV._sUserLevelXPVal)));
		Clean();
	}

	[Fact]
	public void ShareHandsOnThePagesFactAndPaysItsOfferWhichGrowsWithEachShare()
	{
		Playing(3);
		// Each pass takes the page through a share; the second pass sees one earlier share.
		for (int shares = 1; shares <= 2; shares++)
		{
			UI.ShowLevelComplete();
			Kit.Run(1.6f);
			int gold = Pref(SV._sTotalGold);
			string fact = UI.g_LCUI.GetComponent<LevelCompleteUIHandler>()._FactToShare.text;
			Tap("Share");
			// The native share call carries exactly the fact the page shows, after
			// "Share_Content:".
			Assert.Equal("Share_Content:" + fact, NativePhone.Calls.Last());
			// A share pays the current offer and adds one to the stored share count.
			Assert.Equal((gold + SV._iCoinForFactShare, shares), (Pref(SV._sTotalGold), Pref(SV._sFactShareCountNo)));
			// Reloading and starting again gives the next ShowLevelComplete a fresh page.
			Engine.LoadScene("Gameplay_Stadium 1");
			Kit.Run(1.6f);
			Tap("Start");
		}
		// The last offer was drawn with one earlier share, giving 20–44, ten below the 30–54 seen
		// with two, so each share raises the range by 10.
		Assert.InRange(SV._iCoinForFactShare, 20, 44);
		Clean();
	}

	[Fact]
	public void LevelCompleteShareLikeMoreGamesKeepThePageHomeAndRetryLeave()
	{
		Playing(2);
		UI.ShowLevelComplete();
		Kit.Run(1.6f);
		foreach (string b in new[] { "Share", "FBLike", "MoreGames" }) Tap(b);
		// The shared fact is the entry at _iShareSelectedCount, and none of the three buttons
		// leaves Victory.
		Assert.Equal(new[] { "Share_Content:" + SV._sFactShareContent[SV._iShareSelectedCount], "FBLike", "MoreGames" }, NativePhone.Calls);
		Assert.Equal(e_GAME_STATE.Victory, SV.mGameState);
		Tap("Home");
		Kit.Run(1.6f);
		Assert.Equal("MenuScene", Engine.ActiveScene);

		Playing(2);
		// Retry from level complete follows the preset target scene.
		SV._sSceneToLoad = "BatSelectionScene";
		UI.ShowLevelComplete();
		Kit.Run(1.6f);
		Tap("Retry");
		Kit.Run(1.6f);
		Assert.Equal("BatSelectionScene", Engine.ActiveScene);
		Clean();
	}

	[Fact]
	public void LevelFailedRewardsPageAndButtons()
	{
		Playing(10, (SV._sTotalGold, 5), (SV._sUserLevel, 12), (SV._sUserLevelXPVal, 200));
		UI.ShowLevelFailed();
		Tap("Retry"); // page still entering
		Assert.Same(UI._title[2], UI._BaseTitle.sprite);
		Assert.Equal(("Ana", "Bo"), (D._LfplayerName.text, D._LfoppoName.text));
		Assert.Equal((Flag(2), Flag(4)), (D._LfplayerFlag.sprite, D._LfoppoFlag.sprite));
		// A failed level 10 pays 42 gold: 5 + 42 = 47.
		Assert.Equal("42", UI.g_LFUI.GetComponent<LevelFailedUIHandler>()._RewardsText.text);
		Assert.Equal(47, Pref(SV._sTotalGold));
		// 200 + 73 passes 250 at user level 12
		Assert.Equal((13, 23), (Pref(SV._sUserLevel), Pref(SV._sUserLevelXPVal)));
		// A failed level submits no leaderboard score.
		Assert.Empty(Play.SubmittedScores);
		Kit.Run(1.3f);
		Assert.Equal(eADS_STATE.LevelFailed, AdsManager.Instance.mLastAdState);
		// The ad state and the failed state are in place by 1.3 s, when the page takes taps.
		Assert.Equal(e_GAME_STATE.failed, SV.mGameState);
		Tap("MoreGames");
		Assert.Equal(new[] { "MoreGames" }, NativePhone.Calls);
		Tap("Home");
		Kit.Run(1.6f);
		Assert.Equal("MenuScene", Engine.ActiveScene);

		Playing(3);
		// Retry from level failed also follows whatever _sSceneToLoad holds.
		SV._sSceneToLoad = "LevelSelection";
		UI.ShowLevelFailed();
		Kit.Run(1.3f);
		Tap("Retry");
		Kit.Run(1.6f);
		Assert.Equal("LevelSelection", Engine.ActiveScene);
		Clean();
	}

	[Fact]
	public void ScoresFillAllPagesUpToFiveSetsAndMissingSetsKeepTheirText()
	{
		Playing();
		// Six player sets but only two AI sets: the pages show up to five sets, so the sixth is
		// never shown.
		Scores(3, 1, new[] { 11, 7, 11, 11, 5, 11 }, new[] { 9, 11 });
		Tap("Pause");
		Kit.Run(2f);
		Assert.Equal(("5", "5", "5"), (D._playerSet5Points.text, D._LcplayerSet5Points.text, D._LfplayerSet5Points.text));
		// AI sets 3 onward have no value and show "", their text before any score.
		Assert.Equal(("11", "", ""), (D._oppoSet2Points.text, D._oppoSet3Points.text, D._LfoppoSet3Points.text));
		Tap("Resume");
		Kit.Run(2f);
		// With fewer sets, the fields beyond the list keep their earlier text: player set 2 still
		// reads "7" and set 5 still reads "5".
		Scores(0, 2, new[] { 4 }, new int[0]);
		UI.ShowLevelFailed();
		Assert.Equal(("0", "2"), (D._LfplayerSetPoint.text, D._LfoppoSetPoint.text));
		Assert.Equal(("4", "7", "5"), (D._LfplayerSet1Points.text, D._LfplayerSet2Points.text, D._LfplayerSet5Points.text));
		Assert.Equal(("9", "11"), (D._LfoppoSet1Points.text, D._LfoppoSet2Points.text));
		Clean();
	}
}
