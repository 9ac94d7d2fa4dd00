/*
 * Moves a cloud left at a random speed of 20 to 40 units per second.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
    float velocity;

    void Start() {
        velocity = -Random.Range(20.0f, 40.0f);
    }

    void Update() {
        transform.Translate(velocity * Time.deltaTime, 0, 0);
    }
}
