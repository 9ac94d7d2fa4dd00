/*
 * Fades in the SpriteRenderer on this object: Run sets its alpha to startAlpha while keeping the
 * RGB, then fades linearly to endAlpha after delay. Without a SpriteRenderer it only logs an
 * error.
 */
using UnityEngine;
using DG.Tweening;

public class DNAnimatorShowSpriteAlpha : DNShowGuiTweenBase
{
    public float startAlpha = 0;
    public float endAlpha = 1f;
    public float delay = 0;
    public float duration = 0.3f;
    public override void Run()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr)
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, startAlpha);
            sr.DOFade(endAlpha, duration).SetDelay(delay).SetEase(Ease.Linear); 
        }
        else
        {
            Debug.LogError("script attached to nonsprite object");
        }
    }
}
