/*
 * A random scale from 0.2 to 0.8 is picked. After a random delay of up to 1 s, the circle drops by
 * a random 100 to 200 units over 4 s. The body's y scale grows to distance/64 while its centre
 * moves to half that depth, so 128 gives a y scale of 2.
 */
using UnityEngine;
using DG.Tweening;

public class SnotController : MonoBehaviour 
{
	public SpriteRenderer body;
	public SpriteRenderer circle;

	// Use this for initialization
	void Start ()
	{
		transform.localScale = Vector3.one * Random.Range(0.2f, 0.8f);

		var time = Random.Range(0f, 1f);
		var duration = 4f;
		var distance = Random.Range(100f, 200f);
		circle.transform.DOLocalMoveY(-distance, duration).SetDelay(time);
		body.transform.DOScaleY(distance/64f, duration).SetDelay(time);
		body.transform.DOLocalMoveY(-distance/2f, duration).SetDelay(time);
	}

	public void SetColor(Color color)
	{
		body.color = color;
		circle.color = color;
	}
}
