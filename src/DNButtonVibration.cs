/*
 * Draws a vibration on/off switch with four sprites, one for each pairing of the vibration setting
 * and pressed state, and flips that setting in GameData on a full click. A press inside the hit
 * zone arms the switch. A release inside while armed plays the click, runs the callback, toggles
 * the setting and disarms; a release elsewhere only disarms. UpdateStates alone chooses the
 * visible sprite: it hides all four and enables the matching one. Hit testing ignores inputEnabled
 * and uses onUp's bounds for every state.
 */
using UnityEngine;
using DG.Tweening;

public class DNButtonVibration : DNButtonBase
{
    public SpriteRenderer onUp;
    public SpriteRenderer onDown;
    public SpriteRenderer offUp;
    public SpriteRenderer offDown;
    protected bool selected = false;
    
    public override void Init()
    {
        UpdateStates();
        Select(false);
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
        if(selected && HitTestSmart(pos))
        {
            if (callback != null)
            {
                DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
                callback();
            }
            // The toggle comes after the callback, so the callback sees the setting from before
            // this click.
            ToggleVibration();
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

    private void ToggleVibration()
    {
        GameData.GetInstance().SetVibrationEnabled(!GameData.GetInstance().IsVibrationEnabled());
        UpdateStates();

        // Vibrates once as feedback, only when the switch has just been turned on.
        if (GameData.GetInstance().IsVibrationEnabled())
            Handheld.Vibrate();
    }

    private void Select(bool selected)
    {
        this.selected = selected;
        UpdateStates();
    }

    private void UpdateStates()
    {
        onUp.enabled = false;
        onDown.enabled = false;
        offUp.enabled = false;
        offDown.enabled = false;

        if (GameData.GetInstance().IsVibrationEnabled())
        {
            if (selected)
            {
                onDown.enabled = true;
            }
            else
            {
                onUp.enabled = true;
            }
        }
        else
        {
            if (selected)
            {
                offDown.enabled = true;
            }
            else
            {
                offUp.enabled = true;
            }
        }
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        float hitZoneBoundX = onUp.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = onUp.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && 
            pos.x < transform.position.x + hitZoneBoundX &&
            pos.y > transform.position.y - hitZoneBoundY &&
            pos.y < transform.position.y + hitZoneBoundY;
    }

    public override void RunShowWithAlphaAnim(float delay = 0)
    {
        // Each state sprite is reset to white at alpha 0 before fading, which drops any earlier
        // tint.
        onUp.color = new Color(1, 1, 1, 0);
        onUp.DOFade(1, 0.3f).SetDelay(delay);

        onDown.color = new Color(1, 1, 1, 0);
        onDown.DOFade(1, 0.3f).SetDelay(delay);

        offUp.color = new Color(1, 1, 1, 0);
        offUp.DOFade(1, 0.3f).SetDelay(delay); ;

        offDown.color = new Color(1, 1, 1, 0);
        offDown.DOFade(1, 0.3f).SetDelay(delay);
    }

    public override void RunHideWithAlphaAnim(float delay = 0)
    {
        // All four sprites fade out together over 0.2 s, including the hidden ones, so a sprite
        // that UpdateStates enables later stays transparent too.
        onUp.DOFade(0, 0.2f).SetDelay(delay);
        onDown.DOFade(0, 0.2f).SetDelay(delay);
        offUp.DOFade(0, 0.2f).SetDelay(delay);
        offDown.DOFade(0, 0.2f).SetDelay(delay);
    }
}
