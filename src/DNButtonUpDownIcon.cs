/*
 * Push button built from up and down state sprites and an optional icon sprite, with fade-in and
 * fade-out for all of them. Select enables exactly one of the two state sprites. A press arms the
 * button, and a release inside the hit zone while armed plays the click and runs the callback. Hit
 * testing is refused while inputEnabled is false or the component is inactive, and it uses
 * stateUp's bounds even while stateDown is the visible sprite. Every use of icon checks for null,
 * so it may be left unassigned.
 */
using UnityEngine;
using DG.Tweening;

public class DNButtonUpDownIcon : DNButtonBase
{
    public SpriteRenderer stateUp;
    public SpriteRenderer stateDown;
    public SpriteRenderer icon;
    protected bool selected = false;

    /// <summary>
    /// Hides all parts at once by zeroing only alpha and keeping their colour.
    /// </summary>
    public void SetZeroAlpha()
    {
        stateUp.color = new Color(stateUp.color.r, stateUp.color.g, stateUp.color.b, 0);
        stateDown.color = new Color(stateDown.color.r, stateDown.color.g, stateDown.color.b, 0);
        if (icon)
        {
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
        }
    }

    public override void Init()
    {
        if (icon)
        {
            // Absolute local depth of -0.01, so repeated Init calls do not move the icon any
            // further.
            icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, icon.transform.localPosition.y, -0.01f);
        }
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
            if (selected)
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

    public override void RunShowWithAlphaAnim(float delay = 0)
    {
        stateUp.color = new Color(stateUp.color.r, stateUp.color.g, stateUp.color.b, 0);
        // Show fades start from alpha 0 and run linearly over 0.3 s; hide fades run 0.2 s with the
        // default ease.
        stateUp.DOFade(1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);

        stateDown.color = new Color(stateDown.color.r, stateDown.color.g, stateDown.color.b, 0);
        stateDown.DOFade(1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);

        if (icon)
        {
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
            icon.DOFade(1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);
        }
    }

    public override void RunHideWithAlphaAnim(float delay = 0)
    {
        // Killing the running tweens first keeps an unfinished fade-in from competing with this
        // fade-out.
        stateUp.DOKill();
        stateUp.DOFade(0, 0.2f).SetDelay(delay);

        stateDown.DOKill();
        stateDown.DOFade(0, 0.2f).SetDelay(delay);

        if (icon)
        {
            icon.DOKill();
            icon.DOFade(0, 0.2f).SetDelay(delay);
        }
    }
}
