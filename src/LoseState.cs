/*
 * Game-over screen. InitData reports the score through OnEndGame, which says whether the score is
 * a new best, and then shows either the best-score ribbon or the best-score label. It also wires
 * the share and no-ads buttons and may offer doubled coins for a rewarded video. Any touch not
 * captured by a GUI object, and the Android back key, push the transition back to the main menu.
 * g_instance is set in InitData, so GetInstance returns null before that call.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoseState : DNGameState
{
    public Text bestScoreLabel;
    public Text scoreLabel;
    public SpriteRenderer bestScoreRibbon;
    public static LoseState g_instance;
    public GameObject bestScorePanel;

    public DNGuiObject buttonShare;
    public DNGuiObject buttonLeaderboard;
    public DNGuiObject buttonNoAds;

    public GameObject tapToRestartLabel;
    public GameObject shader;

    public Text rewardValueText;
    public DNGuiObject doubleRewardButton;
    int rewardedValue = 0;

    public static LoseState GetInstance()
    {
        return g_instance;
    }

    public void InitData(int score, int coins_made = 15)
    {
        g_instance = this;

        // The offer needs a rewarded video to be available and at least 5 coins made; otherwise
        // the button is hidden.
        if (AdsManger.GetInstance().CanShowRewardedVideoAds() && coins_made >= 5)
        {
            rewardedValue = coins_made;
            doubleRewardButton.gameObject.SetActive(true);
            doubleRewardButton.SetHandler(OnDoubleRewardTouch);
            rewardValueText.text = "+" + coins_made;
        }
        else
        {
            doubleRewardButton.gameObject.SetActive(false);
        }

        bool newBest = GameData.GetInstance().OnEndGame(score);

        scoreLabel.text = score.ToString();
        bestScoreLabel.text = GameData.GetInstance().GetBestScore().ToString();

        if (newBest)
        {
            bestScoreRibbon.gameObject.SetActive(true);
            bestScoreLabel.gameObject.SetActive(false);
        }
        else
        {
            bestScoreRibbon.gameObject.SetActive(false);
            bestScoreLabel.gameObject.SetActive(true);

            // A one-digit best moves the panel to x = 60 and a two-digit best to x = 35. Longer
            // scores leave the panel where it is.
            switch (GameData.GetInstance().GetBestScore().ToString().Length)
            {
                case 1:
                    bestScorePanel.transform.localPosition = new Vector3(60, 0);
                    break;
                case 2:
                    bestScorePanel.transform.localPosition = new Vector3(35, 0);
                    break;
            }
        }

        scoreLabel.GetComponent<Text>().text = score.ToString();

        buttonLeaderboard.SetHandler(OnLeaderboardTouch);
        buttonShare.SetHandler(OnShareTouch);
        buttonNoAds.SetHandler(OnNoAdsTouch);

        // The leaderboard button is hidden. Share and no-ads shift 91 units left, and for premium
        // users no-ads is also hidden and share shifts back by 91.
        buttonLeaderboard.gameObject.SetActive(false);

        buttonNoAds.transform.Translate(-91f, 0, 0);
        buttonShare.transform.Translate(-91f, 0, 0);

        if (VoodooSauce.IsPremium())
        {
            buttonNoAds.gameObject.SetActive(false);
            buttonLeaderboard.transform.Translate(91f, 0, 0);
            buttonShare.transform.Translate(91f, 0, 0);
        }

        GameData.GetInstance().CheckNewCharacterUnlocked();
    }

    void OnRestartTouch()
    {
        DNStateManager.GetInstance().PushState<LoseToMainMenuTransitionState>();
    }

    public override void OnAndroidBackTouch()
    {
        OnRestartTouch();
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        bool captured = base.OnMouseDown(pos);

        // Only touches that no GUI object captured restart, so button taps do not also leave the
        // screen.
        if (!captured)
        {
            OnRestartTouch();
        }

        return captured;
    }

    void OnLeaderboardTouch()
    {
        AchievementsManager.GetInstance().ShowLeaderboardsUI();
        StatisticsManager.GetInstance().Report("leaderboards touch");
    }

    void OnShareTouch()
    {
        StatisticsManager.GetInstance().Report("share touch");

        NativeShare.GetInstance().PrepareScreenshotTexture();
        // The buttons, the restart label and the shader are hidden for the screenshot and restored
        // after sharing. No-ads returns only for non-premium users, and the leaderboard button
        // stays hidden.
        buttonShare.gameObject.SetActive(false);
        buttonLeaderboard.gameObject.SetActive(false);
        buttonNoAds.gameObject.SetActive(false);
        tapToRestartLabel.SetActive(false);
        shader.SetActive(false);

        NativeShare.GetInstance().DoScreenshot(new List<Camera>());
        // The "%" in the localized message is replaced by the shown score, followed by the two
        // download links on separate lines.
        NativeShare.GetInstance().ShareScreenshotWithText(DNStringManager.GetInstance().GetString(Strings.SHARE_NEW_BEST_MESSAGE).Replace("%", scoreLabel.text) + "\n" + Constants.IOS_DOWNLOAD_URL + "\n" + Constants.ANDROID_DOWNLOAD_URL);

        buttonShare.gameObject.SetActive(true);
        buttonNoAds.gameObject.SetActive(!VoodooSauce.IsPremium());
        tapToRestartLabel.SetActive(true);
        shader.SetActive(true);
    }

    void OnNoAdsTouch()
    {
        if (MyPurchaseDelegate.IsInitiliazed())
        {
            VoodooSauce.Purchase("com.garlarix.perfecttower.removeads");
        }
    }

    void OnDoubleRewardTouch()
    {
        AdsManger.GetInstance().ShowRewardedVideo(DoubleReward, null);
    }

    void DoubleReward()
    {
        // Coins are added even if this screen has already closed; only the button and the coin
        // animation need this state to be on top.
        GameData.GetInstance().AddCoins(rewardedValue);

        if (DNStateManager.GetInstance().GetTopState() != this)
        {
            return;
        }

        doubleRewardButton.gameObject.SetActive(false);
        if (PlayState.GetInstance())
        {
            // Animates the play screen's coin counter from the total before the bonus to the new
            // total.
            PlayState.GetInstance().AnimateCoinsTo(GameData.GetInstance().GetCoins() - rewardedValue, GameData.GetInstance().GetCoins());
        }
    }
}
