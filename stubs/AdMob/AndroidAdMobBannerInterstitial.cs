// Stand-in for the AdMob plug-in's AndroidAdMobBannerInterstitial: keeps that a banner is shown.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
	public bool BannerShown;

	public void ShowBanner()
	{
		BannerShown = true;
		Debug.Log("[admob] banner shown");
	}
}
