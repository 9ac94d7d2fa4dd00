/*
 * Swaps between an up and a down sprite to show a press, and cancels the press if the pointer
 * drags too far. OnMouseDown stores where the press began, and OnMouseMove drops the press once
 * the pointer is more than 50 units from that point, so the later release finds the button
 * unselected and fires nothing. A release inside the hit zone while still pressed plays the click
 * and runs the callback.
 */
using UnityEngine;

public class DNButtonUpDownContainer : DNButtonBase
{
    public SpriteRenderer stateUp;
    public SpriteRenderer stateDown;
    public GameObject icon;
    protected bool selected = false;

    private Vector2 mouseDownPos;

    public override void Init()
    {
        if (icon)
        {
            // Sets the optional child's local depth to -0.01 whatever it was before, so repeated
            // Init calls give the same result.
            icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, icon.transform.localPosition.y, -0.01f);
        }
        Select(false);
    }
    
    public override bool OnMouseDown(Vector2 pos)
    {
        if (HitTestSmart(pos))
        {
            mouseDownPos = pos;
            Select(true);
            return true;
        }
        else
        {
            return false;
        }
    }

    public override bool OnMouseMove(Vector2 pos)
    {
        // Example: press at (0, 0) and move to (40, 40); the distance is about 56.6, above 50, so
        // the press is cancelled. A move to (30, 30), about 42.4, keeps it.
        if(selected && Vector2.Distance(pos, mouseDownPos) > 50)
        {
            Select(false);
        }
        return base.OnMouseMove(pos);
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

    private void Select(bool selected)
    {
        this.selected = selected;
        if (selected)
        {
            stateDown.enabled = true;
            stateUp.enabled = false;
        }
        else
        {
            stateDown.enabled = false;
            stateUp.enabled = true;
        }
    }
    
    protected override bool HitTestSmart(Vector2 pos)
    {
        if (!inputEnabled || !isActiveAndEnabled)
        {
            return false;
        }

        float hitZoneBoundX = stateUp.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = stateUp.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX &&
            pos.x < transform.position.x + hitZoneBoundX &&
            pos.y > transform.position.y - hitZoneBoundY &&
            pos.y < transform.position.y + hitZoneBoundY;
    }
}
