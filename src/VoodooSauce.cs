using System;
using FenvaZo;
using UnityEngine;

/// <summary>
/// The publisher SDK's facade that the game calls. It joins the SDK's parts in FenvaZo: ads
/// (CalvoVex over MoPub), purchases (DalmevanIAP over Unity IAP), the premium flag, the player's
/// cohort and the cross promotion, all configured by Resources/VoodooSettings.
/// </summary>
public static class VoodooSauce
{
	const string PremiumKey = "VoodooSauce.Premium";

	[Serializable]
	class Catalogue
	{
		public GameModel[] games;
	}

	static VoodooSettings settings;
	static bool adsStarted;
	static readonly EventManager crossPromoEvents = new EventManager();

	static VoodooSettings Settings
	{
		get
		{
			if (settings == null)
				settings = Resources.Load<VoodooSettings>("VoodooSettings");
			return settings;
		}
	}

	/// <summary>
	/// Ads start on first use: the display conditions and the three ad units come from the settings.
	/// </summary>
	static void StartAds()
	{
		if (adsStarted)
			return;
		adsStarted = true;
		CalvoVex.Init();
		CalvoVex.SetInterstitialAdsDisplayConditions(Settings.DelayInSecondsBeforeFirstInterstitialAd,
			Settings.DelayInSecondsBetweenInterstitialAds, Settings.MaxGamesBetweenInterstitialAds);
		CalvoVex.SetAdUnit(AdUnitType.Banner, Settings.BannerAdUnit);
		CalvoVex.SetAdUnit(AdUnitType.Interstitial, Settings.InterstitialAdUnit);
		CalvoVex.SetAdUnit(AdUnitType.RewardedVideo, Settings.RewardedVideoAdUnit);
	}

	public static void OnGameStarted()
	{
		StartAds();
	}

	public static void OnGameFinished(float score)
	{
		StartAds();
		CalvoVex.OnGamePlayed();
	}

	/// <summary>
	/// Shows the game's own rate screen while the player has not yet answered it.
	/// </summary>
	public static void TryToShowAppRater()
	{
		if (GameData.GetInstance().NeedShowRate())
			DNStateManager.GetInstance().PushState(States.RATE_STATE);
	}

	public static void ShowBanner()
	{
		StartAds();
		if (!IsPremium())
			CalvoVex.ShowBanner(null);
	}

	public static void HideBanner()
	{
		StartAds();
		CalvoVex.HideBanner();
	}

	public static void ShowInterstitial(Action onComplete)
	{
		StartAds();
		if (IsPremium())
		{
			if (onComplete != null)
				onComplete();
			return;
		}
		CalvoVex.ShowInterstitial(onComplete);
	}

	public static bool IsRewardedVideoAvailable()
	{
		StartAds();
		return CalvoVex.IsRewardedVideoAvailable();
	}

	public static void ShowRewardedVideo(Action<bool> onComplete)
	{
		StartAds();
		CalvoVex.ShowRewardedVideo(onComplete);
	}

	/// <summary>
	/// Registers the game's purchase delegate and starts the store with the settings' products.
	/// </summary>
	public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
	{
		DalmevanIAP.SetPurchaseDelegate(purchaseDelegate);
		DalmevanIAP.Init(Settings.Products);
	}

	public static string GetLocalizedProductPrice(string productId)
	{
		return DalmevanIAP.GetLocalizedProductPrice(productId);
	}

	public static void Purchase(string productId)
	{
		DalmevanIAP.BuyProduct(productId);
	}

	public static void RestorePurchases()
	{
		DalmevanIAP.RestorePurchases();
	}

	public static void EnablePremium()
	{
		PlayerPrefs.SetInt(PremiumKey, 1);
		HideBanner();
	}

	public static bool IsPremium()
	{
		return PlayerPrefs.GetInt(PremiumKey, 0) == 1;
	}

	/// <summary>
	/// "Control" unless the settings force a cohort.
	/// </summary>
	public static string GetPlayerCohort()
	{
		return Settings.ForcedCohort.GetCohort();
	}

	/// <summary>
	/// Gets the catalogue of promoted games from the publisher's server and shows the first asset
	/// whose game is not installed; onFailure runs when there is none.
	/// </summary>
	public static void ShowCrossPromo(Action<AssetModel> onSuccess, Action onFailure)
	{
		AssetModel asset = null;
		try
		{
			var catalogue = JsonUtility.FromJson<Catalogue>(CrossPromoServer.Get(Settings.CrossPromoUrl));
			foreach (var game in catalogue.games)
				foreach (var candidate in game.promote_assets)
					if (asset == null && !MobileCrossPromoWrapper.IsAppInstalled(candidate.game))
						asset = candidate;
		}
		catch (Exception e)
		{
			crossPromoEvents.ErrorEvent(e);
		}
		if (asset == null)
		{
			if (onFailure != null)
				onFailure();
			return;
		}
		CrossPromoEvents.TriggerShow();
		crossPromoEvents.ShownEvent(asset);
		if (onSuccess != null)
			onSuccess(asset);
	}

	public static void HideCrossPromo()
	{
		CrossPromoEvents.TriggerHide();
	}
}
