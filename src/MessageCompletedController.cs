/*
 * Shows a challenge-completed banner: back, text and circle fade in over 0.3 s while the object
 * stretches open vertically, the localized text is set, and after a 2.2 s delay all fade out and
 * the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MessageCompletedController : MonoBehaviour
{
	public Text text;
	public SpriteRenderer back;
	public SpriteRenderer circle;   

	void Start ()
	{
		back.color = new Color (back.color.r, back.color.g, back.color.b, 0);
		back.DOFade (1, .3f);
		text.color = new Color (text.color.r, text.color.g, text.color.b, 0);
		text.DOFade (1, .3f);
		circle.color = new Color (circle.color.r, circle.color.g, circle.color.b, 0);
		circle.DOFade (1, .3f);

		transform.localScale = new Vector3 (1, 0, 1);
		transform.DOScaleY (1, .4f);
		text.text = DNStringManager.GetInstance ().GetString (Strings.CHALLENGE_COMPLETED);
		// Text wider than 800 is scaled down uniformly to fit, e.g. width 1000 gives scale 0.8.
		if (text.preferredWidth > 800) {
			text.transform.localScale = Vector3.one * 800 / text.preferredWidth;
		}

		text.DOFade (0, .3f).SetDelay (2.2f);
		circle.DOFade (0, .3f).SetDelay (2.2f);
		back.DOFade (0, .3f).SetDelay (2.2f).OnComplete(()=>{
			Destroy(gameObject);
		});
	}
}
