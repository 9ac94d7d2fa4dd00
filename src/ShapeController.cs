/*
 * Runs one falling game piece from spawn to rest. Before Fall is called, FixedUpdate only drives
 * the no-time-to-aim blink and burn particles. Fall makes the rigidbody dynamic, and every later
 * physics step records speed and checks for rest and loss. After the first collision, CheckSleep
 * samples position and rotation; once recent motion stays under tolerances that loosen as waiting
 * goes on, ConvertToStatic freezes the body and reports to PlayState.OnShapeSleep. CheckLose calls
 * PlayState.Lose when the sprite drops below the camera's lower edge, and the other public methods
 * play DOTween colour, fade and scale effects on shapePic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class ShapeController : MonoBehaviour 
{
	public Color buttonColor;
	public float aimOffsetY;
    public SpriteRenderer shapePic;

    private Rigidbody2D body;
    private Color colorScheme;
	/// <summary>
	/// Seconds since the first collision; CheckSleep maps it to the correction multiplier.
	/// </summary>
	private float waitTime = 0f;
	/// <summary>
	/// Counted from the first collision like waitTime; sleep tests only start once it passes
	/// sleepTime, so a few samples exist first.
	/// </summary>
	private float timeBeforeCanCheckSleep = 0f;
    private bool spawned;
    private float liveTime = 0f;
	private Camera gameCamera;
	/// <summary>
	/// Once set, FixedUpdate returns at once: no more blinking, burn particles, sleep or lose
	/// checks.
	/// </summary>
	private bool convertedToStatic;
	private float sleepTime = 0.12f;
	public Dictionary<GameObject,GameObject> objectsTest;
	private bool noTimeToAimBlinking;
	private float blinkTime = 0f;
	private bool burned;
	public bool special = false;
	public Color specialColor;
	private float nextParticleTime = 0f;
	private float burnTime = 0f;

	/// <summary>
	/// Limit on the largest distance between the newest position sample and up to six earlier ones,
	/// scaled by correction; at correction 5 it is about 0.83.
	/// </summary>
	private const float customLinearSpeedTolerance = 0.16666667f;
	/// <summary>
	/// Matching limit in degrees for the z rotation samples, scaled the same way.
	/// </summary>
	private const float customAngularSpeedTolerance = 0.013333334f;
	private float collisionTime = 0f;
	private bool wasCollision = false;
	/// <summary>
	/// One sample per physics step from the first collision on; the list is never cleared.
	/// </summary>
	private List<Vector3> positions = new List<Vector3>();
	private List<float> rotations = new List<float>();
	private float correction = 1f;
	/// <summary>
	/// Captured in FixedUpdate, so OnCollisionEnter2D judges an impact by the speed at the start of
	/// the step rather than the speed after contact.
	/// </summary>
	private Vector3 previousVelocity;
	private float previousAngularVelocity;
	/// <summary>
	/// Starts far in the past so the first impact sound is never throttled.
	/// </summary>
	private float lastSoundTime = -10000f;
	private bool isBonus;
	/// <summary>
	/// An impact whose first contact lies within 50 units of this point plays no sound and sends no
	/// impact report.
	/// </summary>
	private Vector2 lastCollisionPosition = Vector2.zero;

	public void Burn ()
	{
		burned = true;
	}

    public void SetColorScheme(Color scheme)
    {
        colorScheme = scheme;
    }

    public Color GetColor()
    {
        return colorScheme;
    }

	public void SetCamera(Camera cam)
	{
		gameCamera = cam;
	}

    // Use this for initialization
    void Start () 
	{
        body = GetComponent<Rigidbody2D>();
    }

	public void Hide ()
	{
		// The rigidbody is removed before the 0.3 s grow-and-fade so physics no longer moves the
		// piece; the object is destroyed when the fade ends.
		transform.DOScale(1.2f, 0.3f);
		Destroy(GetComponent<Rigidbody2D>());
		shapePic.DOFade(0f, 0.3f).SetEase(Ease.Linear).OnComplete(()=>
			{
				Destroy(gameObject);
			});
	}

    public void Fall()
    {
        spawned = true;

		var rigidbody = GetComponent<Rigidbody2D>();
		rigidbody.bodyType = RigidbodyType2D.Dynamic;

		// FixedUpdate stops writing the blink colour once the flag clears, so the steady colour is
		// restored here: white for special shapes, colorScheme otherwise.
		if(noTimeToAimBlinking)
		{
			if(special)
				shapePic.DOColor(Color.white, 0.1f).SetEase(Ease.Linear);
			else
	        	shapePic.DOColor(colorScheme, 0.1f).SetEase(Ease.Linear);

			noTimeToAimBlinking = false;
		}
    }

	void FixedUpdate() 
	{
		if(convertedToStatic)
			return;

		if(noTimeToAimBlinking)
		{
			blinkTime += Time.deltaTime;
			// Shifts RGB by up to ±0.13 around colorScheme at 12 radians per second, leaving alpha
			// alone.
			shapePic.color = colorScheme + new Color(1f,1f,1f,0f) * 0.13f * Mathf.Sin(blinkTime * 12f);
		}

		// One burn particle per 0.03 s of burn time, at most one per step, until the first
		// collision.
		if(burned && !wasCollision)
		{
			burnTime += Time.fixedDeltaTime;
			if(burnTime >= nextParticleTime)
			{
				nextParticleTime += 0.03f;
				SpawnBurnParticle();
			}
		}

        if (!spawned)
            return;

		previousVelocity = body.velocity;
		previousAngularVelocity = body.angularVelocity;
		liveTime += Time.fixedDeltaTime;

		CheckSleep();
		CheckLose();

		// Time from first contact to rest; ConvertToStatic calls it nice when under 0.25 s.
		if(wasCollision)
			collisionTime += Time.fixedDeltaTime;
	}

	private void CheckSleep ()
	{
		if (wasCollision)
		{
			waitTime += Time.fixedDeltaTime;
			timeBeforeCanCheckSleep += Time.fixedDeltaTime;

			// Two contacts that report the same otherCollider and lie under 30 units apart are
			// counted as one contact.
			ContactPoint2D[] contactsTemp = new ContactPoint2D[10];
			int count = GetComponent<Collider2D>().GetContacts(contactsTemp);
			if(count == 2 && contactsTemp[0].otherCollider == contactsTemp[1].otherCollider && Vector2.Distance(contactsTemp[0].point, contactsTemp[1].point) < 30f)
				count = 1;
			
			// Correction only ever rises with waitTime. Before 0.4 s it is 1. For example, at 1.2 s
			// it is 5.
			if(waitTime > 5.5f)
				correction = 60f;
			else if(waitTime > 3.5f)
				correction = 40f;
			else if(waitTime > 2.5f)
				correction = 20f;
			else if(waitTime > 1.5f)
				correction = 10f;
			else if (waitTime > 1f)
				correction = 5f;
			else if(waitTime > 0.7f)
				correction = 3f;
			else if(waitTime > 0.4f)
				correction = 1.5f;
			else
				correction = 1f;

			// Within 1° of upright the tolerance doubles; a tilted non-bonus shape with fewer than
			// two contacts gets a third of it. Example: waitTime 1.2 s, tilted, one contact gives
			// 5 / 3 ≈ 1.67, a movement limit of about 0.28.
			var vertical = Mathf.Abs(Mathf.DeltaAngle(0f, transform.localRotation.eulerAngles.z)) < 1f;
			if(vertical)
				correction *= 2f;
			else if(count < 2 && !isBonus)
				correction /= 3f;

			if(Constants.PERMANENT_HIGH_GRAVITY)
				correction *= 3f;

			positions.Add(transform.localPosition);
			rotations.Add(transform.localRotation.eulerAngles.z);
			// The largest distance and angle to the last six earlier samples are compared with the
			// tolerances, and count > 0 also requires the shape to still be touching something.
			if(timeBeforeCanCheckSleep > sleepTime)
			{
				float maxMovement = 0f;
				int posCount = positions.Count;
				for(int i = 0; i < 6; i++)
				{
					if(posCount - 2 - i >= 0)
					{
						float movement = Vector3.Distance(positions[positions.Count - 2 - i], positions[positions.Count-1]);
						if(movement > maxMovement)
							maxMovement = movement;
					}
					else
						break;
				}

				float maxRotation = 0f;
				for(int i = 0; i < 6; i++)
				{
					if(rotations.Count - 2 - i >= 0)
					{
						// DeltaAngle is signed, so its size counts toward the limit in either
						// direction.
						float rotation = Mathf.Abs(Mathf.DeltaAngle(rotations[rotations.Count - 2 - i], rotations[rotations.Count-1]));
						if(rotation > maxRotation)
							maxRotation = rotation;
					}
					else
						break;
				}

				if(maxMovement < customLinearSpeedTolerance * correction && maxRotation < customAngularSpeedTolerance * correction && count > 0)
					ConvertToStatic();
			}
		}
	}

	private void CheckLose ()
	{
		if(gameCamera)
		{
			// The sprite's top edge is compared with the screen bottom, which lies half of
			// SCREEN_HEIGHT below the camera's local y.
			if(shapePic.bounds.max.y < -Constants.SCREEN_HEIGHT/2f + gameCamera.transform.localPosition.y)
			{
				PlayState.GetInstance().Lose(true);
			}
		}
	}

	private void ConvertToStatic ()
	{
		body.bodyType = RigidbodyType2D.Static;
		convertedToStatic = true;

		bool nice = collisionTime < 0.25f;

		PlayState.GetInstance().OnShapeSleep(this, nice);
	}

	public void ShowPerfectWave ()
	{
		// Makes a temporary copy of the sprite under the same parent, placed just in front (z −
		// 0.0001). Over 1.1 s it fades out and grows by about 140 units in each dimension, then it
		// is destroyed.
		SpriteRenderer oldPic = shapePic;

		GameObject shapeCopy = new GameObject();
		SpriteRenderer new_sprite = shapeCopy.AddComponent<SpriteRenderer>();
		new_sprite.sprite = oldPic.sprite;
		new_sprite.transform.SetParent(transform.parent);
		new_sprite.transform.position = new Vector3(oldPic.transform.position.x, oldPic.transform.position.y, oldPic.transform.position.z-0.0001f);

		// The copy is not a child of this shape, so its scale is multiplied by this shape's
		// absolute x scale to match on screen.
		var sign = Mathf.Abs(transform.localScale.x);
		new_sprite.transform.localRotation = oldPic.transform.rotation;
		new_sprite.transform.localScale = oldPic.transform.localScale * sign;
		new_sprite.gameObject.layer = gameObject.layer;

		if(!special)
		{
			if (GameData.GetInstance().IsNightMode())
			{
				new_sprite.color = new Color(colorScheme.r + 0.3f, colorScheme.g + 0.3f, colorScheme.b + 0.3f, 0.6f);
			}
			else
			{
				new_sprite.color = new Color(colorScheme.r + 0.05f, colorScheme.g + 0.05f, colorScheme.b + 0.05f, 0.5f);
			}
		}
		else
			new_sprite.color = new Color(1f,1f,1f,0.5f);

		new_sprite.DOFade(0f, 1.1f);

		// Target scale is (1 + 140 / size) times the current scale with its sign kept; a sprite 70
		// units wide grows to 3 times.
		new_sprite.transform.DOScaleX((1f + 140f / oldPic.bounds.size.x) * DNUtils.Sign(new_sprite.transform.localScale.x) * sign, 1.1f);
		new_sprite.transform.DOScaleY((1f + 140f / oldPic.bounds.size.y) * DNUtils.Sign(new_sprite.transform.localScale.y) * sign, 1.1f).OnComplete(()=>
		{
			Destroy(new_sprite.gameObject);
		});
	}

	public void ShowPerfectBlinking()
	{
		// Only non-special shapes in night mode flash: brighten by 0.5 over 0.2 s, then return
		// over the next 0.2 s.
		if (!special && GameData.GetInstance().IsNightMode())
		{
			var colorDiff = 0.5f;
			var time = 0.2f;
			shapePic.DOColor(colorScheme + new Color(colorDiff, colorDiff, colorDiff), time).SetEase(Ease.Linear);
			shapePic.DOColor(colorScheme, time).SetDelay(time).SetEase(Ease.Linear);
		}
    }

	void OnCollisionEnter2D(Collision2D collision)
	{
		// Set before the filters below, so any first touch starts the sleep checks.
		wasCollision = true;

		if(collision.contacts.Length == 0)
			return;
		
		ContactPoint2D contact = collision.contacts[0];
		if ((contact.point - lastCollisionPosition).magnitude < 50f)
			return;
		
		lastCollisionPosition = contact.point;

		float velocity = previousVelocity.magnitude;
		// Fast hits (speed over 200) pick collision_1 or collision_2, because the integer
		// Random.Range excludes 3. Hits that are only spinning use collision_3.
		bool longAnim = velocity > 200f;
		bool spinning = Mathf.Abs(previousAngularVelocity) > 10f;

		if(longAnim || spinning)
		{
			if(liveTime - lastSoundTime > 0.1f) // max once per 0.1 seconds
			{
				if(longAnim)
					DNSoundManager.GetInstance().PlaySound("collision_" + UnityEngine.Random.Range(1,3), 0.8f);
				else
					DNSoundManager.GetInstance().PlaySound("collision_" + 3, 0.8f);
				lastSoundTime = liveTime;
			}
		}

		// Only hits above speed 800 report every contact point with the aim colour.
		if(velocity > 800f)
		{
			for(int i = 0; i < collision.contacts.Length; i++)
			{
				PlayState.GetInstance().OnCollisionAt(collision.contacts[i].point, GetAimColor());
			}
		}
	}

	public void SetBonus ()
	{
		shapePic.color = colorScheme;
		isBonus = true;
	}

	public bool IsBonus ()
	{
		return isBonus;
	}

	public void BlinkGoalReached ()
	{
		// Two flashes over 0.6 s, made of four 0.15 s tweens staggered by delay. Special shapes
		// dim white by 0.5; others brighten by 0.5 at night or 0.3 by day.
		if(special)
		{
			
			var colorDiff = 0.5f;
			shapePic.DOColor(Color.white - new Color(colorDiff, colorDiff, colorDiff, 0f), 0.15f).SetEase(Ease.Linear);
			shapePic.DOColor(Color.white, 0.15f).SetDelay(0.15f).SetEase(Ease.Linear);
			shapePic.DOColor(Color.white - new Color(colorDiff, colorDiff, colorDiff, 0f), 0.15f).SetDelay(0.3f).SetEase(Ease.Linear);
			shapePic.DOColor(Color.white, 0.15f).SetDelay(0.45f).SetEase(Ease.Linear);
		}
		else
		{
			var colorDiff = GameData.GetInstance().IsNightMode() ? 0.5f : 0.3f;
			shapePic.DOColor(colorScheme + new Color(colorDiff, colorDiff, colorDiff), 0.15f).SetEase(Ease.Linear);
			shapePic.DOColor(colorScheme, 0.15f).SetDelay(0.15f).SetEase(Ease.Linear);
			shapePic.DOColor(colorScheme + new Color(colorDiff, colorDiff, colorDiff), 0.15f).SetDelay(0.3f).SetEase(Ease.Linear);
			shapePic.DOColor(colorScheme, 0.15f).SetDelay(0.45f).SetEase(Ease.Linear);
		}
    }

	public void GoFromNextToHand ()
	{
		// Starts fully transparent and fades in over 0.3 s to white for special shapes, otherwise
		// to colorScheme.
		shapePic.color = new Color(colorScheme.r, colorScheme.g, colorScheme.b, 0f);
		if(special)
			shapePic.DOColor(Color.white, 0.3f).SetEase(Ease.Linear);
		else
			shapePic.DOColor(colorScheme, 0.3f).SetEase(Ease.Linear);
	}

	public void NoTimeToAimBlinking ()
	{
		noTimeToAimBlinking = true;
	}

	private void SpawnBurnParticle ()
	{
		PlayState.GetInstance().SpawnBurnParticle(this);
	}

	public bool IsBurning ()
	{
		return burned;
	}

	public Color GetAimColor ()
	{
		if(special)
			return specialColor;
		return colorScheme;
	}

	public void HighlightToYellow ()
	{
		var colorDiff = GameData.GetInstance().IsNightMode() ? 0.7f : 0.4f;
		// Running colour tweens are killed first, so earlier blinks do not fight the highlight.
		// Non-special shapes brighten by 0.7 at night or 0.4 by day.
		shapePic.DOKill();
		if(special)
		{
			// Darkens for 0.7 s, then returns to white over the next 0.7 s.
			shapePic.DOColor(Color.white - new Color(colorDiff, colorDiff, colorDiff), 0.7f).SetEase(Ease.Linear);
			shapePic.DOColor(Color.white, 0.7f).SetDelay(0.7f).SetEase(Ease.Linear);
		}
		else
		{
			shapePic.DOColor(colorScheme + new Color(colorDiff, colorDiff, colorDiff), 0.7f).SetEase(Ease.Linear);
			shapePic.DOColor(colorScheme, 0.7f).SetDelay(0.7f).SetEase(Ease.Linear);
		}
	}

}
