/*
 * Drives the career menu from progress flags saved in PlayerPrefs. Start reveals the next day
 * button, the next tournament tier and the bracket-name panels. Each launch handler writes the
 * stage into "levelname", stores the opponent in a static field, charges energy, shows the loading
 * object and schedules LoadGamePlayScene five seconds later. Tier buttons only set one static tier
 * flag and swap to the championship panel. PlayInchampionship reads that flag to pick the next
 * unfinished match, and CloseInchampionship clears every flag.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class CareerMode : MonoBehaviour {
	/// <summary>
	/// Day buttons: Day1 is never toggled here, and Day2 to Day5 are each shown when the previous
	/// day's saved flag is 1.
	/// </summary>
	public GameObject Day1;
	public GameObject Day2;
    public GameObject Day3;
	public GameObject Day4;
    public GameObject Day5;
	/// <summary>
	/// Tier buttons, each shown once the fourth stage flag of the tier before it is 1 (Local after
	/// Day5).
	/// </summary>
	public GameObject LocalLevel;
	public GameObject StateLevel;
    public GameObject InterStateLevel;
    public GameObject ContinentalLevel;
	public GameObject InternationalLevel;
    public EnerySystem energyObj;
    public MainUI mainobj;
    public GameObject championshipUI;
    public GameObject careerUI;
    /// <summary>
    /// Static tier selection shared by every instance; each tier button sets one flag, and Start
    /// and CloseInchampionship reset all five.
    /// </summary>
    public static bool local;
    public static bool state;
    public static bool interstate;
    public static bool continental;
    public static bool international;
    /// <summary>
    /// Bracket-name panels shared by all five tiers: a stage flag of 1 in any tier activates the
    /// matching panel, so Local1 or State1 both show SecondlevNames.
    /// </summary>
    public GameObject FirstlevNames;
    public GameObject SecondlevNames;
    public GameObject ThirdlevNames;
    public GameObject fourthlevNames;
    /// <summary>
    /// Shown only once International4 is 1, the last flag in the chain.
    /// </summary>
    public GameObject finalWinner;
    /// <summary>
    /// Every label here is filled with the stored "PlayerName" in Start.
    /// </summary>
    public UILabel[] Playernames;
    /// <summary>
    /// Static, so the value set by the last launch handler stays readable after LoadGamePlayScene
    /// switches scene.
    /// </summary>
    public static string opponentname;
    /// <summary>
    /// Per-instance guard so the banner is requested only on the first launch from this menu; a
    /// newly created component starts with it false again.
    /// </summary>
    private bool addcame;
    public AndroidAdMobBannerInterstitial admobObj;
	// Use this for initialization
	void Start () {
        foreach (UILabel obj in Playernames)
        {
            obj.text = PlayerPrefs.GetString("PlayerName");
        }
        // Clears any tier left selected so PlayInchampionship plays nothing until a tier button
        // sets a flag.
        local = false;
        state = false;
        interstate = false;
        continental = false;
        international = false;
        // The checks form an unlock chain in which each flag only activates the next object. A
        // missing key reads as 0, which leaves that object as it was placed in the scene.
        if (PlayerPrefs.GetInt("Day1") == 1)
        {
            Day2.SetActive(true);
        }
		if (PlayerPrefs.GetInt ("Day2") == 1) {
			Day3.SetActive(true);
		}
        if (PlayerPrefs.GetInt("Day3") == 1)
        {
            Day4.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Day4") == 1)
        {
            Day5.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Day5") == 1)
        {
            LocalLevel.SetActive(true);
        }
        // From here each tier's first three flags reuse the same three name panels, and its fourth
        // flag unlocks the next tier. Nothing here deactivates them, so a panel stays shown once
        // any tier has reached it.
        if (PlayerPrefs.GetInt("Local1") == 1)
        {
            SecondlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Local2") == 1)
        {
            ThirdlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Local3") == 1)
        {
            fourthlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Local4") == 1)
        {
            StateLevel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("State1") == 1)
        {
            SecondlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("State2") == 1)
        {
            ThirdlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("State3") == 1)
        {
            fourthlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("State4") == 1)
        {
            InterStateLevel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Interstate1") == 1)
        {
            SecondlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Interstate2") == 1)
        {
            ThirdlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Interstate3") == 1)
        {
            fourthlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Interstate4") == 1)
        {
            ContinentalLevel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Continental1") == 1)
        {
            SecondlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Continental2") == 1)
        {
            ThirdlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Continental3") == 1)
        {
            fourthlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Continental4") == 1)
        {
            InternationalLevel.SetActive(true);
        }
        if (PlayerPrefs.GetInt("International1") == 1)
        {
            SecondlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("International2") == 1)
        {
            ThirdlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("International3") == 1)
        {
            fourthlevNames.SetActive(true);
        }
        if (PlayerPrefs.GetInt("International4") == 1)
        {
            finalWinner.SetActive(true);
        }
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the delayed load. enviSet 0, 1 or 2
	/// selects Environment1, 2 or 3; any other value loads nothing and the loading object stays up.
	/// </summary>
	public void LoadGamePlayScene()
    {
        
        if (PlayerPrefs.GetInt("enviSet") == 0)
        {
            Application.LoadLevel("Environment1");
        }
        if (PlayerPrefs.GetInt("enviSet") == 1)
        {
            Application.LoadLevel("Environment2");
        }
        if (PlayerPrefs.GetInt("enviSet") == 2)
        {
            Application.LoadLevel("Environment3");
        }
    }

    /// <summary>
    /// Launch flow shared by the five day handlers: store levelname, start the energy countdown,
    /// show loading, then load after five seconds. The opponent is set after scheduling, which is
    /// still before the load runs.
    /// </summary>
    public void Day1Button()
    {
        // Only the first launch from this instance asks for the banner.
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
		PlayerPrefs.SetString ("levelname", "Day1");
        energyObj.GameplayStart();
		mainobj.LoadingObject.SetActive (true);
		// The delay keeps the loading object on screen for five seconds before the scene changes.
		Invoke ("LoadGamePlayScene", 5.0f);
        opponentname = "Matthew";
    }

    /// <summary>
    /// Same steps as Day1Button, with the banner check after the loading object; the order does not
    /// change the outcome.
    /// </summary>
    public void Day2Button()
    {
        PlayerPrefs.SetString("levelname", "Day2");
        energyObj.GameplayStart();
        mainobj.LoadingObject.SetActive(true);
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
        Invoke("LoadGamePlayScene", 5.0f);
        opponentname = "Davis";
    }

    public void Day3Button()
    {
        PlayerPrefs.SetString("levelname", "Day3");
        energyObj.GameplayStart();
        mainobj.LoadingObject.SetActive(true);
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
        Invoke("LoadGamePlayScene", 5.0f);
        opponentname = "Lancaster";
    }

    public void Day4Button()
    {
        PlayerPrefs.SetString("levelname", "Day4");
        energyObj.GameplayStart();
        mainobj.LoadingObject.SetActive(true);
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
        Invoke("LoadGamePlayScene", 5.0f);
        opponentname = "Allison";
    }

    public void Day5Button()
    {
        PlayerPrefs.SetString("levelname", "Day5");
        energyObj.GameplayStart();
        mainobj.LoadingObject.SetActive(true);
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
        Invoke("LoadGamePlayScene", 5.0f);
        opponentname = "Andrew";
    }

    /// <summary>
    /// Tier buttons start no match; they only mark the tier and swap panels, and PlayInchampionship
    /// starts the match later.
    /// </summary>
    public void LocalLevelButton()
    {
        local = true;
        careerUI.SetActive(false);
        championshipUI.SetActive(true);
    }

    public void StateLevelButton()
    {
        state = true;
        careerUI.SetActive(false);
        championshipUI.SetActive(true);
    }

    public void InterstateLevelButton()
    {
        interstate = true;
        careerUI.SetActive(false);
        championshipUI.SetActive(true);
    }

    public void ContinentalLevelButton()
    {
        continental = true;
        careerUI.SetActive(false);
        championshipUI.SetActive(true);
    }

    public void InternationalLevelButton()
    {
        international = true;
        careerUI.SetActive(false);
        championshipUI.SetActive(true);
    }

    /// <summary>
    /// Clearing every flag matters because PlayInchampionship runs a block for each flag that is
    /// set; a leftover flag would also launch that tier.
    /// </summary>
    public void CloseInchampionship()
    {
        local = false;
        state = false;
        interstate = false;
        continental = false;
        international = false;
        careerUI.SetActive(true);
        championshipUI.SetActive(false);
    }

    /// <summary>
    /// Common launch used by the championship. Unlike the day handlers it does not write levelname,
    /// so callers must set it first, as PlayInchampionship does.
    /// </summary>
    public void GameStartmethod()
    {
        energyObj.GameplayStart();
        mainobj.LoadingObject.SetActive(true);
        if (!addcame)
        {
            admobObj.ShowBanner();
            addcame = true;
        }
        Invoke("LoadGamePlayScene", 5.0f);
    }

    /// <summary>
    /// For the selected tier, plays the first stage whose flag is still 0, checking stages 1 to 4
    /// in order; with Local1=1 and Local2=0 it loads Local2. Once all four flags are 1 it replays
    /// stage 4 against a fifth, tier-specific opponent.
    /// </summary>
    public void PlayInchampionship()
    {
        // These are separate ifs, not else-if: every true flag runs its block, and the last block
        // run decides levelname and opponent.
        if (local)
        {
            if (PlayerPrefs.GetInt("Local1") == 0)
            {
                PlayerPrefs.SetString("levelname", "Local1");
                GameStartmethod();
                opponentname = "Jenifer";
            }
            else if (PlayerPrefs.GetInt("Local2") == 0)
            {
                PlayerPrefs.SetString("levelname", "Local2");
                GameStartmethod();
                opponentname = "Daniel";
            }
            else if (PlayerPrefs.GetInt("Local3") == 0)
            {
                PlayerPrefs.SetString("levelname", "Local3");
                GameStartmethod();
                opponentname = "Joseph";
            }
            else if (PlayerPrefs.GetInt("Local4") == 0)
            {
                PlayerPrefs.SetString("levelname", "Local4");
                GameStartmethod();
                opponentname = "Willams";
            }
            else
            {
                // All four Local flags are 1, so Local4 is reused as the level with a different
                // opponent.
                PlayerPrefs.SetString("levelname", "Local4");
                GameStartmethod();
                opponentname = "Matthew";
            }
        }
        // Same stage selection, using the State keys.
        if (state)
        {
            if (PlayerPrefs.GetInt("State1") == 0)
            {
                PlayerPrefs.SetString("levelname", "State1");
                GameStartmethod();
                opponentname = "Jenifer";
            }
            else if (PlayerPrefs.GetInt("State2") == 0)
            {
                PlayerPrefs.SetString("levelname", "State2");
                GameStartmethod();
                opponentname = "Daniel";
            }
            else if (PlayerPrefs.GetInt("State3") == 0)
            {
                PlayerPrefs.SetString("levelname", "State3");
                GameStartmethod();
                opponentname = "Joseph";
            }
            else if (PlayerPrefs.GetInt("State4") == 0)
            {
                PlayerPrefs.SetString("levelname", "State4");
                GameStartmethod();
                opponentname = "Willams";
            }
            else
            {
                PlayerPrefs.SetString("levelname", "State4");
                GameStartmethod();
                opponentname = "Allen";
            }
        }
        // Same stage selection, using the Interstate keys.
        if (interstate)
        {
            if (PlayerPrefs.GetInt("Interstate1") == 0)
            {
                PlayerPrefs.SetString("levelname", "Interstate1");
                GameStartmethod();
                opponentname = "Jenifer";
            }
            else if (PlayerPrefs.GetInt("Interstate2") == 0)
            {
                PlayerPrefs.SetString("levelname", "Interstate2");
                GameStartmethod();
                opponentname = "Daniel";
            }
            else if (PlayerPrefs.GetInt("Interstate3") == 0)
            {
                PlayerPrefs.SetString("levelname", "Interstate3");
                GameStartmethod();
                opponentname = "Joseph";
            }
            else if (PlayerPrefs.GetInt("Interstate4") == 0)
            {
                PlayerPrefs.SetString("levelname", "Interstate4");
                GameStartmethod();
                opponentname = "Willams";
            }
            else
            {
                PlayerPrefs.SetString("levelname", "Interstate4");
                GameStartmethod();
                opponentname = "Rosa";
            }
        }
        // Same stage selection, using the Continental keys.
        if (continental)
        {
            if (PlayerPrefs.GetInt("Continental1") == 0)
            {
                PlayerPrefs.SetString("levelname", "Continental1");
                GameStartmethod();
                opponentname = "Jenifer";
            }
            else if (PlayerPrefs.GetInt("Continental2") == 0)
            {
                PlayerPrefs.SetString("levelname", "Continental2");
                GameStartmethod();
                opponentname = "Daniel";
            }
            else if (PlayerPrefs.GetInt("Continental3") == 0)
            {
                PlayerPrefs.SetString("levelname", "Continental3");
                GameStartmethod();
                opponentname = "Joseph";
            }
            else if (PlayerPrefs.GetInt("Continental4") == 0)
            {
                PlayerPrefs.SetString("levelname", "Continental4");
                GameStartmethod();
                opponentname = "Willams";
            }
            else
            {
                PlayerPrefs.SetString("levelname", "Continental4");
                GameStartmethod();
                opponentname = "Justin";
            }
        }
        // Same stage selection, using the International keys; the last branch runs only after
        // International4, which also shows finalWinner.
        if (international)
        {
            if (PlayerPrefs.GetInt("International1") == 0)
            {
                PlayerPrefs.SetString("levelname", "International1");
                GameStartmethod();
                opponentname = "Jenifer";
            }
            else if (PlayerPrefs.GetInt("International2") == 0)
            {
                PlayerPrefs.SetString("levelname", "International2");
                GameStartmethod();
                opponentname = "Daniel";
            }
            else if (PlayerPrefs.GetInt("International3") == 0)
            {
                PlayerPrefs.SetString("levelname", "International3");
                GameStartmethod();
                opponentname = "Joseph";
            }
            else if (PlayerPrefs.GetInt("International4") == 0)
            {
                PlayerPrefs.SetString("levelname", "International4");
                GameStartmethod();
                opponentname = "Willams";
            }
            else
            {
                PlayerPrefs.SetString("levelname", "International4");
                GameStartmethod();
                opponentname = "Phillips";
            }
        }
    }
}
