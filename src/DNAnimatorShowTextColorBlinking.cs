/*
 * Makes a UI Text alternate between two colours. Run only fetches the Text, while Update counts
 * from the first frame, waits delay seconds and then swaps colour each time more than
 * frequencyTime passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DNAnimatorShowTextColorBlinking : DNShowGuiTweenBase
{
    public Color color1 = Color.white;
    public Color color2 = Color.white;
    public float delay = 0;
    public float frequencyTime = 0.3f;
    float liveTime = 0;
    Text text = null;
    bool started = false;
    int counter = 0;

    public override void Run()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        liveTime += Time.deltaTime;
        if (started)
        {
            if (liveTime > frequencyTime)
            {
                // The counter is incremented before the test, so the first swap gives color2 (1 is
                // odd) and the next gives color1.
                text.color = (++counter) % 2 == 0 ? color1 : color2;
                liveTime = 0;
            }
        }
        else
        {
            if(liveTime > delay)
            {
                started = true;
                liveTime = 0;
            }
        }

    }
}
