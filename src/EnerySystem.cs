/*
 * Keeps an energy value in PlayerPrefs and a ten-minute refill countdown that keeps running while
 * the game is closed. GameplayStart spends 0.1 energy, starts the countdown and saves the current
 * time and timer. On the next launch Awake measures the seconds since that save, and Start
 * subtracts them, refilling at once if the countdown has already run out. Update then counts down
 * each frame until it refills energy and clears "timerstart".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnerySystem : MonoBehaviour {
    public UISlider energybar;
    public float energyvalue;
    public DateTime GameStartTime;
    public DateTime GameCloseTime;
    public TimeSpan ts;
    public double totsec;
    public float timer;
    public UILabel Energytimer;
    private bool timecom;
    void Awake()
    {
        // With no saved closing time, GameCloseTime keeps its default minimum value, so the
        // elapsed seconds are huge and any pending countdown completes in Start.
        if (PlayerPrefs.GetString("ClosingTime") != string.Empty)
        {
            GameCloseTime = Convert.ToDateTime(PlayerPrefs.GetString("ClosingTime"));
        }
        GameStartTime = DateTime.Now;
        ts = GameStartTime - GameCloseTime;
        totsec = ts.TotalSeconds;
    }
	// Use this for initialization
	void Start () {
        energyvalue = PlayerPrefs.GetFloat("EnergyValue");
        energybar.value = energyvalue;
        if (PlayerPrefs.GetInt("timerstart")==1)
        {
            timer = PlayerPrefs.GetFloat("timervalue");
            if ((float)totsec >= timer)
            {
                timer = 0;
                Energytimer.enabled = false;
                EnergyValueIncrement();
                PlayerPrefs.SetInt("timerstart", 0);
            }
            else
            {
                // Example: a saved 600 s with the game closed 240 s ago leaves 360 s.
                timer = timer - (float)totsec;
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        if(PlayerPrefs.GetInt("timerstart")==1){
            timer = timer - Time.deltaTime;
            if (Energytimer.gameObject.activeInHierarchy)
            {
                // Example: 125.4 s shows "2 : 5"; the seconds are not zero-padded.
                Energytimer.text = Mathf.Floor(timer/60).ToString() + " : " + Mathf.Floor(timer%60).ToString();
            }
            if (timer<=0)
            {
                timer = 0;
                Energytimer.enabled = false;
                EnergyValueIncrement();
                PlayerPrefs.SetInt("timerstart", 0);
            }
        }
	}

    public void EnergyValueIncrement()
    {
        energyvalue = PlayerPrefs.GetFloat("EnergyValue");
        // The value just read is overwritten: a refill always sets energy to full, 1.
        energyvalue = 1f;
        PlayerPrefs.SetFloat("EnergyValue", energyvalue);
        energybar.value = energyvalue;
    }

    public void EnergyValueDecrement()
    {
        energyvalue =  PlayerPrefs.GetFloat("EnergyValue");
        energyvalue = energyvalue - .1f;
        PlayerPrefs.SetFloat("EnergyValue",energyvalue);
        energybar.value = energyvalue;
    }

    public void GameQuit()
    {
        PlayerPrefs.SetString("ClosingTime", DateTime.Now.ToString());
        PlayerPrefs.SetFloat("timervalue", timer);
    }

    public void GameplayStart()
    {
        PlayerPrefs.SetInt("timerstart", 1);
        Energytimer.enabled = true;
        EnergyValueDecrement();
        // Ten minutes in seconds; GameQuit then saves it together with the current time, so after
        // a restart the countdown resumes from the match start.
        timer = 10*60;
        GameQuit();
    }

}
