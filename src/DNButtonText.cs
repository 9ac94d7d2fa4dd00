/*
 * Treats a text label as a button with a fixed rectangular hit zone and a separate selector
 * sprite. A press inside the zone arms it, and a release inside plays the click and runs the
 * callback; a release elsewhere only disarms it. Pressing changes no visuals: the selector is
 * shown or hidden only through SetSelectedMode.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DNButtonText : DNButtonBase
{
    public Text label;
    public SpriteRenderer selector;
    protected bool selected = false;

    public override void Init()
    {
        Select(false);
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if (HitTestSmart(pos))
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
        if (selected && HitTestSmart(pos))
        {
            if (callback != null)
            {
                DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
                callback();
            }
            Select(false);
            return true;
        }
        else
        {
            if(selected)
                Select(false);
            return false;
        }
    }

    public void SetSelectedMode(bool selected_mode)
    {
        if (selected_mode)
        {
            selector.gameObject.SetActive(true);
        }
        else
        {
            selector.gameObject.SetActive(false);
        }
    }

    public void InitAllData()
    {
        // Scales the selector's width by this object's x scale and keeps its y scale.
        selector.transform.localScale = new Vector3(6.25f * transform.localScale.x, selector.transform.localScale.y, 1);
    }

    private void Select(bool selected)
    {
        this.selected = selected;
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        if(!inputEnabled || !isActiveAndEnabled)
        {
            return false;
        }
        // Fixed half-extents in world units: with the button at (0, 0), a point counts only if x
        // is strictly between -200 and 200 and y between -50 and 50.
        float hitZoneBoundX = 200f;
        float hitZoneBoundY = 50f;

        return pos.x > transform.position.x - hitZoneBoundX &&
        pos.x < transform.position.x + hitZoneBoundX &&
        pos.y > transform.position.y - hitZoneBoundY &&
        pos.y < transform.position.y + hitZoneBoundY;
    }
}
