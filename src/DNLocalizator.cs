/*
 * Run fills the Text from DNStringManager by textID. When the preferred width exceeds maxWidth, it
 * shrinks x and y scale by their ratio: 400 wide with maxWidth 200 gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
public class DNLocalizator : DNShowGuiTweenBase
{
    public string textID;
    public float maxWidth = 10000f;

    public override void Run()
    {
        Text text = GetComponent<Text>();

        if (text)
        {
            text.text = DNStringManager.GetInstance().GetString(textID);
            if(text.preferredWidth > maxWidth)
            {
                float coef = maxWidth / text.preferredWidth;
                text.transform.localScale = new Vector3(coef, coef);
            }
        }
        else
        {
            Debug.LogError("object has no text component");
        }
    }
}
