using System;

/// <summary>
/// The game's ads, over the VoodooSauce facade; no ads are shown once they were removed.
/// </summary>
public class AdsManger
{
	private static AdsManger g_instance = null;

	public static AdsManger GetInstance()
	{
		if (g_instance == null)
			g_instance = new AdsManger();
		return g_instance;
	}

	public void ShowBanner()
	{
		VoodooSauce.ShowBanner();
	}

	public void HideBanner()
	{
		VoodooSauce.HideBanner();
	}

	public bool CanShowRewardedVideoAds()
	{
		return VoodooSauce.IsRewardedVideoAvailable();
	}

	/// <summary>
	/// Exactly one of the callbacks runs; either may be null.
	/// </summary>
	public void ShowRewardedVideo(Action onRewarded, Action onNotRewarded)
	{
		VoodooSauce.ShowRewardedVideo(rewarded =>
		{
			if (rewarded)
			{
				if (onRewarded != null)
					onRewarded();
			}
			else if (onNotRewarded != null)
				onNotRewarded();
		});
	}

	/// <summary>
	/// The interstitial point at the end of every run.
	/// </summary>
	public void OnEndGameplay()
	{
		VoodooSauce.ShowInterstitial(null);
	}
}
