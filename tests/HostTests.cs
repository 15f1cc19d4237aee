/*
 * Drives the game through Host.Execute text commands. Run feeds each line, asserts that Execute
 * returns true for it, and returns what was written to the console, restoring the old writer even
 * if a command throws. The tests then read the scene's texts, sprites and saved values.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HostTests
{
	static string Run(params string[] lines)
	{
		TextWriter was = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string line in lines) Assert.True(Host.Execute(line)); }
		finally { Console.SetOut(was); }
		return output.ToString();
	}

	[Fact]
	public void SetPutsAGameClassValueAndASavedRecordWhereAPlayerWouldBe()
	{
		Kit.Fresh("MenuScene");
		Run("set StaticVariables._iCurrentLevelNo 19", "set StaticVariables._iCurrentTournamentNo 3",
			"set PlayerPrefs.TT_OpponentName Rafa Nadal", "set PlayerPrefs.TT_OpponentCountry 5", "set PlayerPrefs.TT_Speed 1.5",
			"load Gameplay_Stadium 1", "wait 0.5");
		Assert.Equal("Level 3 Group Match", Kit.Get<Text>("_LevelDetails").text);
		Assert.Equal("Rafa Nadal", Kit.Get<Text>("_oppoName").text);
		Assert.Equal("Japan", Kit.Get<Image>("_oppoFlag").sprite.name);
		Assert.Equal("Title5", Kit.Get<Image>("BaseTitle").sprite.name);
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("TT_Speed"));
		Run("send UIHandler ShowLevelComplete", "wait 1");
		Assert.Equal(50 + 8 * 18, PlayerPrefs.GetInt(StaticVariables._sTotalGold));
	}

	[Fact]
	public void AValueOrNameTheHostCannotUsePrintsOneErrorAndTheHostGoesOn()
	{
		Kit.Fresh("FinalTutorial");
		string output = Run("set CamPosMiddle RectTransform.position 1", "set StaticVariables._iCurrentLevelNo 99999999999",
			"set Nowhere.Value 1", "set StaticVariables._iCurrentLevelNo 7");
		// Four lines give three errors: a component the object lacks, 99999999999 beyond the int
		// range, and an unknown name; Execute still returns true for each, and the last line sets
		// the level to 7.
		Assert.Equal(3, output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.All(output.Split('\n', StringSplitOptions.RemoveEmptyEntries), l => Assert.StartsWith("error: ", l));
		Assert.Equal(7, StaticVariables._iCurrentLevelNo);
	}
}
