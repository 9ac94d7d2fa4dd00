/*
 * Sequence demo: it moves up while rotating, then squashes, with a relative X move running across
 * the whole sequence, yoyoing 4 times.
 */
using UnityEngine;
using DG.Tweening;
public class Sequences : MonoBehaviour
{   
    public Transform target;
    // Use this for initialization
    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(target.DOMoveY(2, 1))
                  .Join(target.DORotate(new Vector3(0, 135, 0), 1))
                  .Append(target.DOScaleY(0.2f, 1))
                  .Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative())
                  .SetLoops(4, LoopType.Yoyo);

    }
}
