/*
 * Keeps each bat's lock state and upgrade stats in PlayerPrefs, under keys built from the
 * GameObject's name. The first time a bat name is seen, Awake seeds those keys from the Inspector
 * values and sets the "coinassign" flag. After that it always reads them back, so changing the
 * Inspector values later has no effect on a saved bat.
 */
using UnityEngine;

public class BatScript : MonoBehaviour
{

    public int batcoins;

    public int spincoins;

    public int powercoins;

    public int controlcoins;

    public float spinvalue;

    public float controlvalue;

    public float powervalue;

    public string Batname;

    public bool locked;

    // Use this for initialization
    void Awake()
    {
        Batname = this.gameObject.name;
        // "BlueBat" is never locked here, and any other bat stays locked until its name key holds
        // a nonzero value.
        if (this.gameObject.name != "BlueBat" && PlayerPrefs.GetInt(Batname) == 0)
        {
            locked = true;
        }
        else
        {
            locked = false;
        }

        if (PlayerPrefs.GetInt(Batname + "coinassign") == 0)
        {
            PlayerPrefs.SetInt(Batname + "spincoins", spincoins);
            PlayerPrefs.SetInt(Batname + "controlcoins", controlcoins);
            PlayerPrefs.SetInt(Batname + "powercoins", powercoins);
            PlayerPrefs.SetFloat(Batname + "spin", spinvalue);
            PlayerPrefs.SetFloat(Batname + "control", controlvalue);
            PlayerPrefs.SetFloat(Batname + "power", powervalue);

            PlayerPrefs.SetInt(Batname + "coinassign", 1);
        }

        // The values are read back even right after seeding, so the fields always mirror what is
        // saved.
        spinvalue = PlayerPrefs.GetFloat(Batname + "spin");
        controlvalue = PlayerPrefs.GetFloat(Batname + "control");
        powervalue = PlayerPrefs.GetFloat(Batname + "power");
        spincoins = PlayerPrefs.GetInt(Batname + "spincoins");
        powercoins = PlayerPrefs.GetInt(Batname + "powercoins");
        controlcoins = PlayerPrefs.GetInt(Batname + "controlcoins");

    }

    void Start()
    {
        Batname = this.gameObject.name;
        // Start only clears the lock when the key is exactly 1 and never sets it, so it cannot
        // relock a bat that Awake unlocked.
        if (PlayerPrefs.GetInt(Batname) == 1)
        {
            locked = false;
        }

    }
}
