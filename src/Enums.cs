/// <summary>
/// Integer-backed enumerations name the alert, notification-permission, page, reward, sign-in,
/// social, achievement, ad, button, camera, character-behaviour, game, menu and scene states used
/// across the game. Every member has an explicit value, so casting an int picks the member with
/// that number, and renumbering a member changes what existing ints mean. Most of these enums put
/// None at 0, so a field left at its default value reads as None.
/// </summary>
public enum AlertType {
	None = 0,
	Quit = 1,
	Rate = 2,
	Share = 3,
}

public enum OSNotificationPermission {
	/// <summary>
	/// NotDetermined is 0, so an unset permission field reads as not determined.
	/// </summary>
	NotDetermined = 0,
	Authorized = 1,
	Denied = 2,
}

public enum ReachedPage {
	None = 0,
	Menu = 1,
	InGame = 2,
	LevelComplete = 3,
	LevelFail = 4,
	Others = 5,
}

public enum RewardType {
	None = 0,
	Coins = 1,
	Unlock = 2,
	WatchToResume = 3,
	WatchVideoToUnlockBat = 4,
}

public enum SignInEvent {
	None = 0,
	LeaderBoard = 1,
	Achievement = 2,
}

public enum SocialEnumType {
	/// <summary>
	/// This enum has no None member, so an unset field defaults to Like.
	/// </summary>
	Like = 0,
	Subscribe = 1,
	Follow = 2,
	InstaFollow = 3,
}

public enum eACHIEVEMENTS_STATE {
	None = 0,
	RookieComplete = 1,
	ProComplete = 2,
	NationalComplete = 3,
	InternationalComplete = 4,
	LegendaryComplete = 5,
	UnlockAllBat = 6,
	Multiplayer_1Win = 7,
	SinglePlayer_1 = 8,
	SpinShot_10 = 9,
	MultiPlayer_50 = 10,
}

public enum eADS_STATE {
	None = 0,
	Menu = 1,
	GamePlay = 2,
	LevelComplete = 3,
	LevelFailed = 4,
	StartAdLoading = 5,
}

public enum eBUTTON_CALL_STATE {
	/// <summary>
	/// Values run without gaps from 0 to 34, so an int outside that range casts to an unnamed
	/// value.
	/// </summary>
	None = 0,
	SignIn = 1,
	SignOut = 2,
	MoreGames = 3,
	Share = 4,
	ShowLeaderboard = 5,
	ShowAchievement = 6,
	SubmitScore = 7,
	SubmitAchievement = 8,
	Rateit = 9,
	ShowAds = 10,
	Exit = 11,
	PromoCode = 12,
	FeedBack = 13,
	FBLike = 14,
	ShowGPlus = 15,
	HideGPlus = 16,
	FirstTimeSignIn = 17,
	FBShare = 18,
	Rate_Native = 19,
	Share_Native = 20,
	RemoveAds = 21,
	UnlockAllLevels_Bats = 22,
	UnlockAllLevels = 23,
	UnlockAllBats = 24,
	CoinPack1 = 25,
	CoinPack2 = 26,
	CoinPack3 = 27,
	CoinPack4 = 28,
	CoinPack5 = 29,
	CoinPack6 = 30,
	UnlockLevels_Native = 31,
	UnlockBats_Native = 32,
	FBConnect = 33,
	Share_Content = 34,
}

public enum eCameraPos {
	None = 0,
	Left = 1,
	Right = 2,
	ScoreBoard = 3,
	RightCenter = 4,
	LeftCenter = 5,
	LeftConrner = 6,
	RightCorner = 7,
}

public enum e_CharaterBehaviourType {
	/// <summary>
	/// StaticBehaviour is 0, so it is the default for an unset field.
	/// </summary>
	StaticBehaviour = 0,
	DynamicBehaviour = 1,
	SittingBehaviour = 2,
}

public enum e_GAME_STATE {
	None = 0,
	failed = 1,
	Victory = 2,
	Pause = 3,
	Share = 4,
	Rate = 5,
	SkipLevel = 6,
	ExitGame = 7,
	ExitLevel = 8,
	GamePlay = 9,
	CameraEffects = 10,
	StartMatch = 11,
}

public enum e_MENU_STATE {
	None = 0,
	Menu = 1,
	UserName = 2,
	UserCountry = 3,
	Settings = 4,
	Store = 5,
	Shop = 6,
	SelectBat = 7,
	TournamentSelection = 8,
	LevelSelection = 9,
	Achievements = 10,
	TutPopUp = 11,
}

public enum e_SCENE_STATE {
	None = 0,
	Loading = 1,
	Menu = 2,
	LevelSelect = 3,
	GamePlay = 4,
	BatSelect = 5,
}
