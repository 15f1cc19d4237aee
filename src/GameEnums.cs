/*
 * Static string fields holding names for score, no-ads, unlocked level count and eleven per-level
 * entries; they are assignable statics rather than constants.
 */
using UnityEngine;

public static class GameEnums {
    public static string Score = "Scoredata";
    public static string NoAds = "noadsdata";
	public static string totalLevelsUnlocked = "levelsUnlocked";
	public static string Level1 = "Level1";
	public static string Level2 = "Level2";
	public static string Level3 = "Level3";
	public static string Level4 = "Level4";
	public static string Level5 = "Level5";
	public static string Level6 = "Level6";
	public static string Level7 = "Level7";
	public static string Level8 = "Level8";
	public static string Level9 = "Level9";
	public static string Level10 = "Level10";
	public static string Level11 = "Level11";
}
