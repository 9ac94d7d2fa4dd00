/*
 * Gives every Text in allTexts the smallest x scale found among them, applied to x and y, capped
 * at 1000. Scales 0.8 and 0.6 both become 0.6, and an empty array changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class DNAnimatorTextScaleOrganizer : DNShowGuiTweenBase
{
    public Text[] allTexts;
    public override void Run()
    {
        if (allTexts.Length > 0)
        {
            float min_scale = 1000f;
            foreach (var text in allTexts)
            {
                min_scale = Mathf.Min(min_scale, text.transform.localScale.x);
            }

            foreach (var text in allTexts)
            {
                text.transform.localScale = new Vector3(min_scale, min_scale);
            }
        }
    }
}
