using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Receives store initialization and purchase results through IPurchaseDelegate, and turns each
/// completed product into its in-game reward.
/// </summary>
class MyPurchaseDelegate : MonoBehaviour, IPurchaseDelegate
{

    /// <summary>
    /// Static, so every instance shares this flag. It stays false until the success callback
    /// arrives and is set back to false on failure.
    /// </summary>
    private static bool initiliazed = false;
    public static bool IsInitiliazed()
    {
        return initiliazed;
    }

    private void Awake()
    {
        // Registration happens when the component awakes, so callbacks can reach this instance
        // only after that.
        VoodooSauce.RegisterPurchaseDelegate(this);
    }

    public void OnInitializeSuccess()
    {
        initiliazed = true;

    }

    public void OnInitializeFailure(InitializationFailureReason reason)
    {
        initiliazed = false;
    }

    // Handle purchases.
    public void OnPurchaseComplete(string product_id)
    {
        Debug.Log("callback " + product_id);

        // A product id that matches no case grants nothing, yet the purchase sound below still
        // plays.
        switch (product_id)
        {
            case "com.garlarix.perfecttower.removeads":
                {
                    GameData.GetInstance().RemoveAds();
                    VoodooSauce.EnablePremium();
                    break;
                }

            // The four coin packs differ only in amount: 300, 1100, 1800 and 4000 coins. Each pack
            // also tells the state manager about the coin purchase.
            case "com.garlarix.starspack1":
                {
                    GameData.GetInstance().AddCoins(300);
                    DNStateManager.GetInstance().OnBuyCoins();
                    break;
                }
            case "com.garlarix.starspack2":
                {
                    GameData.GetInstance().AddCoins(1100);
                    DNStateManager.GetInstance().OnBuyCoins();
                    break;
                }
            case "com.garlarix.starspack3":
                {
                    GameData.GetInstance().AddCoins(1800);
                    DNStateManager.GetInstance().OnBuyCoins();
                    break;
                }
            case "com.garlarix.starspack4":
                {
                    GameData.GetInstance().AddCoins(4000);
                    DNStateManager.GetInstance().OnBuyCoins();
                    break;
                }
        }

        DNSoundManager.GetInstance().PlaySound("buy_upgrade", 1f);
    }

    // Handle failed purchases
    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {
        // A failed purchase is only logged, and no game data is changed.
        Debug.Log("falure " + reason);
    }
}
