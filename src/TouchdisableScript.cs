/*
 * Runs the title screen. A Space press, read through CFInput, hides the title, shows one randomly
 * chosen scene object and the UI root, and advances the FxCycle effect. The static intro flag
 * survives scene loads, so returning to this scene skips the title and repeats that setup in
 * Awake, with the effect step deferred to the first Update. On the first play ever, once the title
 * is passed, the name-entry canvas replaces the UI until OkButtonInCanvas.
 */
using UnityEngine;

public class TouchdisableScript : MonoBehaviour {

    public GameObject title;
   
    public GameObject presstext;
    public GameObject uiroot;
    public GameObject[] sceneobjects;
    /// <summary>
    /// onetime stops a second Space press from repeating the reveal; backtomenu defers the effect
    /// step from Awake to Update.
    /// </summary>
    bool onetime=false;
    bool backtomenu = false;
    public static bool intro;
    public FxCycle fxobj;
    public UnityEngine.UI.InputField textfeild;
    bool textchange = false;

    public GameObject canvas;



    void Awake()
    {
        // Puts the game at normal speed whenever this scene starts, whatever time scale was set
        // before.
        Time.timeScale = 1;


        if (intro)
        {
            title.SetActive(false);
            presstext.SetActive(false);

            // Random.Range with ints excludes the upper bound, so i is a valid index when the
            // array is not empty.
            int i = Random.Range(0, sceneobjects.Length);

            for (int j=0;j<sceneobjects.Length;j++)
            {
                if (j == i)
                {
                    sceneobjects[j].SetActive(true);
                }
                else
                {
                    sceneobjects[j].SetActive(false);
                }
            }
            uiroot.SetActive(true);
            onetime = true;
            backtomenu = true;
        }
    }
    void Update()
    {
		if (CFInput.GetKeyDown(KeyCode.Space) && !onetime)
        {
            title.SetActive(false);
            presstext.SetActive(false);
            int i = Random.Range(0, sceneobjects.Length);

            for (int j = 0; j < sceneobjects.Length; j++)
            {
                if (j == i)
                {
                    sceneobjects[j].SetActive(true);
                }
                else
                {
                    sceneobjects[j].SetActive(false);
                }
            }
            uiroot.SetActive(true);
            fxobj.NextEffect();
            // The TouchController on this object is switched off once the title is passed.
            GetComponent<TouchController>().enabled = false;
            intro = true;
            onetime = true;
        }
        if (backtomenu)
        {
            fxobj.NextEffect();
            GetComponent<TouchController>().enabled = false;
            backtomenu = false;
        }
        // firstplay is 0 until it is set below, so the name canvas appears only once, on the first
        // frame after the title is passed.
        if (PlayerPrefs.GetInt("firstplay") == 0)
        {
            if (onetime)
            {
                canvas.SetActive(true);
                uiroot.SetActive(false);
                for (int j = 0; j < sceneobjects.Length; j++)

                {

                    sceneobjects[j].SetActive(false);

                }
            PlayerPrefs.SetInt("firstplay", 1); 

            }
            
        }
    }
    /// <summary>
    /// Saves the field's current text as PlayerName on every change, so the last edit is kept even
    /// if OK is never pressed.
    /// </summary>
    public void OnTextchanged()
    {
        textchange = true;
        string nameofuser = textfeild.text;
        PlayerPrefs.SetString("PlayerName", nameofuser);
    }

    public void OkButtonInCanvas()
    {
        canvas.SetActive(false);
        uiroot.SetActive(true);
        int i = Random.Range(0, sceneobjects.Length);
        for (int j = 0; j < sceneobjects.Length; j++)
        { 
            if(j==i)
            { 
                sceneobjects[j].SetActive(true); 
            } 
            else 
            { 
                sceneobjects[j].SetActive(false); 
            } 
        }

    }


}
