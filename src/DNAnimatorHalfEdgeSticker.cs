/*
 * Like the edge sticker but shifts by half of Constants.H_DIFF; e.g. H_DIFF 80 gives 40.
 */
using UnityEngine;
public class DNAnimatorHalfEdgeSticker : DNShowGuiTweenBase {
    public bool top = true;

    public override void Run() {
        if (top) {
            transform.localPosition += new Vector3(0, Constants.H_DIFF / 2);
        } else {
            transform.localPosition -= new Vector3(0, Constants.H_DIFF / 2);
        }
    }
}
