/*
 * Pooled star particle that animates itself on the first Update after spawning. It grows, spins,
 * drifts sideways and upward, and fades during its last 0.35 seconds. When the upward move ends it
 * despawns back to the pool. OnDespawned clears launched and kills its tweens, so a reused star
 * launches again.
 */
using UnityEngine;
using DG.Tweening;

public class StarParticleController : MonoBehaviour
{
	bool launched = false;
	public SpriteRenderer sprite;

	void Update()
	{
		if(!launched)
		{
			launched = true;

			// Lifetime of 0.5 to 0.7 seconds; the fade is delayed by dt minus 0.35 so it ends with
			// the movement.
			float dt = Random.Range(0.5f, 0.7f);

			// Q scales both sizes: the start is 0.25 to 0.325 and the end is 0.5 to 1.0.
			float Q = 2.5f;

			//Tween start
			transform.localScale = Vector3.one * Random.Range(0.1f, 0.13f) * Q;
			transform.DOScale(Random.Range(0.2f, 0.4f) * Q, dt);
			transform.DORotate(new Vector3(0f, 0f, Random.Range(-200f, 200f)), dt, RotateMode.Fast).SetEase(Ease.Linear);
			sprite.DOFade(0f, 0.35f).SetEase(Ease.Linear).SetDelay(dt - 0.35f);
			transform.DOLocalMoveX(transform.localPosition.x + Random.Range(-30f, 30f), dt, false);
			// Only the upward move carries the despawn callback; the other tweens have the same
			// length dt.
			transform.DOLocalMoveY(transform.localPosition.y + Random.Range(50f, 250f), dt, false).OnComplete(ManualDespawn);
		}
	}


	void ManualDespawn()
	{
		Pool.Despawn(transform);
	}

	void OnDespawned()
	{
		launched = false;

		// Kills tweens on both the transform and the sprite so none of them carry over into the
		// star's next use.
		transform.DOKill(false);
		sprite.DOKill(false);
	}
}
