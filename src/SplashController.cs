/*
 * A water droplet is launched with a random velocity, pulled down at 1200 units per second
 * squared, and tweened between two random scales over 0.7 s. It is destroyed after 5 s.
 */
using UnityEngine;
using DG.Tweening;

public class SplashController : MonoBehaviour 
{
	private Vector3 velocity;
	private Vector3 gravity = new Vector3(0f, -1200f);
	public SpriteRenderer waterPic;
	private float liveTime;

	public void SetVelocity (float vel)
	{
		// The velocity is random: x in ±150 and y from 300 to 600.
		velocity = new Vector2(Random.Range(-150f, 150f), Random.Range(300f, 600f));
	}

	void Start () 
	{
		transform.localScale = new Vector3(Random.Range(0.18f, 0.3f), Random.Range(0.18f, 0.3f)) * Random.Range(0.2f, 0.8f);
		transform.DOScale(new Vector3(Random.Range(0.18f, 0.3f), Random.Range(0.18f, 0.3f)) * Random.Range(0.2f, 0.8f), 0.7f);
	}

	void Update () 
	{
		velocity += Time.deltaTime * gravity;
		transform.Translate(velocity * Time.deltaTime);
		liveTime += Time.deltaTime;

		if (liveTime > 5f)
			Destroy (gameObject);
	}
}
