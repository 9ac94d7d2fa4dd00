/*
 * Turns the sprite on the same object into a push button that shows a press by tinting it:
 * selectedColor while held, notSelectedColor otherwise. A press arms the button, a release inside
 * the hit zone plays the click and runs the callback, and any release clears the tint. Input is
 * refused while inputEnabled is false or the component is inactive, and Init must run first
 * because it caches the renderer.
 */
using UnityEngine;
using DG.Tweening;

public class DNButtonUpDownColoredSprite : DNButtonBase
{
    private SpriteRenderer icon;
    protected bool selected = false;
    /// <summary>
    /// A three-component Color has alpha 1, so Select also sets the sprite back to full opacity.
    /// </summary>
    public Color selectedColor = new Color(0.8f, 0.8f, 0.8f);
    public Color notSelectedColor = Color.white;

    public override void Init()
    {
        icon = GetComponent<SpriteRenderer>();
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
            // A release outside the zone still drops the tint, so the button never stays tinted.
            if(selected)
                Select(false);
            return false;
        }
    }

    private void Select(bool selected)
    {
        this.selected = selected;

        if (selected)
            icon.color = selectedColor;
        else
            icon.color = notSelectedColor;
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        if (!inputEnabled || !isActiveAndEnabled)
        {
            return false;
        }

        float hitZoneBoundX = icon.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = icon.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX &&
            pos.x < transform.position.x + hitZoneBoundX &&
            pos.y > transform.position.y - hitZoneBoundY &&
            pos.y < transform.position.y + hitZoneBoundY;
    }

    public override void RunShowWithAlphaAnim(float delay = 0)
    {
        // Keeps the current tint and zeroes only alpha, so the fade-in brings back whatever colour
        // Select last set.
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
        icon.DOFade(1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);
        
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
        icon.DOFade(1, 0.3f).SetEase(Ease.Linear).SetDelay(delay);
    }

    public override void RunHideWithAlphaAnim(float delay = 0)
    {
        icon.DOFade(0, 0.2f).SetDelay(delay);
    }
}
