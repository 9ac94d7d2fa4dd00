using UnityEngine;

public class GameObjectRotate : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 100 degrees per second about the local up axis, independent of frame rate.
		transform.Rotate (Vector3.up, Time.deltaTime*100f);
	}
}
