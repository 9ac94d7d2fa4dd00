/*
 * After waiting delay seconds, pulses the scale along a sine at speed radians per second; e.g.
 * offset 0.04 swings between 0.96 and 1.04.
 */
using UnityEngine;
public class DNAnimatorScaleBlinker : DNShowGuiTweenBase {
    float liveTime;
    public float delay = 0;
    public float speed = 4;
    public float offset = 0.04f;

    void Update () {
        if (delay > 0) {
            delay -= Time.deltaTime;
        } else {
            transform.localScale = Vector3.one * (1 + Mathf.Sin(liveTime * speed) * offset);
            liveTime += Time.deltaTime;
        }
    }
}
