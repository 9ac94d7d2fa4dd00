/*
 * Shows a day/night toggle made of two icons at one spot, with exactly one enabled to match
 * GameData's night-mode flag. A press inside the current icon flips the stored flag and swaps the
 * icons right away, with no release step, then plays a click and runs the callback. curIcon tracks
 * the visible icon, and both the hit test and the fade animations act on it, so Init must run
 * before any input or animation.
 */
using UnityEngine;
using DG.Tweening;

public class DNButtonLight : DNButtonBase
{
    public SpriteRenderer iconNightMode;
    public SpriteRenderer iconDayMode;
    /// <summary>
    /// The visible icon, set by Init and by every toggle.
    /// </summary>
    private SpriteRenderer curIcon;

    public override void Init()
    {
        // Moves both icons 0.01 nearer in depth relative to where they were, so the offset adds up
        // if Init runs again.
        iconNightMode.transform.localPosition += new Vector3(0, 0, -0.01f);
        iconDayMode.transform.localPosition += new Vector3(0, 0, -0.01f);
        if (!GameData.GetInstance().IsNightMode())
        {
            iconDayMode.enabled = true;
            iconNightMode.enabled = false;
            curIcon = iconDayMode;
        }
        else
        {
            curIcon = iconNightMode;
            iconDayMode.enabled = false;
            iconNightMode.enabled = true;
        }
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if(HitTestSmart(pos))
        {
            ToggleNightMode();
            DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ToggleNightMode()
    {
        GameData.GetInstance().SetNightMode(!GameData.GetInstance().IsNightMode());
        // Flipping each renderer keeps exactly one visible, because Init leaves the two opposite.
        iconDayMode.enabled = !iconDayMode.enabled;
        iconNightMode.enabled = !iconNightMode.enabled;
        curIcon = iconDayMode.enabled ? iconDayMode : iconNightMode;
        if (callback != null)
            callback();
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        // The half-extent is used because the test runs out from the centre. Example: bounds 2
        // wide and hitZoneScaleX 1.5 give 1.5 on each side.
        float hitZoneBoundX = curIcon.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = curIcon.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && 
            pos.x < transform.position.x + hitZoneBoundX &&
            pos.y > transform.position.y - hitZoneBoundY &&
            pos.y < transform.position.y + hitZoneBoundY;
    }

    public override void RunShowWithAlphaAnim(float delay = 0)
    {
        curIcon.color = new Color(1, 1, 1, 0);
        curIcon.DOFade(1, 0.3f).SetDelay(delay);
    }

    public override void RunHideWithAlphaAnim(float delay = 0)
    {
        curIcon.DOFade(0, 0.3f).SetDelay(delay + 0.1f);
    }
}
