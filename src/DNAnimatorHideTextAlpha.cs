/*
 * A hide step that fades the Text on the same object to transparent over duration after delay. It
 * also destroys any blinking components on the object, so they stop driving the text once it is
 * hidden.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class DNAnimatorHideTextAlpha : DNHideGuiTweenBase {
    public float delay = 0;
    public float duration = 0.3f;

    public override void Run() {
        Text text = GetComponent<Text>();
        if (text) {
            // Stops any running tweens on the text first, so an earlier fade cannot fight this
            // one.
            text.DOKill();
            text.DOFade(0, duration).SetDelay(delay).SetEase(Ease.Linear);
        } else {
            Debug.LogError("script attached to nontext object");
        }
        DNAnimatorShowTextColorBlinking blink = GetComponent<DNAnimatorShowTextColorBlinking>();
        if (blink) {
            Destroy(blink);
        }
        DNAnimatorTextAlphaBlinker blinker = GetComponent<DNAnimatorTextAlphaBlinker>();
        if (blinker) {
            Destroy(blinker);
        }
    }
}
