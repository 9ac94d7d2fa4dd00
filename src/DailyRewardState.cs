/*
 * Shows the five-slot daily coin reward. SetNumber marks the slot being claimed, claims the
 * reward, and adds and saves its coins. Each frame the slot pulses and a countdown to the next
 * reward time is shown; once that time passes, a close is triggered. After closing, the play
 * screen's coin counter animates up by the slot's value. SetNumber must run before the first
 * UpdateLogic, because it sets currentReward.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DailyRewardState : DNGameState
{
    /// <summary>
    /// Coins per slot, indexed by number in SetNumber and OnHide, so number must be 0 to 4.
    /// </summary>
    int[] rewardValues = new[] {20, 30, 50, 70, 200};

    public DNGuiObject buttonOk;
    bool showed;

    public SpriteRenderer[] checks;
    public GameObject[] rewards;
    public Text nextRewardHeader;
    public Text nextRewardTimer;

    GameObject currentReward;
    bool nextReached = false;
    int rewardNumber = 0;

    public void SetNumber(int number)
    {
        rewardNumber = number;

        // Earlier slots keep their check, later slots hide theirs, and the slot equal to number
        // fades its check in after 1.8 s while it shrinks from three times its size.
        for (int i = 0; i < 5; i++)
        {
            SpriteRenderer check = checks[i];

            if (i < number)
            {
                // all got long ago
            }
            else if (i > number)
            {
                check.enabled = false;
            }
            else
            {
                float delay = 1.8f;

                float anim_t = 0.6f;
                check.DOKill();
                check.color = new Color(1, 1, 1, 0);
                check.DOFade(1.0f, anim_t).SetDelay(delay).SetEase(Ease.Linear);
                // The target scale is read before the next line triples the scale, so the check
                // tweens back down to its original size.
                check.transform.DOScale(check.transform.localScale, anim_t).SetDelay(delay);
                check.transform.localScale *= 3.0f;
            }
            
            rewards[i].transform.localScale = Vector3.one;
        }

        currentReward = rewards[number];

        // Claims the daily reward, adds coins matching this slot, e.g. 50 for number 2, and
        // saves both.
        GameData.GetInstance().OnGetDailyReward();
        GameData.GetInstance().AddCoins(rewardValues[number]);
        GameData.GetInstance().Save();
    }

        public override void UpdateLogic(float dt)
        {
            base.UpdateLogic(dt);
            // The current slot pulses between 0.85 and 1.15 of its normal size.
            currentReward.transform.localScale = Vector3.one * (1.0f + Mathf.Sin(liveTime * 9.0f) * 0.15f);

			UpdateTimer();
        }

    void UpdateTimer()
    {
        if (!nextReached)
        {
            DateTime nextTime = GameData.GetInstance().GetNextDailyRewardTime();

            TimeSpan span = nextTime - DateTime.Now;

            // Only hours, minutes and seconds are shown, so any whole days in the span are left
            // out.
            nextRewardTimer.text = GameData.To2DigitsString(span.Hours) + ":" + GameData.To2DigitsString(span.Minutes) + ":" + GameData.To2DigitsString(span.Seconds);

            if (DateTime.Now > GameData.GetInstance().GetNextDailyRewardTime())
            {
                OnNextReward();
            }
        }
    }

    void OnNextReward()
    {
        nextRewardTimer.DOFade(0, 0.3f);
        nextRewardHeader.DOFade(0, 0.3f);
        nextReached = true;

        // The close still goes through the showed check, so it only happens after the 0.75 s timer
        // in Init.
        OnCloseTouch();
    }

    public override void Init()
    {
        	AddGameObject(new DNTimer(() =>
			{
				showed = true;}, 0.75f, 1));

        buttonOk.SetHandler(OnCloseTouch);
    }

    void OnCloseTouch()
    {
        if (!showed)
        {
            return;
        }
        RunHideGuiTweens();

        AddGameObject(new DNTimer(() =>
        {
            OnHide();
        }, 0.3f, 1));
    }

    public override void OnAndroidBackTouch()
    {
        OnCloseTouch();
    }

    void OnHide()
    {
        DNStateManager.GetInstance().PopState();

        // The old total is the current coins minus this slot's reward. For example, 250 coins
        // after slot 2 animates from 200 to 250.
        PlayState.GetInstance().AnimateCoinsTo(GameData.GetInstance().GetCoins() - rewardValues[rewardNumber],GameData.GetInstance().GetCoins());

    }


}
