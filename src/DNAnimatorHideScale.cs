/*
 * A hide step that tweens uniform scale to endScale, which is 0 unless set, over duration after
 * delay.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorHideScale : DNHideGuiTweenBase {
    public float endScale;
    public float delay = 0;
    public float duration = 0.3f;
    public Ease ease = Ease.InCirc;

    public override void Run() {
        transform.DOScale(endScale, duration).SetDelay(delay).SetEase(ease);
    }
}
