namespace FenvaZo
{
    /// <summary>
    /// The ad slots of CalvoVex.
    /// </summary>
    public enum AdUnitType
    {
        Banner,
        Interstitial,
        RewardedVideo
    }
}
