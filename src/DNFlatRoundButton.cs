/*
 * A circular button: a press within radius of its position plays a click sound, runs the callback
 * and returns true.
 */
using UnityEngine;

public class DNFlatRoundButton : DNButtonBase {

	protected bool selected = false;

	public float radius;

	public override bool OnMouseDown(Vector2 pos)
	{
		if (HitTestSmart(pos)) {
			DNSoundManager.GetInstance().PlaySound(Sounds.CLICK);

			if (callback != null) {
				callback();
			}
			return true;
		}

		return false;
	}

	protected override bool HitTestSmart(Vector2 pos)
	{
		// A press exactly on the edge counts as a hit.
		return Vector2.Distance(pos, transform.position) <= radius;
	}
}
