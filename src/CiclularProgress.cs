/*
 * Drives the _Progress material property from 0 up to 1 over timeToComplete seconds, for a radial
 * fill effect.
 */
using UnityEngine;
using System.Collections;

public class CiclularProgress : MonoBehaviour {

	public int timeToComplete = 3;
	// Use this for initialization
	void Start () {
		StartCoroutine (RadialProgress (timeToComplete));
	}

	private IEnumerator RadialProgress(float time){
		// For 3 seconds the rate is 1/3 per second. The last value set can go slightly above 1.
		float rate = 1f / time;
		float i = 0;
		while (i<1f) {
			i += Time.deltaTime * rate;
			gameObject.GetComponent<Renderer> ().material.SetFloat ("_Progress", i);
			yield return 0;
		}
	}
}
