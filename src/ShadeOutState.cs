/*
 * Covers the screen with an opaque shade and fades it to transparent, then pops itself off the
 * state stack and runs an optional callback. Transition states push it after switching screens to
 * reveal the new one.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class ShadeOutState : DNGameState
{
    private Action callback;

    /// <summary>
    /// Fixed at TRANSITION_TIME, and Init uses it for the fade length.
    /// </summary>
    private float transitionTime = Constants.TRANSITION_TIME;

    public ShadeOutState()
    {

    }

    public override void Init()
    {
        SpriteRenderer shade = DNUtils.CreateSprite(AssetNames.WHITE);
        // Only night mode sets a colour here, so in day mode the sprite keeps the colour it was
        // created with, at full alpha.
        if (GameData.GetInstance().IsNightMode())
        {
            shade.color = Constants.NIGHT_COLOR;
        }
        shade.transform.localScale = new Vector3(Constants.ASSETS_WIDTH / shade.bounds.size.x, Constants.SCREEN_HEIGHT / shade.bounds.size.y);
        shade.DOFade(0f, transitionTime).SetEase(Ease.Linear).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    public void SetCallback(Action callback)
    {
        this.callback = callback;
    }

    private void OnEndShow()
    {
        // The pop runs first, so any state the callback pushes lands above the screen this shade
        // covered.
        DNStateManager.GetInstance().PopState();
        if (callback != null)
        {
            callback();
        }
    }
}
