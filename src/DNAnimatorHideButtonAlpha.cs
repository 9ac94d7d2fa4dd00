/*
 * A hide step that asks the DNGuiObject on the same object to fade out after delay; without one it
 * only logs an error.
 */
using DG.Tweening;
using UnityEngine;

public class DNAnimatorHideButtonAlpha : DNHideGuiTweenBase {
    public float delay = 0;

    public override void Run() {
        DNGuiObject button = GetComponent<DNGuiObject>();
        if (button) {
            button.RunHideWithAlphaAnim(delay);
        } else {
            Debug.LogError("it can be attached only to DNGuiObject");
        }
    }
}
