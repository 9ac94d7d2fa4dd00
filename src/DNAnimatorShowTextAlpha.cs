/*
 * Fades in the UI Text on this object: Run sets its alpha to startAlpha while keeping the RGB,
 * then fades linearly to endAlpha after delay. Without a Text it only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class DNAnimatorShowTextAlpha : DNShowGuiTweenBase
{
    public float startAlpha = 0;
    public float endAlpha = 1f;
    public float delay = 0;
    public float duration = 0.3f;
	public override void Run()
	{
        Text txt = GetComponent<Text>();
        if (txt)
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, startAlpha);
            txt.DOFade(endAlpha, duration).SetDelay(delay).SetEase(Ease.Linear);
        }
        else
        {
            Debug.LogError("script attached to nontext object");
        }
	}
}
