/*
 * After delay, toggles blinkPicture every half second: hidden for the first half of each second
 * and shown for the second half.
 */
using UnityEngine;
public class DNAnimatorShowBlinkHint : DNShowGuiTweenBase {
    public SpriteRenderer blinkPicture;
    float liveTime = 0;
    public float delay = 0;

    void Update () {
        delay -= Time.deltaTime;
        if (delay > 0) {
            return;
        }
        liveTime += Time.deltaTime;
        blinkPicture.enabled = (liveTime % 1) > 0.5f;
    }
}
