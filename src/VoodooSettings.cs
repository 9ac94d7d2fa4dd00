using System.Collections.Generic;
using FenvaZo;
using UnityEngine;

/// <summary>
/// The publisher SDK's settings, loaded from Resources/VoodooSettings: ad units, interstitial
/// display conditions, the store's products, the running A/B tests and the forced cohort.
/// </summary>
public class VoodooSettings : ScriptableObject
{
	public string BannerAdUnit;
	public string InterstitialAdUnit;
	public string RewardedVideoAdUnit;
	public int DelayInSecondsBeforeFirstInterstitialAd;
	public int DelayInSecondsBetweenInterstitialAds;
	public int MaxGamesBetweenInterstitialAds;
	public ProductDescriptor[] Products;
	public List<string> RunningABTests = new List<string>();
	public DebugForcedCohort ForcedCohort = new DebugForcedCohort();
	public string CrossPromoUrl;
}
