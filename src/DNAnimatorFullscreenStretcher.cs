/*
 * Stretches the attached sprite to the full asset width and screen height, centred in x and y,
 * keeping its depth.
 */
using UnityEngine;

public class DNAnimatorFullscreenStretcher : DNShowGuiTweenBase {
	public override void Run() {
		SpriteRenderer oSprite = this.GetComponent<SpriteRenderer> ();
		if (oSprite) {
			transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
			// Target size over sprite pixel size: a rect half the target width gets x scale 2.
			transform.localScale = new Vector3 (Constants.ASSETS_WIDTH / oSprite.sprite.rect.width, Constants.SCREEN_HEIGHT / oSprite.sprite.rect.height);
		} else {
			Debug.LogError("script attached to nonsprite object");
		}
	}
}
