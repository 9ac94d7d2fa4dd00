/*
 * Perched sparrow that replays idle frames 0 to 12 once every 3 to 5 s. FlyAway acts only on its
 * first call. After a random 0 to 0.2 s it loops frames 13 to 20, and Update then moves the bird
 * by velocity every frame.
 */
using UnityEngine;
using DG.Tweening;

public class SparrowController : MonoBehaviour
{

    DNFrameAnimation frameAnimation;
    public Vector3 velocity; private float timeToAnim;
    private bool activated;
    private bool waiting = true;

    // Use this for initialization
	public void Start ()
	{
		timeToAnim = UnityEngine.Random.Range(3f, 5f);

        frameAnimation = GetComponent<DNFrameAnimation>();
        frameAnimation.SetFramesIntervals(0, 12);
        frameAnimation.loop = false;
        frameAnimation.Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!waiting)
        {
			transform.Translate(velocity * Time.deltaTime);
		}
        else
        {
			timeToAnim -= Time.deltaTime;
			if(timeToAnim < 0f)
			  {
				// Restarts the idle clip from frame 0 and draws the next random wait.
				frameAnimation.GotoAndPlay(0);
				frameAnimation.SetFramesIntervals(0, 12);
				timeToAnim = UnityEngine.Random.Range(3f, 5f);
			}
        }
	}

    public void FlyAway()
    {
        if (!activated)
        {
            activated = true;
			float delay = UnityEngine.Random.Range(0f, 0.2f);
            // A tween to the current position serves only as a timer for the random delay.
            transform.DOLocalMove(transform.localPosition, delay).OnComplete(()=>
                {
                    waiting = false;
                    frameAnimation.GotoAndPlay(13);
                    frameAnimation.SetFramesIntervals(13, 20);
                    frameAnimation.loop = true;
                });
        }
    }
}
