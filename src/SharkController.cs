/*
 * Loops a shark across the scene. It enters from 700 units to one side, swims to a resting spot
 * 100 units from centre, then leaves toward the opposite side and restarts with a 5 s delay.
 * Pausing kills the tweens and parks it at a fixed spot.
 */
using UnityEngine;
using DG.Tweening;

public class SharkController : MonoBehaviour 
{
	bool paused;
	Vector3 origPos;

	// Use this for initialization
	void Start () 
	{
		RunAnimation(3f);
	}

	public void PauseMovingAnimation ()
	{
		paused = true;
		transform.DOKill();
		origPos = new Vector3(100f, -680f, Constants.SHARK_Z);
		transform.localPosition = origPos;
	}

	public void ResumeMovingAnimation ()
	{
		paused = false;
		// After a 0.5 s wait it swims off to the left, then the normal loop restarts with a 3 s
		// delay.
		transform.DOLocalMove(new Vector3(-700f, origPos.y - 100f, Constants.SHARK_Z), 3f).SetDelay(0.5f).OnComplete(()=>{RunAnimation(3f);});
	}

	public void RunAnimation (float delay)
	{
		if(paused)
			return;
		
		if(Random.value < 0.5f)
			origPos = new Vector3(100f, -630f, Constants.SHARK_Z);
		else
			origPos = new Vector3(-100f, -630f, Constants.SHARK_Z);

		// When entering from the left, the x scale is set to −1 so the sprite is mirrored.
		float sign = origPos.x > 0f ? 1 : -1;

		if(sign > 0)
			transform.localScale = new Vector3(1f, 1f, 1f);
		else
			transform.localScale = new Vector3(-1f, 1f, 1f);

		transform.localPosition = new Vector3(700f * sign, origPos.y - 100f, Constants.SHARK_Z);
		transform.DOLocalMove(origPos, 3f).SetDelay(delay);
		// The exit starts 4 s after the delay, so the shark rests 1 s after its 3 s approach.
		transform.DOLocalMove(new Vector3(-700f * sign, origPos.y - 100f, Constants.SHARK_Z), 3f).SetDelay(4f + delay).OnComplete(()=>{RunAnimation(5f);});

	}
}
