/*
 * Fills in the player and opponent names, flags and set scores on the in-game UI panels. These are
 * a start-of-game header, a pause panel, and two more panels whose fields are prefixed Lc and Lf.
 * Names and country indices come from PlayerPrefs, flag sprites from
 * UserDetails.Instance._CountryImages, and scores from ScoreHandler._instance. Awake fills the
 * start header once. Each public method first calls SetDataPoints, which writes the set scores
 * into all three score panels together, and then fills its own panel's names and flags. The static
 * Instance points at this component only while it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIPlayerDetails : MonoBehaviour {
    /// <summary>
    /// Set in Awake and OnEnable and cleared in OnDisable, so it is null whenever this object is
    /// inactive and callers must check for that.
    /// </summary>
    public static GamePlayUIPlayerDetails Instance;

    [Header("Game Start")]
    public Text _playerName;
    public Image _playerFlag;
    public Text _oppoName;
    public Image _oppoFlag;
    public Text _LevelDetails;

    [Header("Pause")]
    public Text _playerSetPoint;
    public Text _playerSet1Points, _playerSet2Points, _playerSet3Points, _playerSet4Points, _playerSet5Points;
    public Text _PauseplayerName;
    public Image _PauseplayerFlag;
    public Text _oppoSetPoint,_oppoSet1Points, _oppoSet2Points, _oppoSet3Points, _oppoSet4Points, _oppoSet5Points;
    public Text _PauseoppoName;
    public Image _PauseoppoFlag;

    [Header("LC")]
    public Text _LcplayerSetPoint;
    [Header("LC")]
    public Text _LcplayerSet1Points;
    [Header("LC")]
    public Text _LcplayerSet2Points;
    [Header("LC")]
    public Text _LcplayerSet3Points;
    [Header("LC")]
    public Text _LcplayerSet4Points;
    [Header("LC")]
    public Text _LcplayerSet5Points;
    public Text _LcplayerName;
    public Image _LcplayerFlag;
    public Text _LcoppoSetPoint, _LcoppoSet1Points, _LcoppoSet2Points, _LcoppoSet3Points, _LcoppoSet4Points, _LcoppoSet5Points;
    public Text _LcoppoName;
    public Image _LcoppoFlag;

    [Header("LF")]
    public Text _LfplayerSetPoint;
    [Header("LF")]
    public Text _LfplayerSet1Points;
    [Header("LF")]
    public Text _LfplayerSet2Points;
    [Header("LF")]
    public Text _LfplayerSet3Points;
    [Header("LF")]
    public Text _LfplayerSet4Points;
    [Header("LF")]
    public Text _LfplayerSet5Points;
    public Text _LfplayerName;
    public Image _LfplayerFlag;
    public Text _LfoppoSetPoint, _LfoppoSet1Points, _LfoppoSet2Points, _LfoppoSet3Points, _LfoppoSet4Points, _LfoppoSet5Points;
    public Text _LfoppoName;
    public Image _LfoppoFlag;

    void Awake () {
        Instance = this;
        // Awake runs once per object, so the start header is filled only once and is not refreshed
        // if the opponent or level values change while this object lives on.
        setObjectEnableVal();
    }

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        // After this, any call made through Instance while the UI is disabled throws a null
        // reference instead of updating hidden fields.
        Instance = null;
    }

    void setObjectEnableVal()
    {
        _playerName.text = PlayerPrefs.GetString(StaticVariables._sUserName);
        // The stored country value is used directly as an index into _CountryImages, so it must be
        // within that collection's bounds, and UserDetails.Instance must already exist when Awake
        // runs.
        _playerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
        _oppoName.text = PlayerPrefs.GetString(StaticVariables._sOpponentName);
        _oppoFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sOpponentCountry)].image;

        // This default stays in place for any position the branches below do not match, so a
        // position above 8 is labelled as a group match.
        string s_LevelName = "Group Match";
        // Each tournament spans 8 levels, so this turns the global level number into a position
        // within the current tournament; for example, level 19 in tournament 3 gives 19 - (2 * 8)
        // = 3.
        int levelNo = StaticVariables._iCurrentLevelNo - ((StaticVariables._iCurrentTournamentNo-1) * 8);
        // Positions 1–2 are qualifiers, 3–5 group matches, 6 the quarter final, 7 the semi final
        // and 8 the final; zero or negative positions also fall into this first branch.
        if (levelNo <= 2) {
            s_LevelName = "Qualifier";
        } else if (levelNo <= 5) {
            s_LevelName = "Group Match";
        } else if (levelNo == 6) {
            s_LevelName = "Quater Finals";
        } else if (levelNo == 7) {
            s_LevelName = "Semi Finals";
        } else if (levelNo == 8) {
            s_LevelName = "Finals";
        }

        // The number shown is the in-tournament position, not the global level; position 7 shows
        // "Level 7 Semi Finals".
        _LevelDetails.text = "Level " + levelNo + " " + s_LevelName;
    }

    public void setObjectValOnPause()
    {
        // SetDataPoints writes to the pause, Lc and Lf score fields together, so every one of
        // those Text references must be assigned in the scene even when only this panel is shown.
        SetDataPoints();
        _PauseplayerName.text = PlayerPrefs.GetString(StaticVariables._sUserName);
        _PauseplayerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
        _PauseoppoName.text = PlayerPrefs.GetString(StaticVariables._sOpponentName);
        _PauseoppoFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sOpponentCountry)].image;
    }
    /// <summary>
    /// Same sequence as the pause version, but the names and flags go to the Lc panel; the scores
    /// come from the shared SetDataPoints call.
    /// </summary>
    public void setObjectValOnLevelComplete()
    {
        SetDataPoints();
        _LcplayerName.text = PlayerPrefs.GetString(StaticVariables._sUserName);
        _LcplayerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
        _LcoppoName.text = PlayerPrefs.GetString(StaticVariables._sOpponentName);
        _LcoppoFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sOpponentCountry)].image;
    }
    /// <summary>
    /// Same sequence again for the Lf panel fields.
    /// </summary>
    public void setObjectValOnLf()
    {
        SetDataPoints();
        _LfplayerName.text = PlayerPrefs.GetString(StaticVariables._sUserName);
        _LfplayerFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sUserCountry)].image;
        _LfoppoName.text = PlayerPrefs.GetString(StaticVariables._sOpponentName);
        _LfoppoFlag.sprite = UserDetails.Instance._CountryImages[PlayerPrefs.GetInt(StaticVariables._sOpponentCountry)].image;
    }

    private void SetDataPoints()
    {
        // Concatenating with string.Empty turns the integer set count into display text; the
        // player's pause total is set here and the other totals are set after the loops.
        _playerSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentPlyerSet;

        // Only indices 0 to 4 map to fields, so list entries beyond the fifth are ignored. Slots
        // at or beyond the list's count are not touched and keep whatever text they had before;
        // for example, a list of two scores leaves sets 3–5 unchanged.
        for (int i = 0; i < ScoreHandler._instance.PlayerSetScoreList.Count; i++)
        {
            if(i==0)
            {
                _playerSet1Points.text = string.Empty+ScoreHandler._instance.PlayerSetScoreList[0];
                _LfplayerSet1Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[0];
                _LcplayerSet1Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[0];
            }
            else if(i==1)
            {
                _playerSet2Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[1];
                _LfplayerSet2Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[1];
                _LcplayerSet2Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[1];
            }
            else if(i==2)
            {
                _playerSet3Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[2];
                _LfplayerSet3Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[2];
                _LcplayerSet3Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[2];
            }
            else if(i==3)
            {
                _playerSet4Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[3];
                _LfplayerSet4Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[3];
                _LcplayerSet4Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[3];
            }
            else if(i==4)
            {
                _playerSet5Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[4];
                _LfplayerSet5Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[4];
                _LcplayerSet5Points.text = string.Empty + ScoreHandler._instance.PlayerSetScoreList[4];
            }
        }
        // The opponent's per-set scores follow the same five-slot mapping and the same rule of
        // leaving slots past the list's count untouched.
        for (int i = 0; i < ScoreHandler._instance.AISetScoreList.Count; i++)
        {

            if (i == 0)
            {
                _oppoSet1Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[0];
                _LfoppoSet1Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[0];
                _LcoppoSet1Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[0];
            }
            else if (i == 1)
            {
                _oppoSet2Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[1];
                _LfoppoSet2Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[1];
                _LcoppoSet2Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[1];
            }
            else if (i == 2)
            {
                _oppoSet3Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[2];
                _LfoppoSet3Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[2];
                _LcoppoSet3Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[2];
            }
            else if (i == 3)
            {
                _oppoSet4Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[3];
                _LfoppoSet4Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[3];
                _LcoppoSet4Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[3];
            }
            else if (i == 4)
            {
                _oppoSet5Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[4];
                _LfoppoSet5Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[4];
                _LcoppoSet5Points.text = string.Empty + ScoreHandler._instance.AISetScoreList[4];
            }
        }

        // The remaining set totals are written last: the opponent's pause total, then both totals
        // for the Lf and Lc panels, all taken from the same ScoreHandler counters as the pause
        // panel.
        _oppoSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentAISet;
        _LfplayerSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentPlyerSet;
        _LfoppoSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentAISet;
        _LcplayerSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentPlyerSet;
        _LcoppoSetPoint.text = string.Empty + ScoreHandler._instance._iCurrentAISet;
    }

}
