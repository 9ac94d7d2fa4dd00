/*
 * Bird that stays still until the camera rises above activationHeight, then moves at a constant
 * velocity. Pause and resume also stop and restart its frame animation.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {

	private bool paused;

	Camera gameCamera;

	public DNFrameAnimation frameAnimation;
	bool waiting = true;

	public float startY;
	public Vector3 velocity;
	/// <summary>
	/// The camera's local y must go above this value before the bird starts moving.
	/// </summary>
	public float activationHeight = 0;
    // Use this for initialization
	public void Start () {
		gameCamera = PlayState.GetInstance().GetGameCamera();
	}

	public void PauseAnimation()
	{
		paused = true;
		frameAnimation.paused = true;
	}

	public void ResumeAnimation()
	{
		paused = false;
		// Resuming ends the wait, so the bird moves even below the activation height.
		waiting = false;
		frameAnimation.paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(paused) return;
		if(!waiting)
		{
			// Velocity is in units per second, scaled by the frame time.
			transform.Translate(velocity * Time.deltaTime);
		}
		if(waiting)
		{
			if(gameCamera.transform.localPosition.y > activationHeight)
			{
				waiting = false;
			}
		}
	}
}
