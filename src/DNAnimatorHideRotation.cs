/*
 * A hide step that adds endRotation degrees around world z over duration after delay; the default
 * of 360 is one full turn.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorHideRotation : DNHideGuiTweenBase {
    public float delay = 0;
    public float endRotation = 360;
    public float duration = 0.3f;
    public Ease ease = Ease.OutCirc;

    public override void Run() {
        transform.DORotate(new Vector3(0, 0, endRotation), duration, RotateMode.WorldAxisAdd).SetDelay(delay).SetEase(ease);
    }
}
