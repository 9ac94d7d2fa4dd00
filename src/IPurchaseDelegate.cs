using UnityEngine.Purchasing;

/// <summary>
/// The game's side of in-app purchases, registered with VoodooSauce.RegisterPurchaseDelegate.
/// </summary>
public interface IPurchaseDelegate
{
	void OnInitializeSuccess();
	void OnInitializeFailure(InitializationFailureReason reason);
	void OnPurchaseComplete(string productId);
	void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}
