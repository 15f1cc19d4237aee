// Stand-in for the AdMob plug-in's AndroidAdMobBannerInterstitial: keeps that a banner is shown, and how often.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
	public bool BannerShown;
	public int BannerShows;

	public void ShowBanner()
	{
		BannerShown = true;
		BannerShows++;
		Debug.Log("[admob] banner shown");
	}
}
