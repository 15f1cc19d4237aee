/*
 * Keeps itself across scene loads, exposes a static Instance, and reads and writes unlock progress
 * in PlayerPrefs under key names from StaticVariables. Level progress is a count compared with the
 * total, and bat progress is a ten-character string in which all "1" means all are unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserDetails : MonoBehaviour {

	public static UserDetails Instance;
	public List<Dropdown.OptionData>_CountryImages;

	void Awake ()
	{
		// This runs before the Instance check, so every copy persists, not only the one that
		// becomes Instance.
		DontDestroyOnLoad(this);
		if(Instance == null)
		{
			Instance = this;
		}
	}

	void OnEnable ()
	{
		if(Instance == null)
		{
			Instance = this;
		}
	}

	void OnDisable ()
	{
		if(Instance)
		{
			Instance = null;
		}
	}

	//to check if all levels are unlocked
	public bool IsAllLevelsUnlocked ()
	{
		// GetInt returns 0 for a missing key, so this is false until a count is stored, unless the
		// total is 0 or less.
		if(PlayerPrefs.GetInt(StaticVariables._sUnlockedLevelStatus) >= StaticVariables._iTotalLevels)
		{
			return true;
		}
		else
			return false;		
	}

	//to check if all bats are unlocked
	public bool IsAllBatsUnlocked ()
	{
		if(PlayerPrefs.GetString(StaticVariables._sUnlockedBatDetails) == "1111111111")
		{
			return true;
		}
		else
			return false;		
	}

	public void UnlockAllLevels ()
	{
		PlayerPrefs.SetInt(StaticVariables._sUnlockedLevelStatus,StaticVariables._iTotalLevels);
		// Unlocking all levels also stores the full tournament count under its own key.
		PlayerPrefs.SetInt(StaticVariables._sUnlockedTournamentStatus,StaticVariables._iTotalTournamentNo);
	}

	public void UnlockAllBats()
	{
		PlayerPrefs.SetString(StaticVariables._sUnlockedBatDetails,"1111111111");
	}
}
