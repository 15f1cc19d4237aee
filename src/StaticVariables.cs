using UnityEngine;

/// <summary>
/// Values shared by every scene of the uGUI set. The _s... keys name PlayerPrefs entries; the
/// states and numbers live only while the game runs and start again from these values.
/// </summary>
public static class StaticVariables {

	//PlayerPrefs keys
	public static string _sUserName = "TT_UserName";
	public static string _sUserCountry = "TT_UserCountry";
	public static string _sOpponentName = "TT_OpponentName";
	public static string _sOpponentCountry = "TT_OpponentCountry";
	public static string _sTotalGold = "TT_TotalGold";
	public static string _sUserLevel = "TT_UserLevel";
	public static string _sUserLevelXPVal = "TT_UserLevelXPVal";
	public static string _sUnlockedLevelStatus = "TT_UnlockedLevelStatus";
	public static string _sUnlockedTournamentStatus = "TT_UnlockedTournamentStatus";
	public static string _sUnlockedBatDetails = "TT_UnlockedBatDetails";
	public static string _sLastSelectedBatVales = "TT_LastSelectedBatValues";
	public static string _sFactShareCountNo = "TT_FactShareCountNo";
	// MenuPageHandler.Start reads this key by its literal "TT_Tutorial".
	public static string _sTutorialCheck = "TT_Tutorial";

	//states
	public static e_GAME_STATE mGameState;
	public static e_MENU_STATE mMenuState;
	public static e_SCENE_STATE mCurrentScene;
	// The scene LoadingPage opens next; the first LoadingPage opens the menu.
	public static string _sSceneToLoad = "MenuScene";
	public static bool _isStartGamePlay;
	public static bool _bShowThemeSelection;

	//numbers
	public static int _iCurrentLevelNo = 1;
	public static int _iCurrentTournamentNo = 1;
	public static int _iSelectedBat;
	public static float _fOpponentDifficultyLevel;
	public static int _iTotalLevels = 40;
	public static int _iTotalTournamentNo = 5;
	public static int _iShareSelectedCount;
	public static int _iCoinForFactShare;

	//facts shown on the level complete page, one picked at random
	public static string[] _sFactShareContent = {
		"Table tennis began in England in the 1880s as an after-dinner game.",
		"The ball weighs just 2.7 grams and is 40 mm across.",
		"A game is won at 11 points, with a lead of at least two.",
		"The net stands 15.25 cm high.",
		"Table tennis has been an Olympic sport since 1988.",
		"Top players can hit the ball at over 100 km/h.",
	};
}
