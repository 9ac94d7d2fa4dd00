/*
 * Banner that shows the localized new-best-score text and flies right at 800 units per second
 * until it passes x 1000, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;


public class BestScorePlaneController : MonoBehaviour {

	public Text text;

	public Camera gameCamera;

	void Start () {
		gameCamera = PlayState.GetInstance().GetGameCamera();
		float maxWidth = 450;
		text.text = DNStringManager.GetInstance().GetString(Strings.NEW_BEST_SCORE);
		if(text.preferredWidth > maxWidth)
		{
			// Text wider than 450 is scaled down. For example, a preferred width of 600 gives a
			// scale of 0.75.
			float scale = maxWidth/text.preferredWidth;
			text.transform.localScale = new Vector3(scale, scale);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With the camera at y 300, the text is set to local y -295.
		text.transform.localPosition = new Vector3(text.transform.localPosition.x,-gameCamera.transform.localPosition.y + 5, text.transform.localPosition.z);
		transform.Translate(Time.deltaTime*800,0,0);
		if(transform.localPosition.x > 1000)
		{
			Destroy(gameObject);
		}
	}
}
