// Stand-in for the SA Android plug-in's GooglePlayManager (Google Play Games sign-in service): keeps what it is told.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : MonoBehaviour
{
	public readonly List<string> UnlockedAchievements = new List<string>();
	public readonly List<string> RevealedAchievements = new List<string>();
	public readonly List<KeyValuePair<string, long>> SubmittedScores = new List<KeyValuePair<string, long>>();
	public int AchievementsUIShown;
	public int LeaderboardUIShown;

	bool connected;

	public bool IsConnected
	{
		get { return connected; }
	}

	/// <summary>
	/// Signs in at once, offline and with no result event, whereas a real Play Games sign-in
	/// finishes later.
	/// </summary>
	public void Connect()
	{
		connected = true;
		Debug.Log("[play games] signed in");
	}

	public void Disconnect()
	{
		connected = false;
		Debug.Log("[play games] signed out");
	}

	public void UnlockAchievementById(string id)
	{
		UnlockedAchievements.Add(id);
		Debug.Log("[play games] unlock achievement " + id);
	}

	public void RevealAchievementById(string id)
	{
		RevealedAchievements.Add(id);
		Debug.Log("[play games] reveal achievement " + id);
	}

	public void ShowAchievementsUI()
	{
		AchievementsUIShown++;
		Debug.Log("[play games] achievements shown");
	}

	public void ShowLeaderBoardsUI()
	{
		LeaderboardUIShown++;
		Debug.Log("[play games] leaderboards shown");
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		SubmittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		Debug.Log("[play games] score " + score + " to " + leaderboardId);
	}
}
