/*
 * Shrinks a UI Text uniformly until its preferred width fits maxWidth; narrower text keeps its
 * current scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class DNTextFitter : MonoBehaviour
{
	public void Fit()
	{
		Text text = GetComponent<Text>();
		if(text.preferredWidth > this.maxWidth)
		{
			// For example, a width of 1500 with maxWidth 1000 gives a scale of about 0.67.
			float scale = this.maxWidth / text.preferredWidth;
			text.transform.localScale = new Vector3(scale, scale);
		}
	}

	public float maxWidth = 1000f;
}
