using UnityEngine;

/// <summary>
/// Скрипт для Sprte CheckBox-а
/// </summary>
public class DNCheckBox : DNButtonBase 
{
    /// <summary>
    /// Shows checkedPic only while checked and toggles it on press, not release, with no click
    /// sound.
    /// </summary>
    public SpriteRenderer checkedPic;
    public bool isChecked;

    public override void Init()
    {
        // Runs the base setup, then applies the Inspector value of isChecked to the picture.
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
            // This flip alone changes the state. SetChecked just stores the same value again and
            // updates the picture.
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
        // The hit area is taken from checkedPic's bounds. An unchecked checkedPic is inactive, and
        // those bounds then may not reflect the sprite.
        float hitZoneBoundX = (checkedPic.bounds.size.x * hitZoneScaleX) / 2f;
        float hitZoneBoundY = (checkedPic.bounds.size.y * hitZoneScaleY) / 2f;

        return pos.x > transform.position.x - hitZoneBoundX && pos.x < transform.position.x + hitZoneBoundX &&
                pos.y > transform.position.y - hitZoneBoundY && pos.y < transform.position.y + hitZoneBoundY;
    }
}
