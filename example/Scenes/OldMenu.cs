// The older (NGUI) screens: "Splash" (LoadMenu) and "testscene" (intro, main menu, shop, career,
// energy and coin panels). Panels start inactive as saved in the scene; the scripts turn them on.
// Buttons call the scripts on the objects named "MainUI", "CareerMode", "EnerySystem", "Intro"
// (NGUI's click delegates); the BuyEnergy and AdvertisementTest buttons get OnClick-style calls.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	[Scene("Splash")]
	static void Splash()
	{
		Obj("LoadMenu").AddComponent<LoadMenu>().timer = 3f;
	}

	[Scene("testscene")]
	static void TestScene()
	{
		GameObject Off(string name, Transform parent = null) => Obj(name, parent, null, false);
		// Offs builds n inactive objects named name0..name(n-1): "Scenery" with n 3 gives
		// Scenery0, Scenery1 and Scenery2.
		GameObject[] Offs(string name, int n, Transform parent)
		{
			GameObject[] a = new GameObject[n];
			for (int i = 0; i < n; i++) a[i] = Off(name + i, parent);
			return a;
		}

		// the 3D menu world
		GameObject menuObjects = Obj("MenuObjects"), strings = Obj("Stringparticles"), circles = Obj("circlelines");
		GameObject[] scenery = Offs("Scenery", 3, null);
		FxCycle fx = Obj("Effects").AddComponent<FxCycle>();
		// Only Effect0 starts active; Effect1 and Effect2 are created inactive.
		for (int i = 0; i < 3; i++) Obj("Effect" + i, fx.transform, null, i == 0);
		GameObject batObject = Off("BatObject"), ballObject = Off("BallObject"), enviObject = Off("EnviObject");
		string[] batNames = { "BlueBat", "RedBat", "GreenBat", "BlackBat", "GoldBat" };
		GameObject[] bats = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Every bat is tagged "PlayerBat" and starts inactive under the inactive BatObject.
			bats[i] = Obj(batNames[i], batObject.transform, "PlayerBat", false);
			BatScript b = bats[i].AddComponent<BatScript>();
			// The prices and values grow with the index, and i / 2 is integer division (0, 0, 1,
			// 1, 2). BlueBat (i 0) gets 0 coins, 100 per upgrade, control 0.25 and power 0.25.
			// GreenBat (i 2) gets 1000, 200, 0.5 and 0.375. GoldBat (i 4) gets 2000, 300, 0.5 and
			// 0.5.
			b.batcoins = i * 500;
			b.spincoins = b.controlcoins = b.powercoins = 100 + 50 * i;
			b.spinvalue = 0.25f; b.controlvalue = i < 2 ? 0.25f : 0.5f; b.powervalue = 0.25f + 0.125f * (i / 2);
		}
		GameObject bgm = Obj("BGM");
		bgm.AddComponent<AudioSource>();
		GameObject sfx = Obj("SFX");
		// The array order is click first, coin second, and MainUI receives it in that order as
		// SFXObj.
		AudioSource[] sources = { Part<AudioSource>("ClickSFX", sfx.transform), Part<AudioSource>("CoinSFX", sfx.transform) };

		// the intro: title, press text, the name canvas
		GameObject intro = Obj("Intro");
		intro.AddComponent<TouchController>();
		TouchdisableScript touch = intro.AddComponent<TouchdisableScript>();
		// Both the name canvas and the NGUI root start inactive; TouchdisableScript holds
		// references to both.
		GameObject canvas = Off("NameCanvas"), uiRoot = Off("UIRoot");
		Transform ui = uiRoot.transform;
		touch.title = Obj("Title", intro.transform);
		touch.presstext = Obj("PressText", intro.transform);
		touch.uiroot = uiRoot;
		touch.sceneobjects = scenery;
		touch.fxobj = fx;
		touch.textfeild = Part<InputField>("NameField", canvas.transform);
		touch.canvas = canvas;
		Obj("OkButton", canvas.transform);

		// the NGUI root and its panels
		AndroidAdMobBannerInterstitial admob = Part<AndroidAdMobBannerInterstitial>("AdMob", ui);
		MainUI main = Part<MainUI>("MainUI", ui);
		EnerySystem energy = Part<EnerySystem>("EnerySystem", ui);
		CareerMode career = Part<CareerMode>("CareerMode", ui);
		GameObject mainPanel = Obj("MainMenuPanel", ui);
		// The energy bar and its timer label sit on the main menu panel, not on the energy panel.
		energy.energybar = Part<UISlider>("EnergyBar", mainPanel.transform);
		energy.Energytimer = Part<UILabel>("EnergyTimer", mainPanel.transform);

		main.BGM = bgm;
		main.SFXObj = sources;
		main.Mainui = mainPanel;
		main.MenuObjects = menuObjects;
		main.Stringparticles = strings;
		main.circlelines = circles;
		main.BatObject = batObject;
		main.BallObject = ballObject;
		main.EnviObject = enviObject;
		main.Bats = bats;
		main.Balls = Offs("Ball", 3, ballObject.transform);
		main.Stadiums = Offs("Stadium", 3, enviObject.transform);
		main.energyObj = energy;
		main.admobObj = admob;

		// Every panel created with Off starts inactive; the children built with Obj under it are
		// active but hidden with their parent.
		main.SettingPanel = Off("SettingPanel", ui);
		Transform set = main.SettingPanel.transform;
		main.Musicon = Obj("Musicon", set); main.Musicoff = Obj("Musicoff", set);
		main.Soundon = Obj("Soundon", set); main.Soundoff = Obj("Soundoff", set);
		main.volumeSlider = Part<UISlider>("VolumeSlider", set);

		main.ShopUI = Off("ShopUI", ui);
		Transform shop = main.ShopUI.transform;
		main.ShopUIPanel = Obj("ShopUIPanel", shop);
		main.BatUIPanel = Off("BatUIPanel", shop);
		Transform batPanel = main.BatUIPanel.transform;
		main.unlockBat = Obj("UnlockBat", batPanel);
		Part<UILabel>("BatCost", main.unlockBat.transform);
		main.selectbat = Obj("SelectBat", batPanel);
		main.upgradebat = Obj("UpgradeBat", batPanel);
		main.spin = Part<UISprite>("Spin", batPanel);
		main.control = Part<UISprite>("Control", batPanel);
		main.power = Part<UISprite>("Power", batPanel);
		main.UpgradebatPanel = Off("UpgradebatPanel", shop);
		Transform upg = main.UpgradebatPanel.transform;
		main.upgspin = Part<UISprite>("UpgSpin", upg);
		main.upgcontrol = Part<UISprite>("UpgControl", upg);
		main.upgpower = Part<UISprite>("UpgPower", upg);
		main.spincost = Part<UILabel>("SpinCost", upg);
		main.controlcost = Part<UILabel>("ControlCost", upg);
		main.powercost = Part<UILabel>("PowerCost", upg);
		main.BallUIPanel = Off("BallUIPanel", shop);
		main.EnviPanel = Off("EnviPanel", shop);

		main.CoinUIPanel = Off("CoinUIPanel", ui);
		main.NocoinsPanel = Off("NocoinsPanel", ui);
		main.EnergyUIPanel = Off("EnergyUIPanel", ui);
		main.NoenergyPanel = Off("NoenergyPanel", ui);
		main.CareerUI = Off("CareerUI", ui);
		main.WarmUpUI = Off("WarmUpUI", ui);
		main.GameModePanel = Off("GameModePanel", ui);
		main.LoadingObject = Off("Loading", ui);
		// The three coin labels sit on the main panel, the shop and the coin panel, in that order.
		main.coinsText = new[] { Part<UILabel>("Coins", mainPanel.transform), Part<UILabel>("ShopCoins", shop), Part<UILabel>("CoinPanelCoins", main.CoinUIPanel.transform) };

		// rewarded videos and energy packs
		Obj("FreeGB", main.CoinUIPanel.transform).AddComponent<AdvertisementTest>();
		Obj("WatchAdd", main.NocoinsPanel.transform).AddComponent<AdvertisementTest>();
		Obj("FreeEnergy", main.EnergyUIPanel.transform).AddComponent<AdvertisementTest>().energy = energy;
		// These arrays run in parallel by index. BuyEnergySmall costs 200 with energypercent 0.3,
		// and BuyEnergyFull costs 500 with 1.
		int[] cost = { 200, 500 };
		float[] percent = { 0.3f, 1f };
		string[] pack = { "BuyEnergySmall", "BuyEnergyFull" };
		for (int i = 0; i < 2; i++)
		{
			BuyEnergy buy = Obj(pack[i], main.EnergyUIPanel.transform).AddComponent<BuyEnergy>();
			buy.energycost = cost[i]; buy.energypercent = percent[i];
			buy.energyobj = energy; buy.EnergyUI = main.EnergyUIPanel; buy.mainobj = main;
		}

		// career: the days, the championship levels and their rounds
		Transform car = main.CareerUI.transform;
		// Only Day1 and FirstlevNames start active; the later days, the levels and the later
		// rounds start inactive.
		career.Day1 = Obj("Day1", car);
		career.Day2 = Off("Day2", car); career.Day3 = Off("Day3", car);
		career.Day4 = Off("Day4", car); career.Day5 = Off("Day5", car);
		career.LocalLevel = Off("LocalLevel", car); career.StateLevel = Off("StateLevel", car);
		career.InterStateLevel = Off("InterStateLevel", car); career.ContinentalLevel = Off("ContinentalLevel", car);
		career.InternationalLevel = Off("InternationalLevel", car);
		career.championshipUI = Off("ChampionshipUI", ui);
		Transform champ = career.championshipUI.transform;
		career.FirstlevNames = Obj("FirstlevNames", champ);
		career.SecondlevNames = Off("SecondlevNames", champ);
		career.ThirdlevNames = Off("ThirdlevNames", champ);
		career.fourthlevNames = Off("fourthlevNames", champ);
		career.finalWinner = Off("FinalWinner", champ);
		career.Playernames = new[] { Part<UILabel>("CareerPlayerName", car), Part<UILabel>("ChampionshipPlayerName", champ) };
		career.careerUI = main.CareerUI;
		career.energyObj = energy;
		// CareerMode shares the same MainUI, EnerySystem and AdMob instances that MainUI holds.
		career.mainobj = main;
		career.admobObj = admob;
	}
}
