/*
 * Wobbles a sprite: each UpdateLogic trades width for height with a decaying sine of scaled
 * liveTime, then restores the scale Init recorded and removes itself.
 */
using UnityEngine;

public class Jellier : DNGameObject
{
	SpriteRenderer obj;
	float jellyScale;
	float speed;
	float origScale;

	public void Init(SpriteRenderer ob,float speed,float scale)
	{
		jellyScale = scale;
		this.speed = speed;
		obj = ob;
		origScale = obj.transform.localScale.x;
	}

	public override void UpdateLogic(float dt)
	{
		base.UpdateLogic (dt);
		float lt = liveTime * speed;
		// Amplitude decays linearly to zero at lt = 3π; e.g. lt = π/2 gives 5/6 of jellyScale.
		float delta = Mathf.Sin (lt) * jellyScale * (Mathf.PI * 3 - lt) / (Mathf.PI * 3);
		obj.transform.localScale = new Vector3 (origScale + delta, origScale - delta);

		if (lt >= System.Math.PI * 3) {
			obj.transform.localScale = Vector3.one * origScale;
			if (this) {
				Destroy (GetComponent<Jellier> ());
			}
		}
	}
}
