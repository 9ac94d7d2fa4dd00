using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour {

    public Transform cubeA;
    public Transform cubeB;

    void Start() {
        // Init runs before any tween is made, so these settings apply to every tween below instead
        // of the defaults used by automatic initialization.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // [Figure 1] Two moves, one using the shortcut, the other one using a normal tween.
        cubeA.DOMove(new Vector3(-2, 2, 0), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
        // This generic getter/setter form runs the same relative yoyo loop as the shortcut above,
        // for comparison.
        DOTween.To(() => cubeB.position,
                x => cubeB.position = x,
                new Vector3(-2, 2, 0),
                1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
    }
}
