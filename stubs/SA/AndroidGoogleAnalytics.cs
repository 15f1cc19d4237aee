// Stand-in for the SA Android plug-in's AndroidGoogleAnalytics: keeps each event sent.
using System.Collections.Generic;
using UnityEngine;

public class AndroidGoogleAnalytics : MonoBehaviour
{
	public readonly List<string> Events = new List<string>();

	public void SendEvent(string category, string action, string label)
	{
		string e = category + "/" + action + "/" + label;
		Events.Add(e);
		Debug.Log("[analytics] " + e);
	}
}
