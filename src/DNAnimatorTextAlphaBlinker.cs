/*
 * Pulses a UI Text's alpha between 0 and 1 along a sine wave once Run has fetched the Text. Update
 * first counts the delay down, once, before pulsing.
 */
using UnityEngine;
using UnityEngine.UI;
public class DNAnimatorTextAlphaBlinker : DNShowGuiTweenBase
{
    public float speed = 4f;
    Text obj = null;
    float liveTime = 0;
    public float delay = 0;
    void Update()
    {
        if(delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        if (obj)
        {
          
            obj.color = new Color(obj.color.r, obj.color.g, obj.color.b, 0.5f + Mathf.Sin(liveTime * speed) * 0.5f);
            liveTime += Time.deltaTime;
           
        }
    }

    public override void Run()
    {
        obj = GetComponent<Text>();
        
       

        if (!obj)
    	{
            Debug.LogError("component attached to non text object");
        }

        

        // A phase of -π/2 makes the sine -1, so the first alpha is 0.5 - 0.5 = 0 and the pulse
        // rises from invisible. With speed 4, one cycle takes about 1.57 s.
        liveTime = -(0.5f * Mathf.PI) / speed;
        if (obj)
        {
            obj.color = new Color(obj.color.r, obj.color.g, obj.color.b, 0);
        }
        Update();
    }
}
