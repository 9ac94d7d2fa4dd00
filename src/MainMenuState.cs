/*
 * Drives the main menu screen and works alongside PlayState. Init reads saved progress to decide
 * which badges and buttons to show and whether to push a forced flow: the first upgrade purchase,
 * the challenges hint, or a newly unlocked character. Cross-promotion is shown only when none of
 * those applies. Button handlers push transition states. A tap on empty screen plays hide tweens,
 * then after a timer pops this state and starts the game in PlayState. The per-frame update keeps
 * the stars-shop button beside the coin counter and counts down the upgrade cooldown, revealing
 * the price once it passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using GameAnalyticsSDK.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class MainMenuState : DNGameState
{
    /// <summary>
    /// Countdown text shown in place of the price while the upgrade cooldown runs;
    /// UpdateUpgradesTimer rewrites it on each update.
    /// </summary>
    public Text nextUpgradeCooldown;

    public GameObject bestScoreText;
    public GameObject bestScoreCrown;

    public DNButtonUpDownIcon buttonUpgrade;
    public DNButtonUpDownIcon buttonOptions;
    public DNButtonUpDownIcon buttonChallenges;
    public DNButtonUpDownIcon buttonCharacters;

    public DNButtonUpDownIcon buttonBoosters;
    public DNGuiObject buttonNightModeChanger;

    public GameObject tapToStartLabel;

    /// <summary>
    /// Set once a hide or upgrade animation has started; OnMouseDown checks it so a second tap
    /// cannot schedule another RunGame.
    /// </summary>
    private bool transitionNow = false;

    public SpriteRenderer challengeMark;
    public SpriteRenderer upgradeMark;
    public SpriteRenderer charactersMark;

    public Text bestScoreLabel;
    public Text upgradePrice;

    public GameObject priceGameObject;
    public GameObject iconUpgradeUp;
    public Text upgradeNumber;

    public GameObject buttonsGO;

    /// <summary>
    /// Static, so it outlives this state object: the forced challenges hint is shown at most once
    /// while the app runs, even if the menu is opened again.
    /// </summary>
    private static bool wasChallengesHint;


    public DNGuiObject buttonStarsShop;
    public GameObject crossPromo;

    /// <summary>
    /// Set in Init; OptionsState reaches buttonOptions through it to undo the rotation and depth
    /// change made in OnOptionsTouch.
    /// </summary>
    public static MainMenuState g_instance = null;

    /// <summary>
    /// False while an upgrade cooldown is counting; once true, UpdateUpgradesTimer skips all time
    /// reads and text formatting until InitUpgradeButton sets it again.
    /// </summary>
    private bool nextUpgradeTimeReached; //helper var for performancesaver

    public override void Init()
    {
        g_instance = this;

        // The challenge badge is hidden if every challenge is done, no score was ever made, a
        // challenge was already played, or fewer than 5 games were played; e.g. 4 games played
        // hides it even with no challenge completed.
        if (GameData.GetInstance().GetChallengesCompleted() == new Challenges().all.Length ||
            GameData.GetInstance().GetBestScore() == 0 ||
            GameData.GetInstance().ChallengePlayed() ||
            GameData.GetInstance().GamesPlayed() < 5)
        {
            challengeMark.gameObject.SetActive(false);
        }

        // Runs before the hint logic below, because ForceShowChallenges destroys the scale hint
        // that this call may attach to buttonUpgrade.
        InitUpgradeButton();
        buttonUpgrade.SetHandler(OnUpgradeTouch);
        buttonOptions.SetHandler(OnOptionsTouch);
        buttonChallenges.SetHandler(OnChallengesTouch);
        buttonBoosters.SetHandler(OnBoostersTouch);
        buttonStarsShop.SetHandler(OnStarsShopTouch);
        buttonNightModeChanger.SetHandler(OnChangeNightMode);
        buttonCharacters.SetHandler(OnCharactersTouch);
        bestScoreLabel.text = GameData.GetInstance().GetBestScore().ToString();


        // During the tutorial every menu button is hidden, leaving only the screen tap handled in
        // OnMouseDown.
        if (GameData.GetInstance().NeedShowTutorial())
        {
            buttonUpgrade.gameObject.SetActive(false);
            buttonChallenges.gameObject.SetActive(false);
            buttonOptions.gameObject.SetActive(false);
            buttonNightModeChanger.gameObject.SetActive(false);
            buttonCharacters.gameObject.SetActive(false);
            buttonStarsShop.gameObject.SetActive(false);
            buttonBoosters.gameObject.SetActive(false);
        }

        // Records whether a forced flow was pushed; once true, both the challenges hint and
        // cross-promotion are skipped.
        bool toHint = false;

        if (GameData.GetInstance().CanBuyUpgrade())
        {
            // The very first purchase is forced; after that, only the unlocked-character check
            // runs, and its result does not count as a hint in this branch.
            if (GameData.GetInstance().GetUpgradesPurchased() == 0)
            {
                {
                    toHint = true;
                    ForceBuyUpgrade();
                }
            }
            else
            {
                GameData.GetInstance().CheckNewCharacterUnlocked();
            }
            // Whenever an upgrade is buyable the challenge badge is hidden, regardless of the
            // check at the top of Init.
            challengeMark.gameObject.SetActive(false);
        }
        else
        {
            // Here the unlocked-character check's return value decides whether a hint was shown.
            toHint = GameData.GetInstance().CheckNewCharacterUnlocked();
        }

        // The challenges hint goes only to a player who has played at least one game, never played
        // a challenge, and has not had this hint since the app started.
        if (!toHint &&
            GameData.GetInstance().GetChallengesPlayed() == 0 &&
            GameData.GetInstance().GamesPlayed() > 0 &&
            !wasChallengesHint)
        {
            toHint = true;
            ForceShowChallenges();
        }

        charactersMark.gameObject.SetActive(GameData.GetInstance().HasNewUnplayedCharacter());
        InitCharacterButton();
        UpdateLogic(0);

        // Cross-promotion appears only with no forced flow and no tutorial; Cleanup hides it again
        // when the state is removed.
        if (!toHint &&
            !GameData.GetInstance().NeedShowTutorial())
        {
            crossPromo.transform.localPosition = new Vector3(0, Constants.H_DIFF / 4 + 50);
            VoodooSauce.ShowCrossPromo(OnSuccessShowCrossPromo, OnFailShowCrossPromo);
        }

        bestScoreCrown.SetActive(true);
        bestScoreText.SetActive(true);
    }

    private void OnSuccessShowCrossPromo(AssetModel hz)
    {
    }

    private void OnFailShowCrossPromo()
    {
    }

    private void InitUpgradeButton()
    {
        // A next price of -1 keeps both the price and the countdown hidden in the branches below.
        upgradePrice.text = GameData.GetInstance().GetNextUpgradePrice().ToString();
        upgradeNumber.text = GameData.GetInstance().GetUpgradesPurchased().ToString();
        upgradeMark.gameObject.SetActive(false);
        priceGameObject.SetActive(false);
        nextUpgradeCooldown.gameObject.SetActive(false);


        // The cooldown branch applies only when AB_UPGRADES_COOLDOWN is set and the saved
        // next-upgrade time is still in the future; otherwise the price shows at once.
        if (GameData.GetInstance().GetNextUpgradeTime() > DateTime.Now && Constants.AB_UPGRADES_COOLDOWN)
        {
            priceGameObject.SetActive(false);
            nextUpgradeCooldown.gameObject.SetActive(GameData.GetInstance().GetNextUpgradePrice() != -1);
            nextUpgradeTimeReached = false;
        }
        else
        {
            nextUpgradeTimeReached = true;
            priceGameObject.SetActive(GameData.GetInstance().GetNextUpgradePrice() != -1);
            // The button pulses and gets its badge only when the coins cover the price.
            if (GameData.GetInstance().EnoughCoinsForUpgrade())
            {
                HighlightUpgradeButton();
            }            
        }
    }

    /// <summary>
    /// When buyable, buttons are locked and the icon and count bounce for 0.3 s. At 0.6 s the hide
    /// tweens and coin animation start, and at 1.05 s GoUpgrades pops this state and makes the
    /// purchase.
    /// </summary>
    public void OnUpgradeTouch()
    {
        if (GameData.GetInstance().CanBuyUpgrade())
        {
            DNSoundManager.GetInstance().PlaySound(Sounds.BUY_UPGRADE, .6f);

            DisableAllButtons();
            transitionNow = true;
            iconUpgradeUp.transform
                         .DOLocalJump(iconUpgradeUp.transform.localPosition, 30f, 1, 0.3f)
                         .SetEase(Ease.Linear);
            upgradeNumber.transform
                         .DOLocalJump(upgradeNumber.transform.localPosition, 30f, 1, 0.3f)
                         .SetEase(Ease.Linear);
            AddGameObject(new DNTimer(delegate
            {
                KillTweensRunHideAnim();
                AddGameObject(new DNTimer(GoUpgrades, 0.45f));
                PlayState.GetInstance().AnimateCoinsForBuyUprade();
            }, 0.6f));

            // Shows the new count at once as purchased + 1 (e.g. 3 becomes 4), before GoUpgrades
            // actually buys it.
            upgradeNumber.text = (GameData.GetInstance().GetUpgradesPurchased() + 1).ToString();
        }
        else
        {
            // While the cooldown runs the tap does nothing; otherwise the stars shop opens only if
            // HasNewUpgrade reports one.
            if (Constants.AB_UPGRADES_COOLDOWN && GameData.GetInstance().GetNextUpgradeTime() > DateTime.Now)
            {
                return;
            }
            else
            {
                if (GameData.GetInstance().HasNewUpgrade())
                    DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>();
            }
        }
    }

    private void GoUpgrades()
    {
        // The menu is popped first, then BuyUpgrade's return value is handed to PlayState's
        // upgrade animation.
        DNStateManager.GetInstance().PopState();
        PlayState.GetInstance().ShowUpgradeAnimation(GameData.GetInstance().BuyUpgrade());
    }

    private void OnTopTouch()
    {
        AchievementsManager.GetInstance().ShowLeaderboardsUI();
    }

    private void OnChallengesTouch()
    {
        DNStateManager.GetInstance().PushState<MainMenuToChallengesTransitionState>();
    }

    private void OnBoostersTouch()
    {
        DNStateManager.GetInstance().PushState<MainMenuToBoostersTransitionState>();
    }

    private void OnStarsShopTouch()
    {
        DNSoundManager.GetInstance().PlaySound(Sounds.CLICK);
        DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>();
    }

    private void OnCharactersTouch()
    {
        DNStateManager.GetInstance().PushState<MainMenuToCharactersTransitionState>();
    }

    private void OnOptionsTouch()
    {
        // In debug mode this opens the daily reward state with number 2 instead of the options.
        if (Constants.DEBUG_MODE)
        {
            (DNStateManager.GetInstance().PushState(States.DAILY_REWARD_STATE) as DailyRewardState).SetNumber(2);
            return;
        }


        // OptionsState.OnBackTouch reverses both the rotation and the z shift of -1 through
        // g_instance.
        buttonOptions.transform.DORotate(new Vector3(0, 0, -90), .5f, RotateMode.FastBeyond360);
        buttonOptions.transform.localPosition += new Vector3(0, 0, -1);
        DNStateManager.GetInstance().PushState(States.OPTIONS_STATE);
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if (base.OnMouseDown(pos))
            return true;

        // Taps with y below -SCREEN_HEIGHT / 2 + 120 are ignored; e.g. a SCREEN_HEIGHT of 1920
        // puts the cut-off at y = -840.
        if (pos.y < -Constants.SCREEN_HEIGHT / 2 + 120)
            return false;


        // Raycasts the UI at the current mouse position; any hit means a UI element is under the
        // tap, so true is returned and no game starts.
        PointerEventData p = new PointerEventData(EventSystem.current);
        p.pointerId = -1;
        p.position = Input.mousePosition;
        List<RaycastResult> r = new List<RaycastResult>();
        EventSystem.current.RaycastAll(p, r);
        if (r.Count > 0)
            return true;

        if (transitionNow)
            return false;

        KillTweensRunHideAnim();
        // The game starts 0.6 s later so the hide tweens can play, while the start is reported to
        // statistics and analytics right away.
        AddGameObject(new DNTimer(RunGame, 0.6f));
        StatisticsManager.GetInstance().Report("run endless game");
        GA_Progression.NewEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "game_in_endless_mode");

        return false;
    }

    private void KillTweensRunHideAnim()
    {
        // The flag is set before hiding so taps arriving during the tweens are ignored.
        transitionNow = true;
        RunHideGuiTweens();
    }

    private void RunGame()
    {
        DNStateManager.GetInstance().PopState();
        PlayState.GetInstance().RunGame();
    }

    public override void OnAndroidBackTouch()
    {
        DNStateManager.GetInstance().PushState(States.QUIT_STATE);
    }

    private void ForceBuyUpgrade()
    {
        DNStateManager.GetInstance().PushState(States.FORCED_BUY_FIRST_UPGRADE_STATE);
        tapToStartLabel.gameObject.SetActive(false);
    }

    private void ForceShowChallenges()
    {
        wasChallengesHint = true;
        // Removes the scale hint HighlightUpgradeButton may have attached, so the upgrade button
        // stops pulsing during the challenges hint.
        Destroy(buttonUpgrade.GetComponent<DNAnimatorShowScaleHint>());
        tapToStartLabel.gameObject.SetActive(false);
        DNStateManager.GetInstance().PushState(States.FORCE_SHOW_CHALLENGES_STATE);
    }

    private void OnChangeNightMode()
    {
        // Painters run only on hierarchies that carry a Canvas: first this state's, then
        // PlayState's.
        Canvas c = GetComponent<Canvas>();
        if (c)
        {
            RunPainter(transform);
        }

        c = PlayState.GetInstance().GetComponent<Canvas>();
        if (c)
        {
            RunPainter(PlayState.GetInstance().transform);
        }

        PlayState.GetInstance().HideGameplayElements();
        PlayState.GetInstance().OnChangeNightMode();

        // The mode is read after PlayState.OnChangeNightMode, so the report reflects the mode left
        // by that call.
        if (GameData.GetInstance().IsNightMode())
        {
            StatisticsManager.GetInstance().Report("set night mode");
        }
        else
        {
            StatisticsManager.GetInstance().Report("set day mode");
        }
    }

    /// <summary>
    /// Walks descendants depth-first, running every NightModePainter and then every
    /// NightModeSpriteChanger on each child before descending into it; the transform passed in is
    /// not itself processed.
    /// </summary>
    private void RunPainter(Transform transform)
    {
        if (transform.childCount > 0)
        {
            foreach (Transform child in transform)
            {
                foreach (NightModePainter painter in child.GetComponents<NightModePainter>())
                {
                    painter.Run();
                }

                foreach (NightModeSpriteChanger changer in child.GetComponents<NightModeSpriteChanger>())
                {
                    changer.Run();
                }

                RunPainter(child.transform);
            }
        }
    }

    public void InitCharacterButton()
    {
        int shapeIndex = GameData.GetInstance().GetCurrentCharacterID();
        // The default character 0, when not paid, keeps its existing icon sprite, rotated 180
        // degrees, on a fixed colour.
        if (shapeIndex == 0 && !GameData.GetInstance().IsPaidCharacter())
        {
            buttonCharacters.stateUp.color = 0x9175D9u.ToUnityColor();
            // The pressed colour is the normal colour plus 0.1 on the red, green and blue
            // channels.
            buttonCharacters.stateDown.color = buttonCharacters.stateUp.color + new Color(.1f, .1f, .1f);
            buttonCharacters.icon.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            buttonCharacters.icon.sprite =
                Shapes.GetInstantce().GetIconSpriteOfShape(shapeIndex, GameData.GetInstance().IsPaidCharacter());
            // Scales the icon to fit an 80 by 80 box while keeping its aspect ratio; bounds of 160
            // by 100 give w 0.5 and h 0.8, so the scale is 0.5.
            float w = 80 / buttonCharacters.icon.bounds.size.x;
            float h = 80 / buttonCharacters.icon.bounds.size.y;
            buttonCharacters.icon.transform.localScale = Vector3.one * Mathf.Min(w, h);
            buttonCharacters.stateUp.color = Shapes.GetInstantce().GetCurrentShape().GetComponent<ShapeController>().buttonColor;
            buttonCharacters.stateDown.color = buttonCharacters.stateUp.color + new Color(.1f, .1f, .1f);
        }
    }

    public override void ForceUpdateLogic(float dt)
    {
        base.ForceUpdateLogic(dt);

        // Places the stars-shop button at the coin text's x plus its parent's x, minus its
        // preferred width and 40; e.g. 300 + 100 - 120 - 40 gives 240, which follows the counter
        // as it widens.
        buttonStarsShop.transform.localPosition = new Vector3(
            PlayState.GetInstance().coinsText.transform.parent.transform.localPosition.x +
            PlayState.GetInstance().coinsText.transform.localPosition.x -
            PlayState.GetInstance().coinsText.preferredWidth - 40,
            buttonStarsShop.transform.localPosition.y,
            buttonStarsShop.transform.localPosition.z);

        UpdateUpgradesTimer();
    }

    public override void Cleanup()
    {
        base.Cleanup();
        VoodooSauce.HideCrossPromo();
    }

    private void UpdateUpgradesTimer()
    {
        if (!nextUpgradeTimeReached)
        {
            DateTime lastUpgradesTime = GameData.GetInstance().GetNextUpgradeTime();
            // TimeSpan.Hours holds only the 0–23 hour part, so whole days are not shown; minutes
            // and seconds go through To2DigitsString.
            TimeSpan diff = lastUpgradesTime - DateTime.Now;
            nextUpgradeCooldown.text = diff.Hours + ":" + GameData.To2DigitsString(diff.Minutes) + ":" +
                                       GameData.To2DigitsString(diff.Seconds);
            // Once the saved time has passed, the countdown is swapped for the price a single
            // time.
            if (DateTime.Now > GameData.GetInstance().GetNextUpgradeTime())
                OnNextUpgradeTimeReached();
        }
    }

    private void OnNextUpgradeTimeReached()
    {
        nextUpgradeTimeReached = true;

        priceGameObject.SetActive(GameData.GetInstance().GetNextUpgradePrice() != -1);
        nextUpgradeCooldown.gameObject.SetActive(false);

        if (GameData.GetInstance().EnoughCoinsForUpgrade())
        {
            HighlightUpgradeButton();
        }
    }

    private void HighlightUpgradeButton()
    {
        // Attaches a scale hint that starts at 0.7 after a 0.5 s delay, and shows the upgrade
        // badge.
        DNAnimatorShowScaleHint c = buttonUpgrade.gameObject.AddComponent<DNAnimatorShowScaleHint>();
        c.scaleStartValue = .7f;
        c.delay = .5f;
        upgradeMark.gameObject.SetActive(true);
    }
}
