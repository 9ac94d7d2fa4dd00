/*
 * Shows a challenge-failed banner: back and text fade in while the object stretches open
 * vertically, the localized text is set, and after 2.2 s both fade out before the object is
 * destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MessageFailedController : MonoBehaviour
{
	public Text text;
	public SpriteRenderer back;

	void Start ()
	{
		back.color = new Color (back.color.r, back.color.g, back.color.b, 0);
		back.DOFade (1, .3f);
		text.color = new Color (text.color.r, text.color.g, text.color.b, 0);
		text.DOFade (1, .3f);

		transform.localScale = new Vector3 (1, 0, 1);
		transform.DOScaleY (1, .4f);
		text.text = DNStringManager.GetInstance ().GetString (Strings.CHALLENGE_FAILED);
		// Caps text width at 800 by uniform scaling.
		if (text.preferredWidth > 800) {
			text.transform.localScale = Vector3.one * 800 / text.preferredWidth;
		}

		text.DOFade (0, .3f).SetDelay (2.2f);
		back.DOFade (0, .3f).SetDelay (2.2f).OnComplete(()=>{
			Destroy(gameObject);
		});
	}
}
