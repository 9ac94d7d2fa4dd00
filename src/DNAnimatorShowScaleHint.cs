/*
 * A repeating attention pulse. After delay (0.7 s the first time), scale swings around
 * scaleStartValue by a sine running at 14 rad/s. It stops when the angle reaches 3π, after about
 * 0.67 s and one and a half swings. It then resets the scale and waits 1.5 s before the next
 * pulse.
 */
using UnityEngine;
public class DNAnimatorShowScaleHint : DNShowGuiTweenBase {
    public float delay = 0.7f;
    public float scaleOffset = 0.06f;
    public float scaleStartValue = 1;
    float liveTime = 0;
    bool anim = false;

    void StartAnim() {
        // Only the first call starts a pulse; later calls during the same pulse do nothing, since
        // delay stays negative and StartAnim runs every frame.
        if (!anim) {
            liveTime = 0;
            anim = true;
        }
    }

    void StopAnim() {
        anim = false;
        delay = 1.5f;
        transform.localScale = Vector3.one * scaleStartValue;
    }

    void Update() {
        liveTime += Time.deltaTime;
        delay -= Time.deltaTime;
        if (delay < 0) {
            StartAnim();
        }
        if (anim) {
            float t = liveTime * 14;
            transform.localScale = Vector3.one * (scaleStartValue + Mathf.Sin(t) * scaleOffset);
            if (t >= 3 * Mathf.PI) {
                StopAnim();
            }
        }
    }
}
