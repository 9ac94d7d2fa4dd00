/*
 * A sprite checkbox whose check mark is a child object that SetChecked shows or hides. Init
 * applies the isChecked value set on the component. Each press inside the hit zone flips the value
 * at once and then runs the callback, so the callback sees the new state. No release handling or
 * click sound is involved.
 */
using UnityEngine;

/// <summary>
/// Скрипт для Sprte CheckBox-а
/// </summary>
public class DNCheckBox : DNButtonBase 
{
    public SpriteRenderer checkedPic;
    public bool isChecked;

    public override void Init()
    {
        base.Init();
        SetChecked(isChecked);
    }

    public void SetChecked(bool value)
    {
        isChecked = value;
        if(isChecked)
        {
            checkedPic.gameObject.SetActive(true);
        }
        else
        {
            checkedPic.gameObject.SetActive(false);
        }
    }

    public override bool OnMouseDown(Vector2 pos)
    {
        if(HitTestSmart(pos))
        {
            // The flip happens here; SetChecked then stores the same value and updates the check
            // mark.
            isChecked = !isChecked;
            SetChecked(isChecked);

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

    protected override bool HitTestSmart(Vector2 pos)
    {
        // The hit area is taken from checkedPic's sprite and scale, which stay while an unchecked
        // checkedPic is inactive.
        float hitZoneBoundX = (checkedPic.sprite.bounds.size.x * checkedPic.transform.lossyScale.x * hitZoneScaleX) / 2f;
        float hitZoneBoundY = (checkedPic.sprite.bounds.size.y * checkedPic.transform.lossyScale.y * hitZoneScaleY) / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && pos.x < transform.position.x + hitZoneBoundX &&
                pos.y > transform.position.y - hitZoneBoundY && pos.y < transform.position.y + hitZoneBoundY;
    }
}
