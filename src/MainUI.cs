/*
 * Drives the main menu scene: it restores saved audio, volume, coin and energy state from
 * PlayerPrefs, then switches panels on and off in response to button callbacks. PlayerPrefs is the
 * shared storage: coins (BatCoins), the chosen bat, ball and stadium indexes, difficulty flags and
 * per-bat upgrade levels are written there and read back each frame or when a panel opens. The
 * shop browses three carousels of preview objects in which one entry is kept active, and the
 * active one is what select, unlock and upgrade act on. A quick match needs energy, asks for a
 * difficulty on the first run, then loads one of three environment scenes after a five-second
 * delay.
 */
using UnityEngine;
using SA.Common.Pattern;

public class MainUI : MonoBehaviour {

    public GameObject BGM;
    public AudioSource[] SFXObj;
    public GameObject SettingPanel;
    public GameObject Mainui;
    public GameObject ShopUIPanel;
    public GameObject BatUIPanel;
    public GameObject BallUIPanel;
    public GameObject ShopUI;
    public GameObject UpgradebatPanel;
    public GameObject CoinUIPanel;
    public GameObject CareerUI;
    public GameObject WarmUpUI;
    public GameObject GameModePanel;
    public GameObject Musicon;
    public GameObject Musicoff;
    public GameObject Soundon;
    public GameObject Soundoff;
    public GameObject MenuObjects;
    public UISlider volumeSlider;
    public GameObject EnviPanel;
    public GameObject EnviObject;
   
    public GameObject BallObject;

    public GameObject BatObject;
    public GameObject []Stadiums;
    public GameObject[] Balls;
    public GameObject []Bats;
    public GameObject unlockBat;
    public GameObject selectbat;
    public GameObject upgradebat;
    public UISprite  power;
    public UISprite control;
    public UISprite spin;
    
    public UISprite upgpower;
    public UISprite upgspin;
    public UISprite upgcontrol;


    public UILabel[] coinsText;


    /// <summary>
    /// Static, so the chosen mode is still set after the gameplay scene loads and can be read by
    /// other scripts there.
    /// </summary>
    public static bool quickplay;
    public static bool careerMode;

    public GameObject Stringparticles;
    public GameObject circlelines;
 

    public GameObject LoadingObject;

    public GameObject EnergyUIPanel;

   
    public GameObject NocoinsPanel;
    public GameObject NoenergyPanel;
    public EnerySystem energyObj;

    /// <summary>
    /// Set after the first banner request, so each MainUI instance shows the banner at most once,
    /// whichever start path runs.
    /// </summary>
    bool addcame = false;

    public AndroidAdMobBannerInterstitial admobObj;


    /// <summary>
    /// True while the shop is open; CoinUIDisable reads it to decide whether closing the coin panel
    /// returns to the main menu. Failed purchases clear it because they also close the shop.
    /// </summary>
    bool shopui=false; 
    /// <summary>
    /// BatScript of the bat currently shown in the bat carousel; updated by BatButton, PrevBat,
    /// NextBat and UnlockBatButton.
    /// </summary>
    BatScript batscrpt;

    /// <summary>
    /// The PlayerBat-tagged object and its BatScript, cached when the upgrade panel opens;
    /// SpinButton, ControlButton, PowerButton and BackInUpgrade use them, so UpgradeBatButton must
    /// run first.
    /// </summary>
    GameObject upgradeBatObj;

    BatScript upgbat;

    public UILabel spincost;

    public UILabel controlcost;

    public UILabel powercost;

    void Start () {
        // Resets the static set counters on gamePlayUI, so each visit to the menu starts the next
        // match from zero.
        gamePlayUI.setno = 0;
        gamePlayUI.oSets = 0;
        gamePlayUI.pSets = 0;

        // Initialassign stays 0 until this block stores 1, so the defaults (music and sound on,
        // half volume, 1500 coins, full energy) are written only once.
        if (PlayerPrefs.GetInt("Initialassign") == 0)
        {
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.SetFloat("volumeslider", 0.5f);
            PlayerPrefs.SetInt("BatCoins", 1500);
            PlayerPrefs.SetInt("Initialassign", 1);

			PlayerPrefs.SetFloat("EnergyValue",1);
			energyObj.energybar.value=1;
        }

        // A stored 0 means music plays; the button left visible is the one that flips it, so
        // Musicon shows only while music is off.
        if (PlayerPrefs.GetInt("Music")==0)
        {
            Musicon.SetActive(false);
            Musicoff.SetActive(true);
            BGM.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            Musicon.SetActive(true);
            Musicoff.SetActive(false);
            BGM.GetComponent<AudioSource>().enabled = false;
        }
        if (PlayerPrefs.GetInt("Sound")==0)
        {
            Soundon.SetActive(false);
            Soundoff.SetActive(true);
            foreach (AudioSource aud in SFXObj)
            { 
                aud.enabled = true;
            
            }
        }
        else
        {
            Soundon.SetActive(true);
            Soundoff.SetActive(false);
            foreach (AudioSource aud in SFXObj)
            {
                aud.enabled = false;

            }
        }

       
            // Only the slider is restored here; Start does not apply the value to the
            // AudioSources, which happens in OkInSettingsPanel.
            volumeSlider.value = PlayerPrefs.GetFloat("volumeslider");
   
        // When GamePlayManager.upgrade is set, the menu opens straight on the bat panel, and the
        // flag is cleared so a later visit lands on the normal menu.
        if (GamePlayManager.upgrade)
        {
            Mainui.SetActive(false);
            ShopUIButton();

            BatButton();
            GamePlayManager.upgrade = false;
        }
	}

    /// <summary>
    /// Polls PlayerPrefs every frame, so the coin labels and the energy bar follow any purchase or
    /// energy change without explicit refresh calls.
    /// </summary>
    void Update() {

        foreach (UILabel text in coinsText) {
            text.text = PlayerPrefs.GetInt("BatCoins").ToString();
        }


        energyObj.energyvalue=PlayerPrefs.GetFloat("EnergyValue");
		energyObj.energybar.value=energyObj.energyvalue;

		// While the bar is exactly full (1), energyObj.timer is reset to zero on every frame.
		if(energyObj.energyvalue==1){
		energyObj.timer=0f;
		}

    }

	/// <summary>
	/// Opens the Google Play achievements screen through the shared GooglePlayManager singleton.
	/// </summary>
	public void Achivements(){

		Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();

	}


    #region NOCOINSPANEL

    /// <summary>
    /// Swaps the no-coins prompt for the coin panel.
    /// </summary>
    public void CoinUIEnable()
    {
        NocoinsPanel.SetActive(false);
        CoinUIPanel.SetActive(true);
    }

    /// <summary>
    /// Closing the coin panel restores the main menu visuals only when the shop is not open; inside
    /// the shop, the shop view is left as it is.
    /// </summary>
    public void CoinUIDisable()
    {
        CoinUIPanel.SetActive(false);
        if (!shopui)
        {
            Stringparticles.SetActive(true);
            circlelines.SetActive(true);
            Mainui.SetActive(true);
            MenuObjects.SetActive(true);
        }
 
    }

    #endregion
   
    #region NOENERGYPANNEL
    public void EnergyUIEnable() {
        NoenergyPanel.SetActive(false);
        EnergyUIPanel.SetActive(true);
    }

    /// <summary>
    /// Unlike NoEnergypanelClose, this brings back only Mainui, not the particles, lines or
    /// MenuObjects.
    /// </summary>
    public void EnergyDisable() {
        EnergyUIPanel.SetActive(false);
        Mainui.SetActive(true);
    }


    public void NoEnergypanelClose() {

        NoenergyPanel.SetActive(false);
        Stringparticles.SetActive(true);
        circlelines.SetActive(true);
        Mainui.SetActive(true);
        MenuObjects.SetActive(true);

    }


    public void NoCoinspanelClose()
    {
        NocoinsPanel.SetActive(false);
        Stringparticles.SetActive(true);
        circlelines.SetActive(true);
        Mainui.SetActive(true);
        MenuObjects.SetActive(true);
    }
 
    #endregion

    #region sETTINGS
    /// <summary>
    /// The Music and Sound prefs use 0 for on and 1 for off; Start reads them back with the same
    /// meaning.
    /// </summary>
    public void MusicOn()
    {
        BGM.GetComponent<AudioSource>().enabled = true;
        Musicon.SetActive(false);
        Musicoff.SetActive(true);
        PlayerPrefs.SetInt("Music", 0);
    }
    public void MusicOff()
    {

        BGM.GetComponent<AudioSource>().enabled = false;
        Musicon.SetActive(true);
        Musicoff.SetActive(false);
        PlayerPrefs.SetInt("Music", 1);

    }

    public void SoundOn()
    {
        // Disabling each AudioSource component silences effects without touching their volume, so
        // the slider setting survives toggling.
        foreach (AudioSource aud in SFXObj) {
            aud.enabled = true;
        }
            
        Soundon.SetActive(false);
        Soundoff.SetActive(true);
        PlayerPrefs.SetInt("Sound", 0);

    }
    public void SoundOff()
    {
        foreach (AudioSource aud in SFXObj)
        {
            aud.enabled = false;
        }
        Soundon.SetActive(true);
        Soundoff.SetActive(false);
        PlayerPrefs.SetInt("Sound", 1);

    }

    public void SettingsButton()
    {
       
        Mainui.SetActive(false);
        SettingPanel.SetActive(true);

    }
    /// <summary>
    /// The slider value (0 to 1) is saved and applied only when the player confirms; it becomes the
    /// volume of BGM and of every effects source.
    /// </summary>
    public void OkInSettingsPanel()
    {
        Mainui.SetActive(true);
        SettingPanel.SetActive(false);
        PlayerPrefs.SetFloat("volumeslider", volumeSlider.value);
        foreach (AudioSource aud in SFXObj)
        {
            aud.volume =volumeSlider.value;
        }
        BGM.GetComponent<AudioSource>().volume = volumeSlider.value;
    }

    #endregion 
    
    #region PICKERPANEL
    /// <summary>
    /// Needs a non-zero energy bar. The first quick play ever opens the difficulty panel, whose
    /// buttons then start the match; later ones start at once without asking for a difficulty.
    /// </summary>
    public void QuickPlayButton()
    {
		if (energyObj.energybar.value>0)
		{
            Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "QuickPlayButton", " ");

            quickplay = true;
            careerMode = false;
            if (PlayerPrefs.GetInt("firstgame") == 0)
            {
                GameModePanel.SetActive(true);
            }
            else
            {
                LoadingObject.SetActive(true);
                if (!addcame)
                {
                    admobObj.ShowBanner();
                    addcame = true;
                }
                // The scene loads five seconds later while LoadingObject is shown;
                // energyObj.GameplayStart is called right away.
                Invoke("LoadGamePlayScene", 5);
				energyObj.GameplayStart();
            }
        }
        else
        {
            // With no energy, the menu is swapped for the no-energy prompt.
            NoenergyPanel.SetActive(true);
            Mainui.SetActive(false);
        }
    }
    public void GameMode()
    {
        GameModePanel.SetActive(true);
    }
    public void CloseGameMode()
    {
        GameModePanel.SetActive(false);
    }
	/// <summary>
	/// Each difficulty button sets exactly one of the Beginner, Intermediate and Expert flags to 1,
	/// marks firstgame so QuickPlayButton stops asking, and writes its own AiController.batspeed
	/// (0.9, 0.87 or 0.84) before starting the delayed load.
	/// </summary>
	public void Beginner(){
        quickplay = true;
        careerMode = false;

        PlayerPrefs.SetInt("Beginner", 1);
        PlayerPrefs.SetInt("Intermediate", 0);
        PlayerPrefs.SetInt("Expert", 0);
		PlayerPrefs.SetInt("firstgame", 1);
		AiController.batspeed =0.9f;

        energyObj.GameplayStart();
        LoadingObject.SetActive(true);
        Invoke("LoadGamePlayScene", 5);
		if(!addcame){
            admobObj.ShowBanner();
			addcame=true;
		}
	}
	public void Intermediate(){
        quickplay = true;
        careerMode = false;

        PlayerPrefs.SetInt("Beginner", 0);
        PlayerPrefs.SetInt("Intermediate", 1);
        PlayerPrefs.SetInt("Expert", 0);
		PlayerPrefs.SetInt("firstgame", 1);
		AiController.batspeed =0.87f;

        energyObj.GameplayStart();
        LoadingObject.SetActive(true);
		if(!addcame){
            admobObj.ShowBanner();
			addcame=true;
		}
        Invoke("LoadGamePlayScene", 5);
    }
	public void Expert(){
        quickplay = true;
        careerMode = false;

        PlayerPrefs.SetInt("Beginner", 0);
        PlayerPrefs.SetInt("Intermediate", 0);
        PlayerPrefs.SetInt("Expert", 1);
		PlayerPrefs.SetInt("firstgame", 1);
		AiController.batspeed =0.84f;

        energyObj.GameplayStart();
        LoadingObject.SetActive(true);
		if(!addcame){
            admobObj.ShowBanner();
			addcame=true;
		}
        Invoke("LoadGamePlayScene", 5);
    }

    /// <summary>
    /// Maps enviSet to a scene: 0, 1 and 2 load Environment1, Environment2 and Environment3; any
    /// other stored value loads nothing.
    /// </summary>
    public void LoadGamePlayScene()
    {
		if (PlayerPrefs.GetInt ("enviSet") == 0) {
			Application.LoadLevel ("Environment1");
		}
		if (PlayerPrefs.GetInt ("enviSet") == 1) {
			Application.LoadLevel ("Environment2");
		}
		if (PlayerPrefs.GetInt ("enviSet") == 2) {
			Application.LoadLevel ("Environment3");
		}
       

    }
    #endregion

	#region CAREERMODE
	/// <summary>
	/// Same energy check as quick play, but career mode opens the career panel instead of loading a
	/// scene.
	/// </summary>
	public void CareerButton()
	{
		if (energyObj.energybar.value>0)
		{
            Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Menu", "CareerButton", " ");
            careerMode = true;
			quickplay = false;
			Mainui.SetActive(false);
			CareerUI.SetActive(true);
		}
		else
		{
			NoenergyPanel.SetActive(true);
			Mainui.SetActive(false);
		}
	}

	public void BackInCareerUI()
	{
		Mainui.SetActive(true);
		CareerUI.SetActive(false);
	}
	public void WarmUpButton()
	{
		CareerUI.SetActive(false);
		WarmUpUI.SetActive(true);
	}

	public void BackInWarmUpUI()
	{
		CareerUI.SetActive(true);
		WarmUpUI.SetActive(false);
	}
	#endregion
	
	#region SHOPUI
	/// <summary>
	/// Hides the menu decorations and sets shopui, so the coin panel knows not to restore them when
	/// it closes.
	/// </summary>
	public void ShopUIButton(){
        shopui = true;
        Stringparticles.SetActive(false);
        circlelines.SetActive(false);
		Mainui.SetActive(false);
		MenuObjects.SetActive(false);
		ShopUI.SetActive(true);
		
	}
	public void BackInShopUI(){
        shopui = false;
        Stringparticles.SetActive(true);
        circlelines.SetActive(true);
		Mainui.SetActive(true);
		MenuObjects.SetActive(true);

        ShopUI.SetActive(false);
	}
	#endregion

	#region BATS
	/// <summary>
	/// Shows the bat saved in BatNo (0 if never set) as the first carousel entry. It then shows
	/// either the unlock button with that bat's price or the select and upgrade buttons, and fills
	/// the three stat bars from its BatScript.
	/// </summary>
	public void BatButton()
	{
		ShopUIPanel.SetActive(false);
		BatUIPanel.SetActive(true);
		BatObject.SetActive(true);
		int no = PlayerPrefs.GetInt("BatNo");
		Bats[no].SetActive(true);
		batscrpt=Bats[no].GetComponent<BatScript>();

		if (batscrpt.locked) {
			unlockBat.SetActive(true);
			// The price goes into a child named BatCost under unlockBat.
			unlockBat.transform.FindChild("BatCost").GetComponent<UILabel> ().text = batscrpt.batcoins.ToString ();
			selectbat.SetActive (false);
			upgradebat.SetActive (false);
		} else {
			unlockBat.SetActive(false);
			selectbat.SetActive (true);
			upgradebat.SetActive (true);
		}
		spin.fillAmount = batscrpt.spinvalue;

		control.fillAmount = batscrpt.controlvalue;

		power.fillAmount = batscrpt.powervalue;
	}
	public void BackInBatPanel()
	{
		BatUIPanel.SetActive(false);
		ShopUIPanel.SetActive(true);
		BatObject.SetActive(false);
		// Hides every bat, so the next BatButton starts with only the saved one active.
		foreach (GameObject Bat in Bats){
			
			Bat.SetActive(false);
		}
		
	}
	/// <summary>
	/// Stores the index of the active bat. Indexes 0 to 4 are hard-coded, so Bats needs at least
	/// five entries; if several were active, the highest index would win. The select button is
	/// hidden while a locked bat is shown. The bat is then hidden and the view returns to the shop
	/// list.
	/// </summary>
	public void SelectBat()
	{   if(Bats[0].activeInHierarchy){
		PlayerPrefs.SetInt("BatNo",0);
	}
		if(Bats[1].activeInHierarchy){
			PlayerPrefs.SetInt("BatNo",1);
		}
		if(Bats[2].activeInHierarchy){
			PlayerPrefs.SetInt("BatNo",2);
		}
		if(Bats[3].activeInHierarchy){
			PlayerPrefs.SetInt("BatNo",3);
		}
		if(Bats[4].activeInHierarchy){
			PlayerPrefs.SetInt("BatNo",4);
		}

		int no = PlayerPrefs.GetInt("BatNo");
		Bats[no].SetActive(false);
		BatUIPanel.SetActive(false);
		ShopUIPanel.SetActive(true);
		BatObject.SetActive(false);
	}
	/// <summary>
	/// Steps the carousel back by one with wrap-around, so 0 goes to 4. Only the first active bat
	/// found is moved. If none is active, batscrpt keeps its previous value and the buttons show
	/// that bat's data.
	/// </summary>
	public void PrevBat(){
		
		if(Bats[0].activeInHierarchy)
		{
			Bats[0].SetActive(false);
			Bats[4].SetActive(true);
			batscrpt=Bats[4].GetComponent<BatScript>();
		}
		else if(Bats[1].activeInHierarchy)
		{
			Bats[1].SetActive(false);
			Bats[0].SetActive(true);
			batscrpt=Bats[0].GetComponent<BatScript>();
		}
		else if(Bats[2].activeInHierarchy)
		{
			Bats[2].SetActive(false);
			Bats[1].SetActive(true);
			batscrpt=Bats[1].GetComponent<BatScript>();
		}
		else if(Bats[3].activeInHierarchy)
		{
			Bats[3].SetActive(false);
			Bats[2].SetActive(true);
			batscrpt=Bats[2].GetComponent<BatScript>();
		}
		else if(Bats[4].activeInHierarchy)
		{
			Bats[4].SetActive(false);
			Bats[3].SetActive(true);
			batscrpt=Bats[3].GetComponent<BatScript>();
		}
		// Refreshes the buttons and stat bars for the bat just shown, as BatButton does.
		if (batscrpt.locked) {
			unlockBat.SetActive(true);
			unlockBat.transform.FindChild("BatCost").GetComponent<UILabel> ().text = batscrpt.batcoins.ToString ();
			selectbat.SetActive (false);
			upgradebat.SetActive (false);
		} else {
			unlockBat.SetActive(false);
			selectbat.SetActive (true);
			upgradebat.SetActive (true);
		}
		spin.fillAmount = batscrpt.spinvalue;
		
		control.fillAmount = batscrpt.controlvalue;
		
		power.fillAmount = batscrpt.powervalue;
	}
	/// <summary>
	/// Forward step with wrap-around, 4 back to 0; otherwise the same as PrevBat.
	/// </summary>
	public void NextBat(){
		
		if(Bats[0].activeInHierarchy)
		{
			Bats[0].SetActive(false);
			Bats[1].SetActive(true);
			batscrpt=Bats[1].GetComponent<BatScript>();
		}
		else if(Bats[1].activeInHierarchy)
		{
			Bats[1].SetActive(false);
			Bats[2].SetActive(true);
			batscrpt=Bats[2].GetComponent<BatScript>();
		}
		else if(Bats[2].activeInHierarchy)
		{
			Bats[2].SetActive(false);
			Bats[3].SetActive(true);
			batscrpt=Bats[3].GetComponent<BatScript>();
		}
		else if(Bats[3].activeInHierarchy)
		{
			Bats[3].SetActive(false);
			Bats[4].SetActive(true);
			batscrpt=Bats[4].GetComponent<BatScript>();
		}
		else if(Bats[4].activeInHierarchy)
		{
			Bats[4].SetActive(false);
			Bats[0].SetActive(true);
			batscrpt=Bats[0].GetComponent<BatScript>();
		}
		if (batscrpt.locked) {
			unlockBat.SetActive(true);
			unlockBat.transform.FindChild("BatCost").GetComponent<UILabel> ().text = batscrpt.batcoins.ToString ();
			selectbat.SetActive (false);
			upgradebat.SetActive (false);
		} else {
			unlockBat.SetActive(false);
			selectbat.SetActive (true);
			upgradebat.SetActive (true);
		}
		spin.fillAmount = batscrpt.spinvalue;
		
		control.fillAmount = batscrpt.controlvalue;
		
		power.fillAmount = batscrpt.powervalue;
	}

    /// <summary>
    /// Buys the bat tagged PlayerBat. For example, 1500 coins and a price of 1000 leave 500 stored.
    /// A purchase also saves 1 under the bat's GameObject name and clears locked on the running
    /// BatScript.
    /// </summary>
    public void UnlockBatButton()
    {
        int coins = PlayerPrefs.GetInt("BatCoins");

        batscrpt=GameObject.FindGameObjectWithTag("PlayerBat").GetComponent<BatScript>();

        string batname=GameObject.FindGameObjectWithTag("PlayerBat").name;

        int batcoins=batscrpt.batcoins;

        if (coins >= batcoins)
        {
            coins = coins - batcoins;
			PlayerPrefs.SetInt("BatCoins", coins);
            unlockBat.SetActive(false);
            selectbat.SetActive(true);
            upgradebat.SetActive(true);
            batscrpt.locked = false;
            PlayerPrefs.SetInt(batname, 1);
            
        }
        else
        {
            // With too few coins, the whole shop closes, the bats are hidden and the no-coins
            // prompt appears; shopui is cleared so closing the coin panel later restores the main
            // menu.
            print("no coins");
            shopui = false;
            foreach (GameObject Bat in Bats) Bat.SetActive(false);
            BatUIPanel.SetActive(false);
            BatObject.SetActive(false);
            ShopUIPanel.SetActive(true);
            ShopUI.SetActive(false);
            NocoinsPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Caches the PlayerBat object and script for the three upgrade buttons and fills the upgrade
    /// bars and price labels from them.
    /// </summary>
    public void UpgradeBatButton()
    {
        upgradeBatObj=GameObject.FindGameObjectWithTag("PlayerBat");
		upgbat=upgradeBatObj.GetComponent<BatScript>();
		upgspin.fillAmount=upgbat.spinvalue;
		upgcontrol.fillAmount=upgbat.controlvalue;
		upgpower.fillAmount=upgbat.powervalue;
		spincost.text=upgbat.spincoins.ToString();
		
		powercost.text=upgbat.powercoins.ToString();
		
		controlcost.text=upgbat.controlcoins.ToString();

		BatUIPanel.SetActive(false);
		UpgradebatPanel.SetActive(true);
	}
	/// <summary>
	/// Copies the possibly upgraded values back onto the bat panel bars.
	/// </summary>
	public void BackInUpgrade()
	{
		BatUIPanel.SetActive(true);
		UpgradebatPanel.SetActive(false);
		spin.fillAmount=upgbat.spinvalue;
		control.fillAmount=upgbat.controlvalue;
		power.fillAmount=upgbat.powervalue;


	}
	/// <summary>
	/// The price is checked before the bar. With enough coins and a full bar nothing happens; with
	/// too few coins the player is sent to the no-coins prompt even if the bar is full.
	/// </summary>
	public void SpinButton()
	{   
        int spinprice =upgradeBatObj.GetComponent<BatScript>().spincoins;
        int coins=PlayerPrefs.GetInt("BatCoins");
        if (coins >= spinprice) {
            if (upgspin.fillAmount < 1) {
                coins=coins-spinprice;
				PlayerPrefs.SetInt("BatCoins",coins);
				// Each purchase adds a quarter and doubles the next price. For example, a bar at
				// 0.5 with a price of 200 becomes 0.75 with a price of 400, and 200 coins are
				// taken. From 0, four buys fill the bar, since 0.25 steps add up exactly to 1.
				upgspin.fillAmount=upgspin.fillAmount+0.25f;
				upgbat.spinvalue=upgbat.spinvalue+0.25f;
				upgbat.spincoins=upgbat.spincoins*2;
				spincost.text=upgbat.spincoins.ToString();
				// Saved under the bat's GameObject name plus a suffix, name+"spin" and
				// name+"spincoins".
				PlayerPrefs.SetFloat(upgradeBatObj.name+"spin",upgbat.spinvalue);
				PlayerPrefs.SetInt(upgradeBatObj.name+"spincoins",upgbat.spincoins);
			}
		}
		else
		{
			print("No coins");
			shopui=false;
			foreach (GameObject Bat in Bats) Bat.SetActive(false);
			UpgradebatPanel.SetActive(false);
			BatObject.SetActive(false);
			ShopUIPanel.SetActive(true);
			ShopUI.SetActive(false);

            NocoinsPanel.SetActive(true);

        }

    }


	/// <summary>
	/// Same rules as SpinButton, applied to control with its own price and keys.
	/// </summary>
	public void ControlButton()
	{
        int controlprice =upgradeBatObj.GetComponent<BatScript>().controlcoins;
		int coins=PlayerPrefs.GetInt("BatCoins");
        
            if (coins >= controlprice) {
                if (upgcontrol.fillAmount < 1) {
                coins=coins-controlprice;
				PlayerPrefs.SetInt("BatCoins",coins);
				upgcontrol.fillAmount=upgcontrol.fillAmount+0.25f;
				upgbat.controlvalue=upgbat.controlvalue+0.25f;
				upgbat.controlcoins=upgbat.controlcoins*2;
				controlcost.text=upgbat.controlcoins.ToString();
				PlayerPrefs.SetFloat(upgradeBatObj.name+"control",upgbat.controlvalue);
				PlayerPrefs.SetInt(upgradeBatObj.name+"controlcoins",upgbat.controlcoins);
			}
		}

		else
		{

			print("No coins");
			shopui=false;
			foreach (GameObject Bat in Bats) Bat.SetActive(false);
			UpgradebatPanel.SetActive(false);
			BatObject.SetActive(false);
			ShopUIPanel.SetActive(true);
			ShopUI.SetActive(false);

            NocoinsPanel.SetActive(true);

        }

    }
	/// <summary>
	/// Same rules as SpinButton, applied to power with its own price and keys.
	/// </summary>
	public void PowerButton()
	{
        int powerprice=upgradeBatObj.GetComponent<BatScript>().powercoins;
		int coins=PlayerPrefs.GetInt("BatCoins");
       
            if (coins >= powerprice) {
                if (upgpower.fillAmount < 1) {
                coins=coins-powerprice;
				PlayerPrefs.SetInt("BatCoins",coins);
				upgpower.fillAmount=upgpower.fillAmount+0.25f;
				upgbat.powervalue=upgbat.powervalue+0.25f;
				upgbat.powercoins=upgbat.powercoins*2;
				powercost.text=upgbat.powercoins.ToString();
				PlayerPrefs.SetFloat(upgradeBatObj.name+"power",upgbat.powervalue);
				PlayerPrefs.SetInt(upgradeBatObj.name+"powercoins",upgbat.powercoins);
			}
		}

		else
		{


			print("No coins");
			shopui=false;
			foreach (GameObject Bat in Bats) Bat.SetActive(false);
			UpgradebatPanel.SetActive(false);
			BatObject.SetActive(false);
			ShopUIPanel.SetActive(true);
			ShopUI.SetActive(false);

            NocoinsPanel.SetActive(true);

        }

    }



    #endregion

    #region BALLS
    /// <summary>
    /// Shows the saved BallNo entry; balls have no lock or price here.
    /// </summary>
    public void BallButton()
	{
		ShopUIPanel.SetActive(false);
		BallUIPanel.SetActive(true);
		BallObject.SetActive(true);
		int no = PlayerPrefs.GetInt("BallNo");
		Balls[no].SetActive(true);
		
	}
	public void BackInBallPanel()
	{
		BallUIPanel.SetActive(false);
		ShopUIPanel.SetActive(true);
		BallObject.SetActive(false);
		foreach (GameObject Ball in Balls){
			
			Ball.SetActive(false);
		}
		
	}
	/// <summary>
	/// Indexes 0 to 2 are hard-coded, so Balls needs three entries; the last active one found is
	/// stored.
	/// </summary>
	public void SelectBall()
	{   if(Balls[0].activeInHierarchy){
		    PlayerPrefs.SetInt("BallNo",0);
	    }
		if(Balls[1].activeInHierarchy){
			PlayerPrefs.SetInt("BallNo",1);
		}
		if(Balls[2].activeInHierarchy){
			PlayerPrefs.SetInt("BallNo",2);
		}
		int no = PlayerPrefs.GetInt("BallNo");
		Balls[no].SetActive(false);
		BallUIPanel.SetActive(false);
		ShopUIPanel.SetActive(true);
		BallObject.SetActive(false);
	}
	/// <summary>
	/// Backward step over three balls, wrapping from 0 to 2; NextBall wraps from 2 to 0.
	/// </summary>
	public void PrevBall(){
		
		if(Balls[0].activeInHierarchy)
		{
			Balls[0].SetActive(false);
			Balls[2].SetActive(true);
			
		}
		else if(Balls[1].activeInHierarchy)
		{
			Balls[1].SetActive(false);
			Balls[0].SetActive(true);
			
		}
		else if(Balls[2].activeInHierarchy)
		{
			Balls[2].SetActive(false);
			Balls[1].SetActive(true);
			
		}
		
		
	}
	public void NextBall(){
		
		if(Balls[0].activeInHierarchy)
		{
			Balls[0].SetActive(false);
			Balls[1].SetActive(true);
			
		}
		else if(Balls[1].activeInHierarchy)
		{
			Balls[1].SetActive(false);
			Balls[2].SetActive(true);
			
		}
		else if(Balls[2].activeInHierarchy)
		{
			Balls[2].SetActive(false);
			Balls[0].SetActive(true);
			
		}
		
	}
	#endregion

	#region ENIVROMENT
	/// <summary>
	/// Previews the stadium stored in enviSet, the same value LoadGamePlayScene uses to pick the
	/// scene.
	/// </summary>
	public void EnvironmentButton()
	{
		ShopUIPanel.SetActive(false);
		EnviPanel.SetActive(true);
		EnviObject.SetActive(true);
		int no = PlayerPrefs.GetInt("enviSet");
		Stadiums[no].SetActive(true);

		
	}
	public void CancelEnvironment()
	{
		ShopUIPanel.SetActive(true);
		EnviPanel.SetActive(false);
		EnviObject.SetActive(false);
		foreach (GameObject envi in Stadiums){
			
			envi.SetActive(false);
		}
		
	}
	/// <summary>
	/// Stores the active stadium's index for LoadGamePlayScene; no scene is loaded here.
	/// </summary>
	public void SelectEnvironment(){
	    if(Stadiums[0].activeInHierarchy){
		    PlayerPrefs.SetInt("enviSet",0);
	    }
		if(Stadiums[1].activeInHierarchy){
			PlayerPrefs.SetInt("enviSet",1);
		}
		if(Stadiums[2].activeInHierarchy){
			PlayerPrefs.SetInt("enviSet",2);
		}
		int no = PlayerPrefs.GetInt("enviSet");
		Stadiums[no].SetActive(false);
		EnviObject.SetActive(false);
		ShopUIPanel.SetActive(true);
		EnviPanel.SetActive(false);
	}

	/// <summary>
	/// Backward step over three stadiums, wrapping from 0 to 2.
	/// </summary>
	public void PrevEnvi(){

		if(Stadiums[0].activeInHierarchy)
		{
			Stadiums[0].SetActive(false);
			Stadiums[2].SetActive(true);
			
		}
		else if(Stadiums[1].activeInHierarchy)
		{
			Stadiums[1].SetActive(false);
			Stadiums[0].SetActive(true);
			
		}
		else if(Stadiums[2].activeInHierarchy)
		{
			Stadiums[2].SetActive(false);
			Stadiums[1].SetActive(true);
			
		}


	}
	public void NextEnvi(){

		if(Stadiums[0].activeInHierarchy)
		{
			Stadiums[0].SetActive(false);
			Stadiums[1].SetActive(true);
			
		}
		else if(Stadiums[1].activeInHierarchy)
		{
			Stadiums[1].SetActive(false);
			Stadiums[2].SetActive(true);
			
		}
		else if(Stadiums[2].activeInHierarchy)
		{
			Stadiums[2].SetActive(false);
			Stadiums[0].SetActive(true);
			
		}
		
	}
	#endregion

}
