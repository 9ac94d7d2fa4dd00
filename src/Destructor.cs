/*
 * On Start, destroys all its child objects and then its own object.
 */
using UnityEngine;

public class Destructor : MonoBehaviour {
    void Start() {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
        Destroy(gameObject);
    }
}
