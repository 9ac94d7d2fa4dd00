/*
 * Grants a random daily-challenge booster reward and shows it. Init adds one or two of each
 * booster kind to the saved data, writes the gains and the new totals into the labels, and
 * schedules three rising highlight sounds. A timer sets showed after 0.75 s, so the close button,
 * the OK button and the back key do nothing before then. Closing runs the hide tweens and leaves
 * the state 0.3 s later.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DailyChallengeRewardState : DNGameState
{
    public Text boosterRainbow;
    public Text boosterDrop;
    public Text boosterRotate;

    public Text boosterRainbowReward;
    public Text boosterDropReward;
    public Text boosterRotateReward;

    public DNGuiObject buttonClose;
    public DNGuiObject buttonOk;

    /// <summary>
    /// Set only by the 0.75 s timer in Init. Until then OnCloseTouch returns at once.
    /// </summary>
    private bool showed;

    public override void Init()
    {
        	AddGameObject(new DNTimer(() =>
			{
				showed = true;}, 0.75f, 1));

		buttonClose.SetHandler(OnCloseTouch);
		buttonOk.SetHandler(OnCloseTouch);

		// Unity's integer Random.Range excludes its upper bound, so each count is 1 or 2.
		int rainbows = UnityEngine.Random.Range(1, 3);
		int drops = UnityEngine.Random.Range(1, 3);
		int rotates = UnityEngine.Random.Range(1, 3);
		GameData.GetInstance().AddBoosters(rainbows, drops, rotates);

		boosterRainbowReward.text = "+" + rainbows;
		boosterDropReward.text = "+" + drops;
		boosterRotateReward.text = "+" + rotates;

		boosterRainbow.text = GameData.GetInstance().GetRainbowBoosters().ToString();
		boosterDrop.text = GameData.GetInstance().GetDropBoosters().ToString();
		boosterRotate.text = GameData.GetInstance().GetRotateBoosters().ToString();

		// FitText is run on the totals, whose digit count can grow after the reward is added.
		DNUtils.FitText(boosterRainbow);
		DNUtils.FitText(boosterDrop);
		DNUtils.FitText(boosterRotate);

		AddGameObject(new DNTimer(() =>
		{
			DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 1, 1.0f); }, 0.9f, 1));
		AddGameObject(new DNTimer(() =>
		{
			DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 3, 1.0f); }, 1.2f, 1));
		AddGameObject(new DNTimer(() =>
		{
			DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 5, 1.0f); }, 1.5f, 1));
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
        // After the pop, this pushes the notification-permission state if it is needed, and
        // otherwise checks for a newly unlocked character.
        DNStateManager.GetInstance().PopState();

        if (GameData.GetInstance().NeedAskPermissionForNotify())
        {
            DNStateManager.GetInstance().PushState(States.WANT_TO_BE_NOTIFIED_STATE);
        }
        else 
        {
            GameData.GetInstance().CheckNewCharacterUnlocked();
        }
    }

}
