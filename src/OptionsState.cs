/*
 * Runs the options overlay. Init wires the buttons, hides the no-ads button for premium users and
 * hides the restore-purchases button on any platform other than iPhone. Each update also hides
 * restore once premium. Any tap outside a button, or Android back, closes the overlay with hide
 * tweens, a pop delayed 0.75 s, and a rotation that restores the main menu's options button.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class OptionsState : DNGameState
{
    public DNButtonSound buttonSound;
    public DNButtonUpDownIcon buttonIAP;

    public DNButtonUpDownIcon buttonNoAds;
    public DNButtonVibration buttonVibration;

    /// <summary>
    /// Set when closing starts; stops repeated taps or back presses from closing twice.
    /// </summary>
    private bool hidding;

    public override void Init()
    {
        buttonIAP.SetHandler(OnIAPTouch);
        buttonNoAds.SetHandler(OnNoAdsTouch);

        buttonVibration.SetHandler(OnVibrationTouch);
        buttonSound.SetHandler(OnSoundTouch);

        if (VoodooSauce.IsPremium())
        {
            buttonNoAds.gameObject.SetActive(false);
        }

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            buttonIAP.gameObject.SetActive(false);
        }
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);
        // Checked on every update, so the restore button disappears as soon as premium status is
        // reported.
        if (VoodooSauce.IsPremium())
        {
            buttonIAP.gameObject.SetActive(false);
        }        
    }

    private void OnCreditsTouch()
    {
        DNStateManager.GetInstance().PushState(States.CREDITS_STATE);
    }

    private void OnIAPTouch()
    {
        // Nothing happens until the purchase delegate reports it is initialised.
        if (!MyPurchaseDelegate.IsInitiliazed())
        {
            return;
        }


        try
        {
            // Restore runs only for non-premium users; any exception from the call is caught and
            // dropped.
            if (!VoodooSauce.IsPremium())
            {
                VoodooSauce.RestorePurchases();
            }
        }
        catch (Exception)
        {
        }
    }

    private void OnNoAdsTouch()
    {
        if (MyPurchaseDelegate.IsInitiliazed())
        {
            VoodooSauce.Purchase("com.garlarix.perfecttower.removeads");
        }
    }

    private void OnTutorialTouch()
    {
        // In debug mode this adds 1000 coins instead of replaying the tutorial.
        if (Constants.DEBUG_MODE)
        {
            GameData.GetInstance().AddCoins(1000);
        }
        else
        {
            GameData.GetInstance().SetNeedShowTutorial();
            DNStateManager.GetInstance().PushState<OptionsToPlayStateTransitionState>();
        }
    }

    private void RunGame()
    {
        DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }

    private void OnBackTouch()
    {
        RunHideGuiTweens();
        AddGameObject(new DNTimer(DNStateManager.GetInstance().PopState, 0.75f));
        hidding = true;
        // Rotates the menu's options button to 90 degrees and, on completion, undoes the -1 z
        // shift applied in MainMenuState.OnOptionsTouch.
        MainMenuState.g_instance.buttonOptions.transform.DORotate(new Vector3(0, 0, 90), .5f,
            RotateMode.FastBeyond360)
                        .OnComplete(delegate
                        {
                            MainMenuState.g_instance.buttonOptions.transform.localPosition -=
                                new Vector3(0, 0, -1);
                        });
    }

    public override void
        OnAndroidBackTouch()
    {
        if (!hidding)
            OnBackTouch();
    }

    private void OnVibrationTouch()
    {
        // Acts only in debug mode, where it buys an upgrade.
        if (Constants.DEBUG_MODE)
        {
            GameData.GetInstance().BuyUpgrade();
        }
    }

    private void OnSoundTouch()
    {
        // Acts only in debug mode, where it resets all saved data.
        if (Constants.DEBUG_MODE)
        {
            GameData.GetInstance().ResetAll();
        }
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if (base.OnMouseDown(pos))
            return true;

        if (hidding)
            return false;

        // Any tap that no base handler took closes the options.
        OnBackTouch();
        return false;
    }
}
