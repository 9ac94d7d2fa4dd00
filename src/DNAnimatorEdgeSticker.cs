/*
 * When run, moves the object up by Constants.H_DIFF if top is set, otherwise down; each call
 * shifts it again.
 */
using UnityEngine;
public class DNAnimatorEdgeSticker : DNShowGuiTweenBase {
    public bool top = true;

    public override void Run() {
        if (top) {
            transform.localPosition += new Vector3(0, Constants.H_DIFF);
        } else {
            transform.localPosition -= new Vector3(0, Constants.H_DIFF);
        }
    }
}
