using UnityEngine;
using UnityEngine.UI;

public class DNTextFitter : MonoBehaviour
{
	public void Fit()
	{
		Text component = GetComponent<Text>();
		// Only shrinks, never enlarges; e.g. preferred 1500 with max 1000 gives scale 0.667.
		if(component.preferredWidth > this.maxWidth)
		{
			float num = this.maxWidth / component.preferredWidth;
			// The z scale becomes 0 here because the two-argument Vector3 constructor leaves z at
			// zero.
			component.transform.localScale = new Vector3(num, num);
		}
	}

	public float maxWidth = 1000f;
}
