/*
 * Plays a sprite-sheet animation on this object's SpriteRenderer. Update steps one frame per
 * frameTime, and NextFrame wraps from stopFrame to startFrame or, without loop, pauses on
 * stopFrame. Start must run first, since it caches the renderer and sets stopFrame to the last
 * frame.
 */
using UnityEngine;

public class DNFrameAnimation : MonoBehaviour
{
    public Sprite[] frames;

    public float frameTime;
    float liveTime = 0;
    public bool loop = false;

    public bool paused = false;

    public int currentFrame = 0;
    SpriteRenderer currentSprite;
    int startFrame = 0;
    int stopFrame = 0;

    void Start()
    {
        currentSprite = GetComponent<SpriteRenderer>();
        stopFrame = frames.Length - 1;
        SetFrame();
    }

    /// <summary>
    /// Changes only the wrap range, not currentFrame. GotoAndPlay(int) later resets stopFrame to
    /// the last frame but keeps startFrame.
    /// </summary>
    public void SetFramesIntervals(int start_frame, int stop_frame)
    {
        startFrame = start_frame;
        stopFrame = stop_frame;
    }

    void NextFrame()
    {
        if (currentFrame == stopFrame)
        {
            if (loop)
                currentFrame = startFrame;
            else
                Stop();
        }
        else
           currentFrame++;


        SetFrame();
    }

    void SetFrame()
    {
        currentSprite.sprite = frames[currentFrame];
    }

    void Update()
    {
        if (!paused)
        {
            liveTime += Time.deltaTime;
            if (liveTime >= frameTime)
            {
                // Keeps the overshoot: with frameTime 0.1 and a 0.15 s frame, the next step comes
                // after only 0.05 s more. At most one frame advances per Update, however long the
                // frame was.
                liveTime = (liveTime - frameTime);
                NextFrame();
            }
        }


    }
    public void GotoAndPlay(int frame)
    {
        stopFrame = frames.Length - 1;
        currentFrame = frame;
        Play();
        SetFrame();
    }
    public void GotoAndStop(int frame)
    {
        currentFrame = frame;
        SetFrame();
        Stop();
    }

    public void GotoAndPlay(int frame, int stop_frame)
    {
        stopFrame = stop_frame;
        currentFrame = frame;
        Play();
        SetFrame();
    }

    public void Stop()
    {
        paused = true;
        liveTime = 0;

    }
    public void Play()
    {
        paused = false;
    }


}
