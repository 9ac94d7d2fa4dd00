/*
 * A rectangular sprite button: when input is enabled, a press inside the sprite's bounds runs the
 * callback and reports the press as handled.
 */
using UnityEngine;

public class DNFlatButton : DNButtonBase {

	protected bool selected = false;

	public SpriteRenderer picture;

	public override void Init () {
		picture = GetComponent<SpriteRenderer> ();
	}

	public override bool OnMouseDown(Vector2 pos)
	{
		if (HitTestSmart(pos)) {
			if (callback != null) {
				callback();
			}
			return true;
		}

		return false;
	}

	protected override bool HitTestSmart(Vector2 pos)
	{
		if (!inputEnabled) {
			return false;
		}

		// These are half-extents: a sprite 100 wide with hitZoneScaleX 1.2 gives w = 60, so the
		// zone spans 60 either side of the centre.
		float w = picture.bounds.size.x * hitZoneScaleX / 2;
		float h = picture.bounds.size.y * hitZoneScaleY / 2;

		return pos.x > transform.position.x - w && pos.x < transform.position.x + w
			&& pos.y > transform.position.y - h && pos.y < transform.position.y + h;
	}
}
