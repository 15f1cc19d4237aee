/*
 * Declares the client contracts behind the mobile ads API. An ad loader reports custom native
 * template ads or load failures through events, and a custom native template's text and images are
 * read by asset name. Interstitial and native express clients create, load, show and destroy an
 * ad, raising loaded, failed, opening, closed and leaving-application events.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		void LoadAd(AdRequest request);
	}

	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		byte[] GetImageByteArray(string key);

		List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		void RecordImpression();
	}

	public interface IInterstitialClient
	{
		event EventHandler<EventArgs> OnAdLoaded;

		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<EventArgs> OnAdOpening;

		event EventHandler<EventArgs> OnAdClosed;

		event EventHandler<EventArgs> OnAdLeavingApplication;

		void CreateInterstitialAd(string adUnitId);

		void LoadAd(AdRequest request);

		/// <summary>
		/// Lets a caller check that a load has finished before calling ShowInterstitial.
		/// </summary>
		bool IsLoaded();

		void ShowInterstitial();

		void DestroyInterstitial();
	}

	public interface INativeExpressAdClient
	{
		event EventHandler<EventArgs> OnAdLoaded;

		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<EventArgs> OnAdOpening;

		event EventHandler<EventArgs> OnAdClosed;

		event EventHandler<EventArgs> OnAdLeavingApplication;

		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

		/// <summary>
		/// Places the view at pixel offsets x and y instead of at a preset AdPosition.
		/// </summary>
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

		void LoadAd(AdRequest request);

		void ShowNativeExpressAdView();

		void HideNativeExpressAdView();

		void DestroyNativeExpressAdView();
	}
}
