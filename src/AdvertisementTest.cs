/*
 * Grants a reward once a rewarded video ad has finished, choosing it by the name of the GameObject
 * that carries the component. "FreeGB" and "WatchAdd" add 500 to the stored BatCoins total, and
 * "FreeEnergy" raises the stored EnergyValue by 0.1, capped at 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementTest : MonoBehaviour
{
	public int addcoins;

	public EnerySystem energy;

	
	private void OnClick()
	{
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_GAME_ID", false);
			// If isReady reports false, the click shows nothing and grants nothing.
			if (Advertisement.isReady("rewardedVideo"))
			{
				ShowOptions options = new ShowOptions();
				options.resultCallback = delegate(ShowResult result)
				{
					// Only a finished view pays out, so skipped or failed views change no saved
					// values.
					if (result == ShowResult.Finished)
					{
						if (name == "FreeGB" || name == "WatchAdd")
						{
							addcoins = PlayerPrefs.GetInt("BatCoins");
							addcoins += 500;
							PlayerPrefs.SetInt("BatCoins", addcoins);
						}
						if (name == "FreeEnergy")
						{
							if (Application.loadedLevelName == "testscene")
							{
								energy.energyvalue = PlayerPrefs.GetFloat("EnergyValue");
								// Example: a stored 0.95 becomes Mathf.Min(1.05, 1) = 1, which
								// also resets the energy timer below.
								energy.energyvalue = Mathf.Min(energy.energyvalue + 0.1f, 1f);
								PlayerPrefs.SetFloat("EnergyValue", energy.energyvalue);
								if (energy.energyvalue == 1f)
								{
									energy.timer = 0f;
								}
							}
							if (Application.loadedLevelName == "Gameplay_Stadium 1")
							{
								// In this scene only the saved value changes and no EnerySystem
								// object is touched.
								float energyValue = PlayerPrefs.GetFloat("EnergyValue");
								energyValue = Mathf.Min(energyValue + 0.1f, 1f);
								PlayerPrefs.SetFloat("EnergyValue", energyValue);
							}
						}
					}
				};
				Advertisement.Show("rewardedVideo", options);
			}
		}
		else
		{
			Debug.Log("Platform not supported");
		}
	}
}
