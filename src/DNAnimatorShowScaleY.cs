/*
 * Pops an object in vertically: Run snaps its local Y scale to startScaleY, then a DOTween eases
 * it to endScaleY after delay over duration seconds.
 */
using UnityEngine;
using DG.Tweening;

public class DNAnimatorShowScaleY : DNShowGuiTweenBase
{
    public float startScaleY = 0;
    public float endScaleY = 1f;
    public float delay = 0;
    public float duration = 0.3f;
    public Ease ease = Ease.OutBack;
    public override void Run()
    {
        transform.localScale = new Vector3(transform.localScale.x, startScaleY, transform.localScale.z);
        transform.DOScaleY(endScaleY, duration).SetDelay(delay).SetEase(ease);
    }
}
