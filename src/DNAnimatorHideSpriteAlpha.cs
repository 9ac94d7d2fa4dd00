/*
 * A hide step that fades the SpriteRenderer on the same object linearly to endValue alpha over
 * duration after delay; without a SpriteRenderer it only logs an error.
 */
using UnityEngine;
using DG.Tweening;
public class DNAnimatorHideSpriteAlpha : DNHideGuiTweenBase {
    public float delay = 0;
    public float endValue;
    public float duration = 0.3f;

    public override void Run() {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite) {
            sprite.DOFade(endValue, duration).SetDelay(delay).SetEase(Ease.Linear);
        } else {
            Debug.LogError("script attached to nonsprite object");
        }
    }
}
