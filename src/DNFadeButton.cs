/*
 * Push button that darkens its own sprite to gray while held and runs the callback on a release
 * inside its hit zone. OnMouseUp records whether the button was pressed and clears the tint before
 * the hit test, so every release restores white even when it misses. Init must run first because
 * it caches the sprite renderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DNFadeButton : DNButtonBase 
{
    protected bool selected = false;
    protected SpriteRenderer picture;
    public string textID;
    protected Text label;

    public override void Init()
    {
        picture = GetComponent<SpriteRenderer>();
    }
    
    public override bool OnMouseDown(Vector2 pos)
    {
        if(HitTestSmart(pos))
        {
            Select(true);
            return true;
        }
        else
        {
            return false;
        }
    }

    public override bool OnMouseUp(Vector2 pos)
    {
        bool wasSelected = selected;
        Select(false);
        if(wasSelected && HitTestSmart(pos))
        {
            if (callback != null)
            {
                callback();
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void Select(bool selected)
    {
        this.selected = selected;

        if(selected)
        {
            // Renderer.material gives this renderer its own material instance, so the tint does
            // not spread to other objects that share the material asset.
            picture.material.color = Color.gray;
        }
        else
        {
            picture.material.color = Color.white;
        }
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        float hitZoneBoundX = picture.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = picture.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && pos.x < transform.position.x + hitZoneBoundX &&
                pos.y > transform.position.y - hitZoneBoundY && pos.y < transform.position.y + hitZoneBoundY;
    }
}
