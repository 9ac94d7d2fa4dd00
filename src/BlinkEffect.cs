/*
 * Spawns a blink sprite under the given layer. It grows to the given scale while fading in to
 * alpha 0.3 for 0.3 s, then shrinks and fades out over the next 0.3 s, and it turns 180 degrees
 * over the whole 0.6 s.
 */
using UnityEngine;
using DG.Tweening;



public class BlinkEffect
{
	public BlinkEffect(Transform layer, Vector3 pos, float scale) 
	{
		SpriteRenderer shining = DNUtils.CreateResource(AssetNames.COIN_BLINK).GetComponent<SpriteRenderer>();
		shining.transform.SetParent(layer);
		shining.transform.localPosition = pos;
		shining.transform.localScale = Vector3.zero;
		shining.color = new Color(1,1,1,0);

		shining.transform.DOScale(scale,0.3f).SetEase(Ease.Linear);
		shining.DOFade(0.3f,0.3f).SetEase(Ease.Linear);

		shining.transform.DOScale(0f,0.3f).SetEase(Ease.Linear).SetDelay(0.3f);
		shining.DOFade(0,0.3f).SetEase(Ease.Linear).SetDelay(0.3f);

		// Only this 0.6 s tween lasts through both phases, so its completion destroys the sprite
		// after the fade-out ends.
		shining.transform.DOLocalRotate(new Vector3(0,0,180),0.6f).SetEase(Ease.Linear).OnComplete(delegate{
			GameObject.Destroy(shining.gameObject);
		});
	}
}
