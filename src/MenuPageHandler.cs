/*
 * Runs the main menu scene. On load it seeds missing PlayerPrefs defaults and fills the name field
 * and country dropdown. It then opens the tutorial popup, the name popup or the menu page,
 * depending on which first-run keys exist. Every UI button routes through OnButtonClick, which
 * dispatches on the shared StaticVariables.mMenuState. Each transition first sets that state to
 * None, so later clicks fall through the switch until a page's entry animation or a Done handler
 * sets the next state. Page swaps are timed against a full-screen overlay whose alpha iTween
 * tweens through OnFadeValChange.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuPageHandler : MonoBehaviour
{
    /// <summary>
    /// Set by Awake or OnEnable only when empty, and cleared in OnDisable, so other scripts see
    /// null while this object is disabled.
    /// </summary>
    public static MenuPageHandler Instance;

    [HeaderAttribute("Menu : ")]
    public GameObject g_Menu;
    public Image img_UserCountryFlag;
    public Image img_SinglePlayerFlag;
    public Image img_MultiplayerPlayerFlag;

    public Text txt_MenuUserName;
    public Text txt_MenuUserCountry;
    public Text txt_Coins;

    public Text txt_UserLevel;
    public Image img_LevelProgressBar;
    public Image img_PlusButton;

    public GameObject _SignInBtn;

    [HeaderAttribute("Settings & Store: ")]
    public GameObject g_Settings;
    public GameObject g_Store;

    public GameObject g_Shop;
    [HeaderAttribute("Promo Button")]
    public GameObject PromoButton;

    public GameObject g_TutPopUp;

    [HeaderAttribute("User Details :")]
    public GameObject g_UserNamePopUp;
    public GameObject g_UserCountryPopUp;

    public InputField ip_UserNameField;
    public GameObject btn_UserNameDone;

    public Dropdown dp_UserCountryField;
    public GameObject btn_UserCountryDone;

    [HeaderAttribute("Fade :")]
    public Image _FadeObj;

    /// <summary>
    /// Overlay colour captured when a fade starts; OnFadeValChange rewrites only its alpha, so the
    /// overlay keeps its RGB.
    /// </summary>
    private Color _col;
    /// <summary>
    /// State to return to after a popup or external call. It stays None until a button records one,
    /// and the Done handlers read None as the first-run chain.
    /// </summary>
    private e_MENU_STATE mPrevState;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        SetDataForFirstTime();
        SetUserNameDataInStart();
        SetSelectedCountryInStart();
        // Options come from UserDetails' list, so option i matches _CountryImages[i] and the
        // stored country index is used directly as the dropdown value.
        SetDataInStart();
    }
    /// <summary>
    /// Each key is written only when absent, so existing progress is never overwritten; the unlock
    /// statuses start at 1 and gold at 0.
    /// </summary>
    void SetDataForFirstTime()
    {
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedLevelStatus))
        {
            PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelStatus, 1);
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedTournamentStatus))
        {
            PlayerPrefs.SetInt(StaticVariables._sUnlockedTournamentStatus, 1);
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sTotalGold))
        {
            PlayerPrefs.SetInt(StaticVariables._sTotalGold, 0);
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sUnlockedBatDetails))
        {
            PlayerPrefs.SetString(StaticVariables._sUnlockedBatDetails, "1000000000");
        }
        if (!PlayerPrefs.HasKey(StaticVariables._sLastSelectedBatVales))
        {
            PlayerPrefs.SetInt(StaticVariables._sLastSelectedBatVales, 1);
        }

    }
    void SetDataInStart()
    {
        dp_UserCountryField.AddOptions(UserDetails.Instance._CountryImages);
    }
    void OnEnable()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void OnDisable()
    {
        // Clears the static reference whenever it is set, whichever object set it.
        if (Instance)
        {
            Instance = null;
        }
    }
    void Start()
    {
        StaticVariables._bShowThemeSelection = true;
        StaticVariables.mCurrentScene = e_SCENE_STATE.Menu;
        if (SoundManager.Insatnce)
        {
            SoundManager.Insatnce.SetBGSounds(BG_SOUNDS.MAIN_MENU);
        }
        // Fades the overlay from opaque to clear straight away, revealing the scene.
        FadeOut();
        // First run shows the tutorial. Once TT_Tutorial exists but ShowMenuPage does not, profile
        // setup starts with the name popup. ShowMenuPage is written only by the country popup's
        // Done, which ends that setup.
        if (!PlayerPrefs.HasKey("TT_Tutorial"))
        {
            ShowTutorialPage();
        }
        else if (!PlayerPrefs.HasKey("ShowMenuPage"))
        {
            ShowUserNamePage();
        }
        else
        {
            ShowMenuPage();
        }
        AdsManager.Instance.SetStatus(ReachedPage.Menu);
        // The sign-in label is first checked one second after Start.
        Invoke("CheckSignin", 1);
    }

    /// <summary>
    /// Only sets the label text to "Sign In"; it makes no call to the sign-in service.
    /// </summary>
    public void ChangeToSignOut()
    {
        _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign In";
    }

    /// <summary>
    /// The label is the Text on the button's first child, so the button hierarchy must keep a Text
    /// there.
    /// </summary>
    public void CheckSignin()
    {
        if (PlayGameServicesHandler.Instance.IsSignedIn())
        {
            _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign Out";
        }
        else
        {
            _SignInBtn.transform.GetChild(0).GetComponent<Text>().text = "Sign In";
        }
    }
    //SINGLE BTN ACTION HANDLER
    public void OnButtonClick(string _btnName)
    {
        // Dispatch is by current state, then by button name. No case handles None, so clicks
        // during a transition are ignored, and a name the current state does not list does
        // nothing.
        switch (StaticVariables.mMenuState)
        {
            case e_MENU_STATE.Menu:
                if (_btnName == "Settings")
                {
                    // Timeline: the overlay starts fading in at 0.3 s and is opaque at 0.8 s. The
                    // next page is shown at 1.1 s while the screen is covered, and the overlay
                    // clears from 1.2 s to 1.7 s. The other page swaps use the same timings.
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    CloseMenuPage();
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    Invoke("ShowSettingsPage", 1.1f);
                }
                else if (_btnName == "Play")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    CloseMenuPage();
                    Invoke("OnPlayClick", 1.1f);
                }
                else if (_btnName == "Store")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    CloseMenuPage();
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    Invoke("ShowStorePage", 1.1f);
                }
                else if (_btnName == "Shop")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    CloseMenuPage();
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    Invoke("ShowShopPage", 1.1f);
                }
                else if (_btnName == "ChangeName")
                {
                    // Recording Menu makes the popup's Done restore the menu state directly
                    // instead of continuing the first-run chain to the next popup.
                    mPrevState = e_MENU_STATE.Menu;
                    ShowUserNamePage();
                }
                else if (_btnName == "ChangeCountry")
                {
                    mPrevState = e_MENU_STATE.Menu;
                    ShowUserCountryPopUp();
                }
                else if (_btnName == "MoreGames")
                {
                    // External actions set None here, and their click method restores mPrevState
                    // before making the call, so the state ends up unchanged.
                    mPrevState = e_MENU_STATE.Menu;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    MoregamesClick();
                }
                else if (_btnName == "SignIn")
                {
                    mPrevState = e_MENU_STATE.Menu;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    SigninClick();
                }
                else if (_btnName == "Achivements")
                {
                    mPrevState = e_MENU_STATE.Menu;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    AchievementsClick();
                }
                else if (_btnName == "Leaderboard")
                {
                    mPrevState = e_MENU_STATE.Menu;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    LeaderBoardClick();
                }
                break;
            case e_MENU_STATE.Settings:
                if (_btnName == "Back")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    CloseSettingsPage();
                    Invoke("ShowMenuPage", 1.1f);
                }
                else if (_btnName == "Sound")
                {
                    // Sound toggles in place and leaves the state as Settings.
                    if (SoundManager.Insatnce)
                    {
                        SoundManager.Insatnce.OnSoundButtonClick();
                    }
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = e_MENU_STATE.Settings;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    MoregamesClick();
                }
                else if (_btnName == "Promo")
                {
                    mPrevState = e_MENU_STATE.Settings;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    PromoClick();
                }
                break;
            case e_MENU_STATE.UserName:
                if (_btnName == "Done")
                {
                    CloseUserNamePage();
                    // None means no button recorded a previous state, as on first run, so the flow
                    // continues to the country popup.
                    if (mPrevState == e_MENU_STATE.None)
                    {
                        ShowUserCountryPopUp();
                    }
                    else
                    {
                        // Returns to the page the popup was opened from without replaying that
                        // page's entry animation.
                        StaticVariables.mMenuState = mPrevState;
                    }
                }
                break;
            case e_MENU_STATE.UserCountry:
                if (_btnName == "Done")
                {
                    // Marks profile setup as finished so the next Start goes straight to the menu
                    // page.
                    if (!PlayerPrefs.HasKey("ShowMenuPage"))
                    {
                        PlayerPrefs.SetInt("ShowMenuPage", 1);
                    }
                    CloseUserCountryPage();
                    if (mPrevState == e_MENU_STATE.None)
                    {
                        ShowMenuPage();
                    }
                    else
                    {
                        StaticVariables.mMenuState = mPrevState;
                    }
                }
                break;
            case e_MENU_STATE.Store:
                if (_btnName == "Back")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    CloseStorePage();
                    Invoke("ShowMenuPage", 1.1f);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = e_MENU_STATE.Store;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    MoregamesClick();
                }
                break;
            case e_MENU_STATE.Shop:
                if (_btnName == "Back")
                {
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    FadeIn(0.3f);
                    FadeOut(1.2f);
                    CloseShopPage();
                    Invoke("ShowMenuPage", 1.1f);
                }
                else if (_btnName == "MoreGames")
                {
                    mPrevState = e_MENU_STATE.Shop;
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    MoregamesClick();
                }
                break;
            case e_MENU_STATE.TutPopUp:
                if (_btnName == "Ok")
                {
                    // Set before loading so no further clicks dispatch while the scene changes.
                    StaticVariables.mMenuState = e_MENU_STATE.None;
                    OnTutorialClick();
                }
                break;
        }
    }
    /****************************** BUTTON FUNCTIONS *******************************/
    void MoregamesClick()
    {
        // Each of these restores the saved state first and then hands the action to
        // ExternalInterfaceHandler, so the current page's buttons keep working.
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
    }
    void LeaderBoardClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard);
    }
    void AchievementsClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement);
    }
    void SigninClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn);
    }
    void PromoClick()
    {
        StaticVariables.mMenuState = mPrevState;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
    }
    /****************************** BUTTON FUNCTIONS *******************************/

    void UpdateCoinCount()
    {
        // Coin and level values come from PlayerPrefs. Only the level label is null-checked; the
        // coin text and the progress bar must be assigned.
        txt_Coins.text = string.Empty + PlayerPrefs.GetInt(StaticVariables._sTotalGold);
        if (txt_UserLevel)
        {
            txt_UserLevel.text = string.Empty + PlayerPrefs.GetInt(StaticVariables._sUserLevel);
        }
        int xpVal = PlayerPrefs.GetInt(StaticVariables._sUserLevelXPVal);
        int userLevel = PlayerPrefs.GetInt(StaticVariables._sUserLevel);
        // XP needed per level tier: 50 below level 5, 100 up to 9, 250 up to 19, 400 up to 29, 600
        // up to 39, 800 up to 59, then 1000. Level 0, the value when the key is missing, falls in
        // the first tier.
        int xpForLevel = 0;
        if (userLevel < 5)
        {
            xpForLevel = 50;
        }
        else if (userLevel < 10)
        {
            xpForLevel = 100;
        }
        else if (userLevel < 20)
        {
            xpForLevel = 250;
        }
        else if (userLevel < 30)
        {
            xpForLevel = 400;
        }
        else if (userLevel < 40)
        {
            xpForLevel = 600;
        }
        else if (userLevel < 60)
        {
            xpForLevel = 800;
        }
        else
        {
            xpForLevel = 1000;
        }
        // xpForLevel is never zero, so there is no division by zero. The fill is clamped to 0..1 for
        // negative XP or XP beyond the tier.
        float val = (float)xpVal / xpForLevel;
        if (val < 0)
        {
            val = 0;
        }
        if (val > 1)
        {
            val = 1f;
        }
        // Example: level 7 with 60 XP gives 60 / 100 = 0.6 fill. Level 3 with 80 XP gives 1.6,
        // which is drawn as a full bar.
        img_LevelProgressBar.fillAmount = val;
    }
    /// <summary>
    /// The plus button image is enabled only by ShowMenuPage; every other page and popup turns it
    /// off.
    /// </summary>
    void PlusButtonChange(bool isEnable)
    {
        img_PlusButton.enabled = isEnable;
    }
    //FUNCTIONS
    void ShowMenuPage()
    {
        // The menu page requests ShowGPlus, while every other page and popup shown here requests
        // HideGPlus.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowGPlus);
        // State stays None until MenuPageUIHandler's entry coroutine ends and sets Menu. With
        // empty arrays that is 3.3 s later: 0.5 s delay, 0.5 s slide wait, 0.3 s and 2 s waits.
        StaticVariables.mMenuState = e_MENU_STATE.None;
        UpdateCoinCount();
        PlusButtonChange(true);
        g_Menu.SetActive(true);
        SetMenuUserData();
        StartCoroutine(g_Menu.GetComponent<MenuPageUIHandler>().OnEntryAnimation(e_MENU_STATE.Menu, 0.5f));
    }
    void CloseMenuPage()
    {
        // The exit coroutine deactivates the menu object once its slides finish.
        StartCoroutine(g_Menu.GetComponent<MenuPageUIHandler>().OnExitAnimation());
    }
    void OnPlayClick()
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        // The target scene is passed through StaticVariables._sSceneToLoad, and LoadingPage is
        // loaded in its place.
        StaticVariables._sSceneToLoad = "LevelSelection";
        SceneManager.LoadScene("LoadingPage");
    }
    void SetMenuUserData()
    {
        // Country 0 means none chosen, and the flags and code text are then left as they are. The
        // flag uses the stored index directly but the code array is offset by one: country 5 shows
        // _CountryImages[5] and _scountryCode[4].
        if (PlayerPrefs.GetInt(StaticVariables._sUserCountry) > 0)
        {
            img_UserCountryFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
            img_SinglePlayerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
            img_MultiplayerPlayerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
            txt_MenuUserCountry.text = string.Empty + CountryID._instance._scountryCode[PlayerPrefs.GetInt(StaticVariables._sUserCountry) - 1];
        }
        // An empty stored name leaves the name label unchanged.
        if (PlayerPrefs.GetString(StaticVariables._sUserName) != string.Empty)
        {
            txt_MenuUserName.text = PlayerPrefs.GetString(StaticVariables._sUserName);
        }
    }
    /******************************************** SETTINGS + STORE FUNCTIONS *************************************/
    void ShowSettingsPage()
    {
        // Promo button visibility is re-read from AdsManager each time settings opens.
        if (AdsManager.Instance.PromoEnabled)
        {
            PromoButton.SetActive(true);
        }
        else
        {
            PromoButton.SetActive(false);
        }
        PlusButtonChange(false);
        g_Settings.SetActive(true);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        StartCoroutine(g_Settings.GetComponent<SettingsPageUIHandler>().OnEntryAnimation(e_MENU_STATE.Settings, 0));
    }
    void CloseSettingsPage()
    {
        StartCoroutine(g_Settings.GetComponent<SettingsPageUIHandler>().OnExitAnimation());
    }

    void ShowStorePage()
    {
        PlusButtonChange(false);
        g_Store.SetActive(true);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        // Store and shop reuse SettingsPageUIHandler for their animations, each passing its own
        // state.
        StartCoroutine(g_Store.GetComponent<SettingsPageUIHandler>().OnEntryAnimation(e_MENU_STATE.Store, 0));
    }
    void CloseStorePage()
    {
        StartCoroutine(g_Store.GetComponent<SettingsPageUIHandler>().OnExitAnimation());
    }

    void ShowShopPage()
    {
        g_Shop.SetActive(true);
        PlusButtonChange(false);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        StartCoroutine(g_Shop.GetComponent<SettingsPageUIHandler>().OnEntryAnimation(e_MENU_STATE.Shop, 0));
    }
    void CloseShopPage()
    {
        StartCoroutine(g_Shop.GetComponent<SettingsPageUIHandler>().OnExitAnimation());
    }

    /******************************************** SETTINGS + STORE FUNCTIONS *************************************/

    void ShowTutorialPage()
    {
        PlusButtonChange(false);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        StaticVariables.mMenuState = e_MENU_STATE.None;
        g_TutPopUp.SetActive(true);
        // The popup's entry is given TutPopUp, the only state whose case handles Ok.
        StartCoroutine(g_TutPopUp.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.TutPopUp));
    }
    void OnTutorialClick()
    {
        StaticVariables.mMenuState = e_MENU_STATE.None;
        StaticVariables._sSceneToLoad = "FinalTutorial";
        SceneManager.LoadScene("LoadingPage");
    }
    /**************************** DATA FILLING FUNCTIONS *****************************/
    void ShowUserNamePage()
    {
        PlusButtonChange(false);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        StaticVariables.mMenuState = e_MENU_STATE.None;
        g_UserNamePopUp.SetActive(true);
        // Refills the field from PlayerPrefs each time the popup opens.
        SetUserNameDataInStart();
        StartCoroutine(g_UserNamePopUp.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.UserName, 0.5f));
    }
    void CloseUserNamePage()
    {
        // Menu labels are refreshed on close so a new name or country shows on the menu page.
        SetMenuUserData();
        StartCoroutine(g_UserNamePopUp.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    void ShowUserCountryPopUp()
    {
        PlusButtonChange(false);
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.HideGPlus);
        StaticVariables.mMenuState = e_MENU_STATE.None;
        g_UserCountryPopUp.SetActive(true);
        SetSelectedCountryInStart();
        StartCoroutine(g_UserCountryPopUp.GetComponent<MenuPopUpEffects>().OnEntryAnimation(e_MENU_STATE.UserCountry, 0.5f));
    }
    void CloseUserCountryPage()
    {
        SetMenuUserData();
        StartCoroutine(g_UserCountryPopUp.GetComponent<MenuPopUpEffects>().OnExitAnimation());
    }
    void SetUserNameDataInStart()
    {
        // With no saved name, Done starts disabled until OnCompleteEnteringName receives a
        // non-empty name.
        if (PlayerPrefs.HasKey(StaticVariables._sUserName))
        {
            ip_UserNameField.text = string.Empty + PlayerPrefs.GetString(StaticVariables._sUserName);
        }
        else
        {
            SetButtonStatus(btn_UserNameDone, false);
        }
    }
    public void OnCompleteEnteringName(string newName)
    {
        // Every value is saved, including an empty one; Done is enabled only for a non-empty name.
        PlayerPrefs.SetString(StaticVariables._sUserName, newName);
        if (newName != string.Empty)
        {
            SetButtonStatus(btn_UserNameDone, true);
        }
        else
        {
            SetButtonStatus(btn_UserNameDone, false);
        }
    }
    public void OnDropDownEnable()
    {
        // Maps the stored index to a 0..1 scroll position over the options, then inverts it
        // because a vertical scrollbar value of 1 is the top. Example: 201 options and country 50
        // give 50 / 200 = 0.25, so the scrollbar is 0.75. The last index gives 1, which is
        // replaced with 0.99995 so the value stays just above 0.
        float iniVal = (float)PlayerPrefs.GetInt(StaticVariables._sUserCountry) / (UserDetails.Instance._CountryImages.Count - 1);
        if (iniVal == 1)
        {
            iniVal = 0.99995f;
        }
        dp_UserCountryField.transform.GetComponentInChildren<Scrollbar>().value = 1f - iniVal;
    }
    void SetSelectedCountryInStart()
    {
        // Index 0 is treated as no country chosen and keeps Done disabled.
        dp_UserCountryField.value = PlayerPrefs.GetInt(StaticVariables._sUserCountry);
        if (PlayerPrefs.GetInt(StaticVariables._sUserCountry) != 0)
        {
            SetButtonStatus(btn_UserCountryDone, true);
        }
        else
        {
            SetButtonStatus(btn_UserCountryDone, false);
        }
    }
    public void OnSelectingCountry(int countrySelected)
    {
        // The selection is saved as soon as it changes, before Done is pressed.
        PlayerPrefs.SetInt(StaticVariables._sUserCountry, countrySelected);
        if (countrySelected != 0)
        {
            SetButtonStatus(btn_UserCountryDone, true);
        }
        else
        {
            SetButtonStatus(btn_UserCountryDone, false);
        }
    }
    void SetButtonStatus(GameObject _btnObj, bool isEnable)
    {
        // Clears the Button component, its interactable flag and the image's raycast target
        // together, so a disabled button neither responds nor catches clicks.
        _btnObj.GetComponent<Button>().enabled = isEnable;
        _btnObj.GetComponent<Button>().interactable = isEnable;
        _btnObj.GetComponent<Image>().raycastTarget = isEnable;
        // Enabled gives a full white image and a full-alpha label. Disabled halves both alphas and
        // keeps the label's RGB. The label is the Text on the first child.
        if (isEnable)
        {
            _btnObj.GetComponent<Image>().color = Color.white;
            _btnObj.transform.GetChild(0).GetComponent<Text>().color = new Color(_btnObj.transform.GetChild(0).GetComponent<Text>().color.r, _btnObj.transform.GetChild(0).GetComponent<Text>().color.g, _btnObj.transform.GetChild(0).GetComponent<Text>().color.b, (1f));
        }
        else
        {
            _btnObj.GetComponent<Image>().color = new Color(1f, 1, 1, (0.5f));
            _btnObj.transform.GetChild(0).GetComponent<Text>().color = new Color(_btnObj.transform.GetChild(0).GetComponent<Text>().color.r, _btnObj.transform.GetChild(0).GetComponent<Text>().color.g, _btnObj.transform.GetChild(0).GetComponent<Text>().color.b, (0.5f));
        }
    }
    /******************************************************************************/
    void FadeIn(float delay = 0)
    {
        _col = _FadeObj.color;
        // Tweens a value from 0 to 1 over 0.5 s after the delay and feeds it to OnFadeValChange on
        // this object. The overlay colour captured just before is kept apart from its alpha.
        iTween.ValueTo(_FadeObj.gameObject, iTween.Hash("from", 0,
                                                        "to", 1,
                                                        "time", 0.5f,
                                                        "easetype", iTween.EaseType.linear,
                                                        "delay", delay,
                                                        "onupdate", "OnFadeValChange",
                                                        "onupdatetarget", this.gameObject));
    }
    void FadeOut(float delay = 0)
    {
        _col = _FadeObj.color;
        // Mirror of FadeIn, running from 1 to 0. When both are started together, FadeIn has the
        // shorter delay and runs first, so the overlay goes opaque and then clears.
        iTween.ValueTo(_FadeObj.gameObject, iTween.Hash("from", 1,
                                                        "to", 0,
                                                        "time", 0.5f,
                                                        "easetype", iTween.EaseType.linear,
                                                        "delay", delay,
                                                        "onupdate", "OnFadeValChange",
                                                        "onupdatetarget", this.gameObject));
    }
    void OnFadeValChange(float _ValChnage)
    {
        // Each tweened value becomes the overlay alpha.
        _col.a = _ValChnage;
        _FadeObj.color = _col;
    }
}
