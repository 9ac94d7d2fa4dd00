/*
 * A hide step that tweens only the y scale to endScaleY over duration after delay, leaving x and z
 * as they are.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorHideScaleY : DNHideGuiTweenBase {
    public float endScaleY;
    public float delay = 0;
    public float duration = 0.3f;
    public Ease ease = Ease.InCirc;

    public override void Run() {
        transform.DOScaleY(endScaleY, duration).SetDelay(delay).SetEase(ease);
    }
}
