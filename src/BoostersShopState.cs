/*
 * Sells three kinds of boosters for coins at fixed prices. A purchase adds one booster, deducts
 * the price, plays a sound, animates the coin label down from the old balance, refreshes the
 * counts and saves. When the balance is short, it pushes the transition to the stars shop, marked
 * as coming from boosters. Every frame, UpdateLogic places the stars-shop button beside the coin
 * text, because the text's width changes while the number animates.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BoostersShopState : DNGameState
{
	public Text coins;
	public DNGuiObject backButton;

	public DNGuiObject buyBoosterDrop;
	public DNGuiObject buyBoosterRotate;
	public DNGuiObject buyBoosterRainbow;

	/// <summary>
	/// Prices in coins. A purchase needs the balance to be at least the price, so 30 coins is
	/// enough for a drop booster and leaves 0.
	/// </summary>
	const int DROP_COST = 30;
	const int ROTATE_COST = 50;
	const int RAINBOW_COST = 80;

	public Text boosterDropCount;
	public Text booterRotateCount;
	public Text boosterRainbowCount;

	public DNGuiObject buttonStarsShop;

	public override void Init()
	{
		backButton.SetHandler(OnBackTouch);
		buttonStarsShop.SetHandler(OnStarsShopTouch);

		coins.text = GameData.GetInstance().GetCoins().ToString();

		buyBoosterDrop.SetHandler(OnDropTouch);
		buyBoosterRotate.SetHandler(OnRotateTouch);
		buyBoosterRainbow.SetHandler(OnRainBowTouch);

		// Counts are read from GameData here and again after each purchase; nothing else keeps
		// them current.
		UpdateCount();

		// Runs the button placement once right away, so the stars-shop button is in place before
		// the first frame update.
		UpdateLogic(0f);
	}

	void OnBackTouch()
	{
		DNStateManager.GetInstance().PushState<LoseToMainMenuTransitionState>();
	}

	public override void OnAndroidBackTouch()
	{
		OnBackTouch();
	}

	void OnDropTouch()
	{
		if(GameData.GetInstance().GetCoins() >= DROP_COST)
		{
			// The drop, rotate and rainbow handlers each put their single 1 in a different
			// argument slot of AddBoosters.
			GameData.GetInstance().AddBoosters(0, 1, 0);
			GameData.GetInstance().AddCoins(-DROP_COST);
			DNSoundManager.GetInstance().PlaySound(Sounds.BUY_UPGRADE, 1f);
			// The old balance is rebuilt by adding the price back to the already reduced balance:
			// 100 coins buying a drop booster becomes 70 and animates from 100 to 70.
			AnimateCoinsTo(GameData.GetInstance().GetCoins() + DROP_COST, GameData.GetInstance().GetCoins());
			UpdateCount();
			// Saving comes after both the booster and the coin change, so the two are stored
			// together.
			GameData.GetInstance().Save();
		}
		else
		{
			// Not enough coins sends the player to buy stars instead; FromBoosters marks where the
			// player came from.
			DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>().FromBoosters();
		}
	}

	void OnRotateTouch()
	{
		if(GameData.GetInstance().GetCoins() >= ROTATE_COST)
		{
			GameData.GetInstance().AddBoosters(0, 0, 1);
			GameData.GetInstance().AddCoins(-ROTATE_COST);
			DNSoundManager.GetInstance().PlaySound(Sounds.BUY_UPGRADE, 1f);
			AnimateCoinsTo(GameData.GetInstance().GetCoins() + ROTATE_COST, GameData.GetInstance().GetCoins());
			UpdateCount();
			GameData.GetInstance().Save();
		}
		else
		{
			DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>().FromBoosters();
		}
	}

	void OnRainBowTouch()
	{
		if(GameData.GetInstance().GetCoins() >= RAINBOW_COST)
		{
			GameData.GetInstance().AddBoosters(1, 0, 0);
			GameData.GetInstance().AddCoins(-RAINBOW_COST);
			DNSoundManager.GetInstance().PlaySound(Sounds.BUY_UPGRADE, 1f);
			AnimateCoinsTo(GameData.GetInstance().GetCoins() + RAINBOW_COST, GameData.GetInstance().GetCoins());
			UpdateCount();
			GameData.GetInstance().Save();
		}
		else
		{
			DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>().FromBoosters();
		}
	}

	/// <summary>
	/// Stops BlinkCoins from starting a second blink while one runs; it is cleared when the
	/// scale-back tween completes.
	/// </summary>
	bool priceBlinking = false;

	public void BlinkCoins()
	{
		if(!priceBlinking)
		{
			priceBlinking = true;
			// Finishing any running tweens first restores the label's resting color and scale, so
			// the values captured below are not half-blinked ones.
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
		// The coin label counts from was_coins to is_coins over 0.8 seconds, run as a game object
		// owned by this state.
		AddGameObject(new ForcedTextAnimator(was_coins, is_coins, coins, 0.8f));
	}

	void UpdateCount()
	{
		boosterDropCount.text = GameData.GetInstance().GetDropBoosters().ToString();
		booterRotateCount.text = GameData.GetInstance().GetRotateBoosters().ToString();
		boosterRainbowCount.text = GameData.GetInstance().GetRainbowBoosters().ToString();	
	}

	public override void UpdateLogic(float dt)
	{
		// After the base update, the button's x becomes the coin text's x in the parent's space,
		// minus the text's current preferred width and a 40-unit gap. A text at 300 that is 120
		// wide puts the button at 140; y and z are kept.
		base.UpdateLogic(dt);

		//Updating shop button position
		buttonStarsShop.transform.localPosition = 
			new Vector3(coins.transform.parent.transform.localPosition.x + coins.transform.localPosition.x - coins.preferredWidth - 40f,
				buttonStarsShop.transform.localPosition.y, buttonStarsShop.transform.localPosition.z);
	}

	void OnStarsShopTouch()
	{
		// Only this direct touch plays the click sound; the redirects from the purchase handlers
		// push the same transition silently.
		DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
		DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>().FromBoosters();
	}
}
