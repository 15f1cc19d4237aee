// Stand-in for the AdMob plug-in's AndroidAdMobBannerInterstitial: keeps how often a banner is shown.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
	public int BannerShows;

	public void ShowBanner()
	{
		BannerShows++;
		Debug.Log("[admob] banner shown");
	}
}
