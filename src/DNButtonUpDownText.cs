/*
 * Push button made of up and down state sprites and a text label taken from the icon object. A
 * press inside the zone arms it, a release inside while armed plays the click and runs the
 * callback, and any release clears the armed state. Init must run before input or animation,
 * because it looks up the label and sets the initial up sprite. The show and hide animations fade
 * the two state sprites and the label together.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DNButtonUpDownText : DNButtonBase
{
    public SpriteRenderer stateUp;
    public SpriteRenderer stateDown;
    public GameObject icon;
    private Text label;
    protected bool selected = false;

    public override void Init()
    {
        // Both animations use label, so the icon object must carry a Text component.
        label = icon.GetComponent<Text>();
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
        stateUp.DOFade(1, 0.3f).SetDelay(delay);

        stateDown.color = new Color(stateDown.color.r, stateDown.color.g, stateDown.color.b, 0);
        stateDown.DOFade(1, 0.3f).SetDelay(delay);

        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);
        label.DOFade(1, 0.3f).SetDelay(delay);
    }

    public override void RunHideWithAlphaAnim(float delay = 0)
    {
        // The fade-out waits 0.1 s beyond the requested delay and lasts 0.3 s, so with delay 0.2
        // all three parts are transparent 0.6 s after the call.
        stateUp.DOFade(0, 0.3f).SetDelay(delay + 0.1f);
        stateDown.DOFade(0, 0.3f).SetDelay(delay + 0.1f);

        label.DOFade(0, 0.3f).SetDelay(delay + 0.1f);
    }
}
