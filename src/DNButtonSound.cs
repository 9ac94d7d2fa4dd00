/*
 * Draws a sound on/off switch with four sprites, one for each pairing of sound state and pressed
 * state, and flips the sound setting on a full click. OnMouseDown marks the button pressed.
 * OnMouseUp completes the click only if the button was pressed and the release is still inside the
 * hit zone; otherwise it just clears the press. Every change of state goes through UpdateStates,
 * which hides all four sprites and enables the one matching GameData's sound flag and the selected
 * flag.
 */
using UnityEngine;
using DG.Tweening;

public class DNButtonSound : DNButtonBase
{
    public SpriteRenderer onUp;
    public SpriteRenderer onDown;
    public SpriteRenderer offUp;
    public SpriteRenderer offDown;
    /// <summary>
    /// True from a press inside the button until the next release.
    /// </summary>
    protected bool selected = false;

    public override void Init()
    {
        UpdateStates();
        Select(false);
    }

    private void UpdateStates()
    {
        onUp.enabled = false;
        onDown.enabled = false;
        offUp.enabled = false;
        offDown.enabled = false;

        if(GameData.GetInstance().IsSoundOn())
        {
            if(selected)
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
            if(selected)
            {
                offDown.enabled = true;
            }
            else
            {
                offUp.enabled = true;
            }
        }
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
        // The click sound and callback run before ToggleSound, so a callback that reads the
        // setting still sees its value from before this click. With no callback the click makes no
        // sound.
        if(selected && HitTestSmart(pos))
        {
            if (callback != null)
            {
                DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
                callback();
            }
            ToggleSound();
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

    private void ToggleSound()
    {
        DNSoundManager.GetInstance().SetSoundEnabled(!DNSoundManager.GetInstance().IsSoundEnabled());
        UpdateStates();
    }

    private void Select(bool selected)
    {
        this.selected = selected;
        UpdateStates();
    }

    protected override bool HitTestSmart(Vector2 pos)
    {
        // The hit zone is sized from onUp's bounds for all four states and centred on this
        // transform.
        float hitZoneBoundX = onUp.bounds.size.x * hitZoneScaleX / 2f;
        float hitZoneBoundY = onUp.bounds.size.y * hitZoneScaleY / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && 
            pos.x < transform.position.x + hitZoneBoundX &&
            pos.y > transform.position.y - hitZoneBoundY &&
            pos.y < transform.position.y + hitZoneBoundY;
    }

    public override void RunShowWithAlphaAnim(float delay = 0)
    {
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
        onUp.DOFade(0, 0.2f).SetDelay(delay);
        onDown.DOFade(0, 0.2f).SetDelay(delay);
        offUp.DOFade(0, 0.2f).SetDelay(delay);
        offDown.DOFade(0, 0.2f).SetDelay(delay);
    }
}
