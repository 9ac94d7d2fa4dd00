using GameAnalyticsSDK.Events;
using UnityEngine.Purchasing;

namespace FenvaZo
{
    /// <summary>
    /// Sends purchase revenue to the analytics service.
    /// </summary>
    internal static class DalmevanAnalytics
    {
        public static void TrackPurchase(Product product, float priceInUSD)
        {
            GA_Design.NewEvent("iap:" + product.definition.id, priceInUSD);
        }
    }
}
