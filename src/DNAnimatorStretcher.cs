/*
 * When Run is called, centres the object on its parent, keeping z, and scales it so the sprite's
 * pixel rect spans width by height, e.g. a 50-pixel-high sprite with height 100 gets y scale 2.
 */
using UnityEngine;

public class DNAnimatorStretcher : DNShowGuiTweenBase
{
    public float width;
    public float height;
    public override void Run()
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
