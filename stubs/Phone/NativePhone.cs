// Stand-in for the phone side of the game's native calls (more games, Facebook like, share, promo code,
// G+ button, rate and share dialogs): keeps each call.
using System.Collections.Generic;
using UnityEngine;

public static class NativePhone
{
	public static readonly List<string> Calls = new List<string>();

	public static void Send(string call, string value = "")
	{
		string entry = string.IsNullOrEmpty(value) ? call : call + ":" + value;
		Calls.Add(entry);
		Debug.Log("[phone] " + entry);
	}

	public static void Reset()
	{
		Calls.Clear();
	}
}
