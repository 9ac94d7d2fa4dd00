/*
 * A show step that applies startScale at once, keeping z, then tweens to endScale after delay; the
 * default OutBack easing overshoots slightly.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorShowScale : DNShowGuiTweenBase {
    public float startScale;
    public float delay = 0;
    public float endScale = 1;
    public float duration = 0.3f;
    public Ease ease = Ease.OutBack;

    public override void Run() {
        transform.localScale = new Vector3(startScale, startScale, transform.localScale.z);
        transform.DOScale(endScale, duration).SetDelay(delay).SetEase(ease);
    }
}
