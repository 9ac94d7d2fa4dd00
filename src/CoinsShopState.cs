/*
 * Shop selling four star packs through the store SDK, plus a rewarded video worth 20 coins.
 * Localized prices are filled in and the buy buttons wired only if purchasing is initialized at
 * Init; otherwise the buttons get no handler. OnBuyCoins refreshes the balance text. Back goes to
 * the characters shop, the boosters shop or the main menu, depending on which From method was
 * called, with characters checked first. UpdateLogic shows the ads button only while a rewarded
 * video is available.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class CoinsShopState : DNGameState
{
	/// <summary>
	/// Set by FromShop or FromBoosters after this state is pushed; both start false, which sends
	/// back to the main menu.
	/// </summary>
	bool fromCharactersShop;
	bool fromBoostersShop = false;

	public DNButtonUpDownIcon ads;
	public Text coins;
	public DNGuiObject backButton;

	public Text price1;
	public Text price2;
	public Text price3;
	public Text price4;

	public DNGuiObject button1;
	public DNGuiObject button2;
	public DNGuiObject button3;
	public DNGuiObject button4;

	public override void Init()
	{
		backButton.SetHandler(OnBackTouch);

		coins.text = GameData.GetInstance().GetCoins().ToString();

		// Any exception while reading prices is swallowed, leaving whatever price texts are
		// already set.
		try {
			if (MyPurchaseDelegate.IsInitiliazed()) {
				price1.text = VoodooSauce.GetLocalizedProductPrice("com.garlarix.starspack1");
				price2.text = VoodooSauce.GetLocalizedProductPrice("com.garlarix.starspack2");
				price3.text = VoodooSauce.GetLocalizedProductPrice("com.garlarix.starspack3");
				price4.text = VoodooSauce.GetLocalizedProductPrice("com.garlarix.starspack4");
            }
        } catch (System.Exception) {
        }

		// Fitting runs whether or not prices were filled in.
		price1.GetComponent<DNTextFitter>().Fit();
		price2.GetComponent<DNTextFitter>().Fit();
		price3.GetComponent<DNTextFitter>().Fit();
		price4.GetComponent<DNTextFitter>().Fit();

		if(MyPurchaseDelegate.IsInitiliazed())
		{
			button1.SetHandler(OnBuyTouch1);
			button2.SetHandler(OnBuyTouch2);
			button3.SetHandler(OnBuyTouch3);
			button4.SetHandler(OnBuyTouch4);
		}

		ads.SetHandler(OnAdsTouch);

		// Runs once now so the ads button's visibility is right before the first frame.
		UpdateLogic(0f);
	}

	void OnBackTouch()
	{
		if(fromCharactersShop)
		{
			DNStateManager.GetInstance().PushState<MainMenuToCharactersTransitionState>();
		}
		else if(fromBoostersShop)
		{
			DNStateManager.GetInstance().PushState<MainMenuToBoostersTransitionState>();
		}
		else
		{
			DNStateManager.GetInstance().PushState<LoseToMainMenuTransitionState>();
		}
	}

	public override void OnAndroidBackTouch()
	{
		OnBackTouch();
	}

	bool priceBlinking = false;

	public void BlinkCoins()
	{
		if(!priceBlinking)
		{
			priceBlinking = true;
			coins.DOComplete();
			coins.transform.DOComplete();
			coins.DOColor(Color.red, 0.15f);
			coins.DOColor(coins.color, 0.15f).SetDelay(0.15f);
			coins.transform.DOScale(coins.transform.localScale * 1.5f, 0.15f);
			coins.transform.DOScale(coins.transform.localScale, 0.15f).SetDelay(0.15f).OnComplete(()=>
				{
					priceBlinking = false;
				});
		}

	}


	public void AnimateCoinsTo(int was_coins, int is_coins)
	{
		AddGameObject(new ForcedTextAnimator(was_coins, is_coins, coins, 0.8f));
	}

	void OnBuyTouch1()
	{
		try {
			// Exceptions from the purchase call are swallowed. The balance is not changed here;
			// the coin text is refreshed in OnBuyCoins.
			VoodooSauce.Purchase("com.garlarix.starspack1");
		} catch (System.Exception) {
		}
	}

	void OnBuyTouch2()
	{
		try {
			VoodooSauce.Purchase("com.garlarix.starspack2");
		} catch (System.Exception) {
		}
	}

	void OnBuyTouch3()
	{
		try {
			VoodooSauce.Purchase("com.garlarix.starspack3");
		} catch (System.Exception) {
		}
	}

	void OnBuyTouch4()
	{
		try {
			VoodooSauce.Purchase("com.garlarix.starspack4");
		} catch (System.Exception) {
		}
	}

    public override void OnBuyCoins() {
		coins.text = GameData.GetInstance().GetCoins().ToString();
	}

	void OnAdsTouch()
	{
		VoodooSauce.ShowRewardedVideo(OnShowRewarded);
	}

	void OnShowRewarded(bool result)
	{
		if(result)
		{
			GameData.GetInstance().AddCoins(20);
			// The start value is the new balance minus 20: 50 coins becomes 70 and animates from
			// 50 to 70 over 0.4 seconds.
			AddGameObject(new TextAnimator(GameData.GetInstance().GetCoins() - 20, GameData.GetInstance().GetCoins(), coins, 0.4f));
			GameData.GetInstance().Save();
		}
	}

	public void FromShop()
	{
		fromCharactersShop = true;
	}

	public void FromBoosters()
	{
		fromBoostersShop = true;
	}

	public override void UpdateLogic(float dt)
	{
		base.UpdateLogic(dt);
		// Checked every frame, so the button appears or disappears as video availability changes.
		ads.gameObject.SetActive(VoodooSauce.IsRewardedVideoAvailable());
	}
}
