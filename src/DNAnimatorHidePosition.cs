/*
 * A hide step that tweens the local position to (endPositionX, endPositionY) over duration after
 * delay, keeping the current z; easing defaults to InCirc.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorHidePosition : DNHideGuiTweenBase {
    public float delay = 0;
    public float endPositionX = 0;
    public float endPositionY = 0;
    public float duration = 0.3f;
    public Ease ease = Ease.InCirc;

    public override void Run() {
        transform.DOLocalMove(new Vector3(endPositionX, endPositionY, transform.localPosition.z), duration).SetDelay(delay).SetEase(ease);
    }
}
