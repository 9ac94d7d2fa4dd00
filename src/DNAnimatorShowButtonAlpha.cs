/*
 * A show step that asks the DNGuiObject on the same object to fade in after delay; without one it
 * only logs an error.
 */
using DG.Tweening;
using UnityEngine;

public class DNAnimatorShowButtonAlpha : DNShowGuiTweenBase {
    public float delay = 0;

    public override void Run() {
        DNGuiObject button = GetComponent<DNGuiObject>();
        if (button) {
            button.RunShowWithAlphaAnim(delay);
        } else {
            Debug.LogError("it can be attached only to DNGuiObject");
        }
    }
}
