/*
 * On Start, centres the object on its parent, keeping z, and scales it so the sprite's pixel rect
 * spans width by height. A 100-pixel-wide sprite with width 200 gets x scale 2.
 */
using UnityEngine;

public class DNAnimatorSizeStretcher : DNShowGuiTweenBase
{
    public float width;
    public float height; 
    void Start()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr)
        {
            transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
            transform.localScale = new Vector3(width / sr.sprite.rect.width, height / sr.sprite.rect.height);
        }
        else
        {
            Debug.LogError("script attached to nonsprite object");
        }
    }

}
