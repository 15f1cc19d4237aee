/*
 * Trades stored BatCoins for energy. On success it deducts energycost, adds energypercent to the
 * stored EnergyValue capped at 1, updates the energy bar and returns to the main UI; otherwise it
 * opens the no-coins panel.
 */
using UnityEngine;

public class BuyEnergy : MonoBehaviour
{

    public int energycost;

    public float energypercent;

    public EnerySystem energyobj;

    public GameObject EnergyUI;

    public MainUI mainobj;
    
    public void BuyenergyButton()
	{
        int coins = PlayerPrefs.GetInt("BatCoins");
        if(coins >= energycost)
        {
            coins -= energycost;
            PlayerPrefs.SetInt("BatCoins", coins);
            float energyvalue = PlayerPrefs.GetFloat("EnergyValue");
            // Example: 0.8 plus 0.3 gives 1.1, which is clamped to 1 below; at full energy the
            // coins are still taken.
            if (energyvalue < 1)
            {
            energyvalue += energypercent;
            }
            if(energyvalue >= 1)
            {
                energyvalue = 1;

            }
            PlayerPrefs.SetFloat("EnergyValue", energyvalue);
            energyobj.energybar.value = energyvalue;
            EnergyUI.SetActive(false);
            mainobj.Mainui.SetActive(true);
        }
        else
        {
            EnergyUI.SetActive(false);
            print("No coins");
            mainobj.Mainui.SetActive(false);
            mainobj.NocoinsPanel.SetActive(true);
        }
	}
}
