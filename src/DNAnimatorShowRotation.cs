/*
 * A show step that sets the z rotation to startRotation, then adds endRotation degrees around
 * world z; the default of 360 spins one turn back to the start.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorShowRotation : DNShowGuiTweenBase {
    public float startRotation;
    public float delay = 0;
    public float endRotation = 360;
    public float duration = 0.3f;
    public Ease ease = Ease.OutCirc;

    public override void Run() {
        transform.rotation = Quaternion.Euler(0, 0, startRotation);
        transform.DORotate(new Vector3(0, 0, endRotation), duration, RotateMode.WorldAxisAdd).SetDelay(delay).SetEase(ease);
    }
}
