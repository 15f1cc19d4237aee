/*
 * Drives the menu scenes end to end: each test starts a fresh game, sends UI handler names to
 * scene objects by SendMessage as a button click would, runs simulated time, and checks both
 * object states and the saved PlayerPrefs records. Reload loads testscene again while keeping
 * records and statics, so it stands for a return to the menu within one run. Kit.Fresh, which Menu
 * calls, wipes both, as a new install would. Most tests end by asserting that Engine.Errors is
 * empty, so an exception inside any handler fails them.
 */
using System;
using SA.Common.Pattern;
using UnityEngine;
using Xunit;

public class OldMenuTests
{
	/// <summary>
	/// Each accessor looks its object up by name on every call, so after Reload it returns the new
	/// scene's instance; this is why tests read UI into a local again after each Reload.
	/// </summary>
	static MainUI UI => Kit.Get<MainUI>("MainUI");
	static CareerMode Career => Kit.Get<CareerMode>("CareerMode");
	static EnerySystem Energy => Kit.Get<EnerySystem>("EnerySystem");
	static TouchdisableScript Intro => Kit.Get<TouchdisableScript>("Intro");
	/// <summary>
	/// Coins and energy are read from the saved records, not from labels, so they show what a
	/// handler has already saved.
	/// </summary>
	static int Coins => PlayerPrefs.GetInt("BatCoins");
	static float EnergyPref => PlayerPrefs.GetFloat("EnergyValue");
	static int Int(string key) => PlayerPrefs.GetInt(key);
	static void Send(string obj, string m) => Kit.Find(obj).SendMessage(m);
	/// <summary>
	/// Handlers are sent to MainUI in order with no frame between them, so each one sees the panels
	/// the previous one left.
	/// </summary>
	static void Click(params string[] ms) { foreach (string m in ms) Send("MainUI", m); }
	/// <summary>
	/// The 0.02 s run after the key lets Update-driven scripts handle the press before the next
	/// assertion.
	/// </summary>
	static void Space() { Engine.PressKey(KeyCode.Space); Kit.Run(0.02f); }
	/// <summary>
	/// Only Kit.Fresh clears records and statics; this reload keeps both, and the 0.04 s run lets
	/// the new scene start.
	/// </summary>
	static void Reload() { Engine.LoadScene("testscene"); Kit.Run(0.04f); }

	// a first start of testscene: Space, the name typed, OK; the menu is up
	static void Menu()
	{
		// Fresh clears the records, so every test that uses Menu begins from the first-start
		// defaults: 1500 coins and full energy.
		Kit.Fresh("testscene");
		Space();
		Intro.textfeild.text = "Asha";
		// The field's text is set directly, so the change event is sent by hand before OK.
		Send("Intro", "OnTextchanged");
		Send("Intro", "OkButtonInCanvas");
		Kit.Run(0.04f);
	}

	[Fact]
	public void SplashKeepsTheScreenOnAndOpensTestsceneAfterItsTimer()
	{
		Kit.Fresh("Splash");
		// The switch away from Splash happens between 2.9 s and 3.1 s of run time, and these two
		// steps bracket it.
		Kit.Run(2.9f);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal("Splash", Engine.ActiveScene);
		Kit.Run(0.2f);
		Assert.Equal("testscene", Engine.ActiveScene);
		Assert.NotNull(Kit.Find("Title"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SpaceLeavesTheTitleAndTheFirstPlayAsksTheName()
	{
		Kit.Fresh("testscene");
		TouchdisableScript t = Intro;
		// The menu root stays hidden behind the title until Space is pressed.
		Kit.Run(0.1f);
		Assert.False(t.uiroot.activeSelf);
		Space();
		Assert.False(t.title.activeSelf || t.presstext.activeSelf || t.uiroot.activeSelf);
		Assert.True(t.canvas.activeSelf);
		Assert.All(t.sceneobjects, s => Assert.False(s.activeSelf));
		Assert.Equal(1, t.fxobj.current);
		Assert.False(t.GetComponent<TouchController>().enabled);
		// firstplay is already 1 once Space is handled on a first start, before any name is
		// entered.
		Assert.Equal(1, Int("firstplay"));
		t.textfeild.text = "Asha";
		Send("Intro", "OnTextchanged");
		Send("Intro", "OkButtonInCanvas");
		Assert.Equal("Asha", PlayerPrefs.GetString("PlayerName"));
		Assert.False(t.canvas.activeSelf);
		Assert.True(t.uiroot.activeSelf);
		// Exactly one scene object is turned back on after OK.
		Assert.Single(t.sceneobjects, s => s.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LaterStartsSkipTheNameAndABackFromAMatchSkipsTheTitle()
	{
		Menu();
		// Reload keeps statics, so intro is cleared by hand to get the title path; the records
		// from Menu stay, so no name is asked.
		TouchdisableScript.intro = false; // a new start of the game: records kept
		Reload();
		TouchdisableScript t = Intro;
		Assert.True(t.title.activeSelf);
		Space();
		Space(); // a second press changes nothing
		Assert.True(t.uiroot.activeSelf);
		Assert.False(t.canvas.activeSelf || t.title.activeSelf);
		Assert.Single(t.sceneobjects, s => s.activeSelf);
		Assert.Equal(1, t.fxobj.current);
		// back from a match, with its Upgrade button: the bat panel at the saved bat
		PlayerPrefs.SetInt("BatNo", 2);
		// With the static upgrade flag set, the reload skips the title and touch control, opens
		// the bat panel on the bat saved in BatNo (2 here) and clears the flag.
		GamePlayManager.upgrade = true;
		Reload();
		t = Intro;
		Assert.False(t.title.activeSelf || t.presstext.activeSelf);
		Assert.True(t.uiroot.activeSelf);
		Assert.Single(t.sceneobjects, s => s.activeSelf);
		Assert.Equal(1, t.fxobj.current);
		Assert.False(t.GetComponent<TouchController>().enabled);
		Assert.True(UI.BatUIPanel.activeInHierarchy && UI.Bats[2].activeInHierarchy);
		Assert.False(UI.Mainui.activeSelf || GamePlayManager.upgrade);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstStartSetsTheRecordsAndSettingsAreAppliedAndKept()
	{
		Menu();
		MainUI ui = UI;
		// First-start defaults: 1500 coins, energy 1, Music and Sound stored as 0 (the state with
		// BGM enabled), and volume 0.5.
		Assert.Equal((1500, 1f, 0, 0, 0.5f), (Coins, EnergyPref, Int("Music"), Int("Sound"), PlayerPrefs.GetFloat("volumeslider")));
		AudioSource bgm = ui.BGM.GetComponent<AudioSource>();
		Assert.True(bgm.enabled && ui.Musicoff.activeSelf && ui.Soundoff.activeSelf && ui.SFXObj[1].enabled);
		Assert.Equal(0.5f, ui.volumeSlider.value);
		// Both off switches are sent first, then Settings, which hides the main menu.
		Click("MusicOff", "SoundOff", "SettingsButton");
		Assert.True(ui.SettingPanel.activeSelf && ui.Musicon.activeSelf && ui.Soundon.activeSelf);
		Assert.False(ui.Mainui.activeSelf || bgm.enabled);
		Assert.All(ui.SFXObj, s => Assert.False(s.enabled));
		ui.volumeSlider.value = 0.8f;
		// OK applies the slider value to BGM and every SFX source: 0.8 here.
		Click("OkInSettingsPanel");
		Assert.True(ui.Mainui.activeSelf);
		Assert.Equal(0.8f, bgm.volume);
		Assert.All(ui.SFXObj, s => Assert.Equal(0.8f, s.volume));
		// The coins record is changed behind the UI, and after the reload every coins label must
		// show 42, so labels are filled from the record at scene start.
		PlayerPrefs.SetInt("BatCoins", 42);
		Reload();
		ui = UI;
		// Music and sound off and the 0.8 volume survive the reload.
		Assert.False(ui.BGM.GetComponent<AudioSource>().enabled || ui.SFXObj[0].enabled || ui.Musicoff.activeSelf);
		Assert.Equal(0.8f, ui.volumeSlider.value);
		Assert.All(ui.coinsText, l => Assert.Equal("42", l.text));
		Click("MusicOn", "SoundOn");
		Assert.True(ui.BGM.GetComponent<AudioSource>().enabled && ui.SFXObj[0].enabled && ui.Musicoff.activeSelf);
		// Turning both back on stores 0 again.
		Assert.Equal((0, 0), (Int("Music"), Int("Sound")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BuyingSelectingAndUpgradingABatIsPaidAndKept()
	{
		Menu();
		MainUI ui = UI;
		Click("ShopUIButton", "BatButton");
		Assert.True(ui.Bats[0].activeSelf && ui.selectbat.activeSelf && ui.upgradebat.activeSelf);
		Assert.False(ui.unlockBat.activeSelf || ui.ShopUIPanel.activeSelf);
		Click("NextBat");
		Assert.True(ui.Bats[1].activeSelf && ui.unlockBat.activeSelf);
		Assert.False(ui.Bats[0].activeSelf || ui.selectbat.activeSelf);
		Assert.Equal("500", Kit.Get<UILabel>("BatCost").text);
		Click("UnlockBatButton", "SelectBat");
		// 1500 − 500 = 1000 coins; RedBat is recorded as bought and BatNo saves index 1.
		Assert.Equal((1000, 1, 1), (Coins, Int("RedBat"), Int("BatNo")));
		Click("BatButton", "UpgradeBatButton");
		// RedBat's spin upgrade starts at 150. One buy leaves 1000 − 150 = 850, doubles the cost
		// to 300 and fills the bar to 0.5, and both the fill and the next cost are saved under
		// bat-named keys.
		Assert.Equal("150", ui.spincost.text);
		Click("SpinButton");
		Assert.Equal((850, "300", 0.5f), (Coins, ui.spincost.text, ui.upgspin.fillAmount));
		Assert.Equal((0.5f, 300), (PlayerPrefs.GetFloat("RedBatspin"), Int("RedBatspincoins")));
		Click("BackInUpgrade");
		// The bat panel's spin bar shows the saved 0.5 after leaving the upgrade screen.
		Assert.Equal(0.5f, ui.spin.fillAmount);
		Assert.True(ui.BatUIPanel.activeSelf);
		Click("BackInBatPanel", "BackInShopUI");
		// After the reload the shop opens on the selected bat 1 with its saved spin.
		Reload();
		ui = UI;
		Click("ShopUIButton", "BatButton");
		Assert.True(ui.Bats[1].activeSelf && ui.selectbat.activeSelf);
		Assert.Equal(0.5f, ui.spin.fillAmount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BatsWrapAroundLockedOnesNeedCoinsAndUpgradesStopAtFull()
	{
		Menu();
		MainUI ui = UI;
		// PrevBat from the first bat wraps around to the last one, index 4.
		Click("ShopUIButton", "BatButton", "PrevBat");
		Assert.True(ui.Bats[4].activeSelf);
		Assert.Equal("2000", Kit.Get<UILabel>("BatCost").text);
		// GoldBat costs 2000 against 1500 coins. Nothing is paid or unlocked, the shop and bat
		// object are hidden, and the no-coins panel is shown.
		Click("UnlockBatButton");
		Assert.True(ui.NocoinsPanel.activeSelf);
		Assert.False(ui.ShopUI.activeSelf || ui.BatObject.activeSelf);
		Assert.Equal((1500, 0), (Coins, Int("GoldBat")));
		Assert.True(ui.Bats[4].GetComponent<BatScript>().locked);
		Reload();
		ui = UI;
		PlayerPrefs.SetInt("BatCoins", 10000);
		// Bat 0 is BlueBat, whose power upgrade costs 100, then 200, then 400.
		Click("ShopUIButton", "BatButton", "UpgradeBatButton");
		Click("PowerButton", "PowerButton", "PowerButton", "PowerButton"); // 100 + 200 + 400, then full
		// 10000 − (100 + 200 + 400) = 9300. The fourth click on a full bar charges nothing, and
		// the cost label stays at the doubled 800.
		Assert.Equal((9300, 1f, "800"), (Coins, ui.upgpower.fillAmount, ui.powercost.text));
		Assert.Equal(1f, PlayerPrefs.GetFloat("BlueBatpower"));
		PlayerPrefs.SetInt("BatCoins", 99);
		// With 99 coins the control upgrade fails: the coins stay at 99 and the bar shows 0.25.
		Click("ControlButton");
		Assert.Equal((99, 0.25f), (Coins, ui.upgcontrol.fillAmount));
		Assert.True(ui.NocoinsPanel.activeSelf);
		Assert.False(ui.UpgradebatPanel.activeSelf || ui.ShopUI.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BallAndStadiumPickersCycleAndSaveTheChoice()
	{
		Menu();
		MainUI ui = UI;
		// The ball picker wraps around: 0 → 2 → 1 → 2, with exactly one ball shown.
		Click("ShopUIButton", "BallButton", "PrevBall", "PrevBall", "NextBall");
		Assert.Single(ui.Balls, b => b.activeSelf);
		Assert.True(ui.Balls[2].activeSelf);
		// Selecting saves BallNo 2 and closes the ball screen; opening it again shows the saved
		// ball.
		Click("SelectBall");
		Assert.Equal(2, Int("BallNo"));
		Assert.False(ui.BallObject.activeSelf || ui.BallUIPanel.activeSelf);
		Click("BallButton");
		Assert.True(ui.Balls[2].activeSelf);
		Click("BackInBallPanel", "EnvironmentButton");
		Assert.All(ui.Balls, b => Assert.False(b.activeSelf));
		Assert.True(ui.Stadiums[0].activeSelf && ui.EnviPanel.activeSelf);
		// 0 → 1 → 2 → 3 → 2, saved as enviSet 2.
		Click("NextEnvi", "NextEnvi", "NextEnvi", "PrevEnvi", "SelectEnvironment");
		Assert.Equal(2, Int("enviSet"));
		// Cancel after moving on leaves the saved 2 and returns to the shop with every stadium
		// hidden.
		Click("EnvironmentButton", "NextEnvi", "CancelEnvironment");
		Assert.Equal(2, Int("enviSet"));
		Assert.All(ui.Stadiums, s => Assert.False(s.activeSelf));
		Assert.True(ui.ShopUIPanel.activeSelf);
		Assert.False(ui.EnviPanel.activeSelf || ui.EnviObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstQuickPlayAsksTheModeAndLoadsTheStadiumFiveSecondsLater()
	{
		Menu();
		MainUI ui = UI;
		// Energy is full and the refill timer is off before the first quick play.
		Click("QuickPlayButton");
		Assert.True(ui.GameModePanel.activeSelf);
		Assert.Equal((1f, 0), (EnergyPref, Int("timerstart")));
		// Beginner sets the AI bat speed to 0.9, saves the mode flags, marks firstgame, spends 0.1
		// energy (1 → 0.9), starts the timer, shows loading and shows the banner once.
		Click("Beginner");
		Assert.Equal(0.9f, AiController.batspeed);
		Assert.Equal((1, 0, 0, 1), (Int("Beginner"), Int("Intermediate"), Int("Expert"), Int("firstgame")));
		Assert.Equal((0.9f, 1), (EnergyPref, Int("timerstart")));
		Assert.True(ui.LoadingObject.activeSelf);
		Assert.Equal(1, ui.admobObj.BannerShows);
		// The stadium scene loads between 4.9 s and 5.1 s; enviSet is 0 by default, which gives
		// Environment1.
		Kit.Run(4.9f);
		Assert.Equal("testscene", Engine.ActiveScene);
		Assert.Empty(Engine.Errors);
		Kit.Run(0.2f);
		Assert.Equal("Environment1", Engine.ActiveScene);
	}

	[Fact]
	public void ModesSetTheAiSpeedLaterQuickPlaysSkipThePanelAndNoEnergyStopsThem()
	{
		Menu();
		MainUI ui = UI;
		// Expert gives a speed of 0.84 and Intermediate 0.87. Each choice clears the other mode
		// flags and starts a match at 0.1 energy each.
		Click("GameMode", "CloseGameMode", "Expert");
		Assert.False(ui.GameModePanel.activeSelf);
		Assert.Equal((0.84f, 0, 1), (AiController.batspeed, Int("Beginner"), Int("Expert")));
		Click("Intermediate");
		Assert.Equal((0.87f, 1, 0), (AiController.batspeed, Int("Intermediate"), Int("Expert")));
		Assert.Equal(1, ui.admobObj.BannerShows); // the banner once
		// enviSet 2 loads Environment3 (index + 1). With firstgame set, QuickPlay skips the panel
		// and spends another 0.1: 1 − 3 × 0.1 = 0.7.
		PlayerPrefs.SetInt("enviSet", 2);
		Reload();
		ui = UI;
		Click("QuickPlayButton");
		Assert.False(ui.GameModePanel.activeSelf);
		Assert.True(ui.LoadingObject.activeSelf);
		Assert.Equal(0.7f, EnergyPref, 4);
		Assert.Empty(Engine.Errors);
		Kit.Run(5.1f);
		Assert.Equal("Environment3", Engine.ActiveScene);
		// Menu calls Kit.Fresh, so energy is full again before it is zeroed for the no-energy
		// case.
		Menu();
		ui = UI;
		PlayerPrefs.SetFloat("EnergyValue", 0);
		Kit.Run(0.02f);
		Click("QuickPlayButton");
		Assert.True(ui.NoenergyPanel.activeSelf);
		Assert.False(ui.Mainui.activeSelf || ui.LoadingObject.activeSelf || ui.GameModePanel.activeSelf);
		// Without energy the Career button is blocked too: the no-energy panel stays and the timer
		// stays off.
		Click("NoEnergypanelClose", "CareerButton");
		Assert.False(ui.CareerUI.activeSelf);
		Assert.True(ui.NoenergyPanel.activeSelf);
		Assert.Equal(0, Int("timerstart"));
	}

	[Fact]
	public void ACareerDayStartsAMatchAgainstItsOpponent()
	{
		Menu();
		MainUI ui = UI;
		Click("CareerButton");
		Assert.True(ui.CareerUI.activeSelf);
		Assert.False(ui.Mainui.activeSelf || Career.Day2.activeSelf);
		// Every career name label shows the name typed in Menu.
		Assert.All(Career.Playernames, l => Assert.Equal("Asha", l.text));
		Click("WarmUpButton");
		Assert.True(ui.WarmUpUI.activeSelf && !ui.CareerUI.activeSelf);
		Click("BackInWarmUpUI", "BackInCareerUI");
		Assert.True(ui.Mainui.activeSelf);
		Assert.False(ui.CareerUI.activeSelf || ui.WarmUpUI.activeSelf);
		Click("CareerButton");
		// Day1Button is a CareerMode handler, so it is sent to that object. It saves levelname
		// Day1, sets the opponent Matthew, spends 0.1 energy and starts the timer.
		Send("CareerMode", "Day1Button");
		Assert.Equal(("Day1", "Matthew"), (PlayerPrefs.GetString("levelname"), CareerMode.opponentname));
		Assert.Equal((0.9f, 1), (EnergyPref, Int("timerstart")));
		Assert.True(ui.LoadingObject.activeSelf);
		Assert.Equal(1, Career.admobObj.BannerShows);
		Assert.Empty(Engine.Errors);
		Kit.Run(5.1f);
		Assert.Equal("Environment1", Engine.ActiveScene);
	}

	[Fact]
	public void SavedProgressOpensDaysAndRoundsAndAChampionshipPlaysItsFirstOpenRound()
	{
		Menu();
		// Days 1–5, all four Local rounds and State1 are marked won; enviSet 1 makes the match
		// load Environment2.
		foreach (string k in new[] { "Day1", "Day2", "Day3", "Day4", "Day5", "Local1", "Local2", "Local3", "Local4", "State1" }) PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.SetInt("enviSet", 1);
		Reload();
		CareerMode c = Career;
		// The saved flags open the later days and the Local and State levels, but not InterState
		// or the final winner.
		Assert.True(c.Day2.activeSelf && c.Day5.activeSelf && c.LocalLevel.activeSelf && c.StateLevel.activeSelf && c.fourthlevNames.activeSelf);
		Assert.False(c.InterStateLevel.activeSelf || c.finalWinner.activeSelf);
		Click("CareerButton");
		Send("CareerMode", "LocalLevelButton");
		Assert.True(c.championshipUI.activeSelf && !c.careerUI.activeSelf);
		Send("CareerMode", "PlayInchampionship"); // all played: the last round again
		Assert.Equal(("Local4", "Matthew"), (PlayerPrefs.GetString("levelname"), CareerMode.opponentname));
		Send("CareerMode", "CloseInchampionship");
		// Closing clears the static local flag and returns to the career screen.
		Assert.True(c.careerUI.activeSelf && !c.championshipUI.activeSelf && !CareerMode.local);
		Send("CareerMode", "StateLevelButton");
		Send("CareerMode", "PlayInchampionship");
		// State1 is won, so State2 is the first open round. The two plays cost 0.1 each: 1 → 0.9 →
		// 0.8.
		Assert.Equal(("State2", "Daniel"), (PlayerPrefs.GetString("levelname"), CareerMode.opponentname));
		Assert.Equal(0.8f, EnergyPref, 4);
		Assert.Equal(1, c.admobObj.BannerShows);
		Assert.Empty(Engine.Errors);
		Kit.Run(5.1f);
		Assert.Equal("Environment2", Engine.ActiveScene);
	}

	[Fact]
	public void AMatchUsesEnergyAndTheTimerRefillsItAtZero()
	{
		Menu();
		EnerySystem e = Energy;
		Send("EnerySystem", "GameplayStart");
		// A match start spends 0.1 energy and starts a 600 s refill timer, which is saved together
		// with the closing time.
		Assert.Equal((0.9f, 1, 600f, 600f), (EnergyPref, Int("timerstart"), e.timer, PlayerPrefs.GetFloat("timervalue")));
		// saved with DateTime.Now.ToString(), read back with Convert.ToDateTime in the same culture
		DateTime closed = Convert.ToDateTime(PlayerPrefs.GetString("ClosingTime"));
		Assert.InRange((DateTime.Now - closed).TotalSeconds, 0, 2);
		// 600 − 60.5 = 539.5 s left, shown as 8 : 59; the bar still shows 0.9.
		Kit.Run(60.5f);
		Assert.Equal("8 : 59", e.Energytimer.text);
		Assert.Equal(0.9f, e.energybar.value);
		// With 1 s left the run passes zero: energy refills to 1, the timer stops and its label is
		// disabled until the next match start.
		e.timer = 1;
		Kit.Run(1.1f);
		Assert.Equal((1f, 0, 1f), (EnergyPref, Int("timerstart"), e.energybar.value));
		Assert.False(e.Energytimer.enabled);
		Send("EnerySystem", "GameplayStart");
		Assert.True(e.Energytimer.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TimeAwayCountsAndATimerThatRanOutRefillsAtTheNextStart()
	{
		Menu();
		Send("EnerySystem", "GameplayStart");
		// Two minutes away gives 600 − 120 = 480 s left at the next start, with a small range for
		// run time; energy stays 0.9.
		PlayerPrefs.SetString("ClosingTime", DateTime.Now.AddMinutes(-2).ToString());
		Reload();
		Assert.InRange(Energy.timer, 478f, 481f);
		Assert.Equal((0.9f, 1), (EnergyPref, Int("timerstart")));
		// Twenty minutes is past the 600 s timer, so the start refills energy to 1, stops the
		// timer and zeroes it.
		PlayerPrefs.SetString("ClosingTime", DateTime.Now.AddMinutes(-20).ToString());
		Reload();
		Assert.Equal((1f, 0, 0f), (EnergyPref, Int("timerstart"), Energy.timer));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnergyPacksArePaidUpToFullOrOpenTheNoCoinsPanel()
	{
		Menu();
		MainUI ui = UI;
		PlayerPrefs.SetFloat("EnergyValue", 0.5f);
		Click("EnergyUIEnable");
		// The small pack costs 200 coins for 0.3 energy: 1500 → 1300 and 0.5 → 0.8. The panel then
		// closes.
		Send("BuyEnergySmall", "BuyenergyButton");
		Assert.Equal((1300, 0.8f, 0.8f), (Coins, EnergyPref, Energy.energybar.value));
		Assert.False(ui.EnergyUIPanel.activeSelf);
		Click("EnergyUIEnable");
		// A second pack from 0.8 is capped at 1 but still costs 200: 1100.
		Send("BuyEnergySmall", "BuyenergyButton");
		Assert.Equal((1100, 1f), (Coins, EnergyPref));
		// The full pack needs more than 499 coins. Failing keeps the coins and shows the no-coins
		// panel with the menu hidden.
		PlayerPrefs.SetInt("BatCoins", 499);
		Click("EnergyUIEnable");
		Send("BuyEnergyFull", "BuyenergyButton");
		Assert.Equal(499, Coins);
		Assert.True(ui.NocoinsPanel.activeSelf);
		Assert.False(ui.EnergyUIPanel.activeSelf || ui.Mainui.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NoCoinsInTheShopPutsTheBatsAwayAndTheCoinsPanelLeadsBackToTheMenu()
	{
		Menu();
		MainUI ui = UI;
		Click("ShopUIButton", "BatButton", "PrevBat", "UnlockBatButton"); // GoldBat: 2000 of 1500
		// The no-coins path hides every bat.
		Assert.All(ui.Bats, b => Assert.False(b.activeSelf));
		Click("CoinUIEnable", "CoinUIDisable");
		Assert.True(ui.Mainui.activeSelf && ui.MenuObjects.activeSelf);
		// SelectBat on the default bat keeps BatNo 0.
		Click("ShopUIButton", "BatButton", "SelectBat");
		Assert.Equal(0, Int("BatNo"));
		PlayerPrefs.SetInt("BatCoins", 0);
		// With 0 coins each upgrade kind opens the no-coins panel and hides the bats; the panel is
		// closed before each round.
		foreach (string upgrade in new[] { "SpinButton", "ControlButton", "PowerButton" })
		{
			Click("NoCoinspanelClose", "ShopUIButton", "BatButton", "UpgradeBatButton", upgrade);
			Assert.True(ui.NocoinsPanel.activeSelf);
			Assert.All(ui.Bats, b => Assert.False(b.activeSelf));
		}
		Click("CoinUIEnable", "CoinUIDisable");
		Assert.True(ui.Mainui.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EnergyBoughtFromTheNoEnergyPanelShowsTheMenuAgain()
	{
		Menu();
		MainUI ui = UI;
		PlayerPrefs.SetFloat("EnergyValue", 0);
		Kit.Run(0.02f);
		Click("QuickPlayButton", "EnergyUIEnable");
		Send("BuyEnergySmall", "BuyenergyButton");
		// A pack bought on the no-energy path gives 0 + 0.3 and brings back the menu instead of
		// the no-energy panel.
		Assert.Equal(0.3f, EnergyPref, 4);
		Assert.True(ui.Mainui.activeSelf);
		Assert.False(ui.EnergyUIPanel.activeSelf || ui.NoenergyPanel.activeSelf);
	}

	[Fact]
	public void CoinAndEnergyPanelsOpenAndCloseBackToTheMenu()
	{
		Menu();
		MainUI ui = UI;
		Click("ShopUIButton", "CoinUIEnable", "CoinUIDisable"); // from the shop: the menu stays hidden
		Assert.False(ui.CoinUIPanel.activeSelf || ui.Mainui.activeSelf || ui.MenuObjects.activeSelf);
		Click("BackInShopUI", "CoinUIEnable");
		Assert.True(ui.CoinUIPanel.activeSelf);
		// Stringparticles is turned off so that closing the coins panel can be seen turning it on
		// again.
		ui.Stringparticles.SetActive(false);
		Click("CoinUIDisable");
		Assert.True(ui.Mainui.activeSelf && ui.MenuObjects.activeSelf && ui.Stringparticles.activeSelf && !ui.CoinUIPanel.activeSelf);
		PlayerPrefs.SetInt("BatCoins", 0);
		// Closing the no-coins panel reached from the shop shows the main menu and circlelines.
		Click("ShopUIButton", "BatButton", "NextBat", "UnlockBatButton", "NoCoinspanelClose");
		Assert.True(ui.Mainui.activeSelf && ui.circlelines.activeSelf && !ui.NocoinsPanel.activeSelf);
		PlayerPrefs.SetFloat("EnergyValue", 0);
		Kit.Run(0.02f);
		Click("QuickPlayButton", "EnergyUIEnable");
		Assert.True(ui.EnergyUIPanel.activeSelf && !ui.NoenergyPanel.activeSelf);
		Click("EnergyDisable");
		Assert.True(ui.Mainui.activeSelf && !ui.EnergyUIPanel.activeSelf);
		Click("QuickPlayButton", "NoEnergypanelClose");
		Assert.True(ui.Mainui.activeSelf && ui.MenuObjects.activeSelf && !ui.NoenergyPanel.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RewardedVideosPayCoinsAndEnergy()
	{
		Menu();
		MainUI ui = UI;
		// 100 coins cannot buy the full pack; the two rewarded-video clicks then add 1000 in all:
		// 1100.
		PlayerPrefs.SetInt("BatCoins", 100);
		Click("EnergyUIEnable");
		Send("BuyEnergyFull", "BuyenergyButton");
		Send("WatchAdd", "OnClick");
		Click("CoinUIEnable");
		Send("FreeGB", "OnClick");
		Assert.Equal(1100, Coins);
		// Two match starts take energy down to 0.8, as the 0.9 after one free reward shows. Each
		// reward adds 0.1, and the timer runs until energy reaches 1.
		Send("EnerySystem", "GameplayStart");
		Send("EnerySystem", "GameplayStart");
		Click("EnergyUIEnable");
		Send("FreeEnergy", "OnClick");
		Kit.Run(0.02f);
		Assert.Equal((0.9f, 1), (EnergyPref, Int("timerstart")));
		Send("FreeEnergy", "OnClick"); // full: the timer stops
		Kit.Run(0.02f);
		Assert.Equal((1f, 0), (EnergyPref, Int("timerstart")));
		Assert.Empty(Engine.Errors);
		// the same button in the match screens
		Kit.Fresh("Gameplay_Stadium 1");
		// 0.5 + 0.1 = 0.6.
		PlayerPrefs.SetFloat("EnergyValue", 0.5f);
		Send("FreeEnergy", "OnClick");
		Assert.Equal(0.6f, EnergyPref);
	}

	[Fact]
	public void AchievementsOpenTheGamesServiceScreen()
	{
		Menu();
		Click("Achivements");
		// AchievementsUIShown counts the calls on the singleton, so 1 means one open for the one
		// click.
		Assert.Equal(1, Singleton<GooglePlayManager>.Instance.AchievementsUIShown);
		Assert.Empty(Engine.Errors);
	}
}
