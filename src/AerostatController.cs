/*
 * Balloon that waits until the camera's view reaches it, then drifts down at 20 units per second
 * and stops at local y 150.
 */
using UnityEngine;

public class AerostatController : MonoBehaviour {

	private bool paused;

	Camera gameCamera;
	SpriteRenderer sprite;

	bool waiting = true;
    // Use this for initialization
	public void Start () {
		gameCamera = PlayState.GetInstance().GetGameCamera();
		sprite = GetComponent<SpriteRenderer>();
	}

	public void PauseAnimation()
	{
		paused = true;
	}

	public void ResumeAnimation()
	{
		paused = false;
		// Resuming also ends the wait, so the balloon starts moving even if the camera has not
		// reached it yet.
		waiting = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(paused) return;
		if(!waiting)
		{
		transform.Translate(0,-20 * Time.deltaTime,0);
		// This clamp holds the balloon at y 150 once it gets there.
		if(transform.localPosition.y < 150)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, 150f, transform.localPosition.z);
		}
		}
		if(waiting)
		{
			// Camera y plus half the screen height is the top edge of the view, so the balloon
			// starts once that edge passes the sprite's bottom.
			if(gameCamera.transform.localPosition.y + Constants.SCREEN_HEIGHT/2f > sprite.bounds.min.y)
			{
				waiting = false;
			}
		}
	}
}
