/*
 * Keeps the screen awake and loads "testscene" once the count passes timer seconds.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour {
    public float timer;
    private float count;
    // Use this for initialization

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	void Update () {
        count += 1f * Time.deltaTime;
        if (count > timer)
        {
            Application.LoadLevel("testscene");
        }
	}
}
