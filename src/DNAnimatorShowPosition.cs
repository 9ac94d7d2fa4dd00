/*
 * A show step that places the object at the start local position, then tweens it to the end
 * position over duration after delay; z keeps its current value.
 */
using DG.Tweening;
using UnityEngine;
public class DNAnimatorShowPosition : DNShowGuiTweenBase {
    public float delay = 0;
    public float startPositionX;
    public float startPositionY;
    public float endPositionX;
    public float endPositionY;
    public float duration = 0.3f;
    public Ease ease = Ease.OutCirc;

    public override void Run() {
        // Setting the start position at once keeps the object at the start point while the delay
        // runs.
        transform.localPosition = new Vector3(startPositionX, startPositionY, transform.localPosition.z);
        transform.DOLocalMove(new Vector3(endPositionX, endPositionY, transform.localPosition.z), duration).SetDelay(delay).SetEase(ease);
    }
}
