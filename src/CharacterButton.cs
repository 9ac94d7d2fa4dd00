/*
 * A tappable tile in a character picker. SetNumber stores a character number and whether it
 * belongs to the paid set, loads that icon, sizes it to fit the check mark, and refreshes the
 * display. UpdateSelection shows the check mark for the current character, and InitUnlocked sets
 * the price or info overlay and the icon tint from the unlock state. Pressing inside the hit zone
 * marks the tile pressed; dragging more than 30 units cancels it; releasing inside the zone within
 * 30 units plays a click and runs the callback. Until SetNumber runs, number is -1.
 */
using UnityEngine;

public class CharacterButton : DNButtonBase {
    public GameObject info, price;
    protected bool selected;
    public SpriteRenderer checkMark;
    public SpriteRenderer shapeSprite;
    bool paid;
    Vector2 mouseDownPos = Vector2.zero;
    int number = -1;

    public void SetNumber(int number, bool paid) {
        this.number = number;
        this.paid = paid;
        shapeSprite.sprite = Shapes.GetInstantce().GetIconSpriteOfShape(number, paid);

        // The icon is sized to 75% of the check mark on its tighter axis; e.g. check mark 100x80
        // and icon 200x100 give scaleX 0.5 and scaleY 0.8, so the scale is 0.5 * 0.75 = 0.375.
        float scaleX = checkMark.bounds.size.x / shapeSprite.bounds.size.x;
        float scaleY = checkMark.bounds.size.y / shapeSprite.bounds.size.y;
        float scale = Mathf.Min(scaleX, scaleY) * 0.75f;
        shapeSprite.transform.localScale = new Vector3(scale, scale, 1);

        UpdateSelection();
    }

    public void InitUnlocked() {
        // A locked paid character shows the price overlay and a locked free one shows the info
        // overlay; the other overlay is always hidden.
        if (paid) {
            price.gameObject.SetActive(!GameData.GetInstance().IsCharacterUnlocked(number, true));
            info.gameObject.SetActive(false);
        } else {
            info.gameObject.SetActive(!GameData.GetInstance().IsCharacterUnlocked(number, false));
            price.gameObject.SetActive(false);
        }

        // Free character 0 gets a fixed grey tint whether or not it is unlocked, lighter in night
        // mode.
        if (number == 0 && !paid) {
            if (GameData.GetInstance().IsNightMode()) {
                shapeSprite.color = new Color(0.8f, 0.8f, 0.8f, 1);
            } else {
                shapeSprite.color = Constants.DAY_GRAY_COLOR;
            }
        } else {
            // Other characters are white when unlocked and dark grey when locked, darker still at
            // night.
            if (GameData.GetInstance().IsCharacterUnlocked(number, paid)) {
                shapeSprite.color = Color.white;
            } else {
                if (GameData.GetInstance().IsNightMode()) {
                    shapeSprite.color = new Color(0.1f, 0.1f, 0.1f, 1);
                } else {
                    shapeSprite.color = new Color(0.35f, 0.35f, 0.35f, 1);
                }
            }
        }
    }

    public void UpdateSelection() {
        // Both the id and the paid flag must match, so a free and a paid character with the same
        // number are told apart.
        checkMark.enabled = GameData.GetInstance().GetCurrentCharacterID() == number && (paid == GameData.GetInstance().IsPaidCharacter());
        InitUnlocked();
    }

    public override bool OnMouseDown(Vector2 pos) {
        if (HitTestSmart(pos)) {
            mouseDownPos = pos;
            Select(true);
            return true;
        }
        return false;
    }

    public override bool OnMouseMove(Vector2 pos) {
        // Moving more than 30 units from the press point cancels the press, so a drag never counts
        // as a click.
        if (selected && Vector2.Distance(pos, mouseDownPos) > 30) {
            Select(false);
        }
        return false;
    }

    public override bool OnMouseUp(Vector2 pos) {
        // Fires only if the press is still held, the release is inside the hit zone and within 30
        // units of the press point; returning true marks the event as consumed.
        if (selected && HitTestSmart(pos) && Vector2.Distance(pos, mouseDownPos) < 30) {
            if (callback != null) {
                DNSoundManager.GetInstance().PlaySound(Sounds.CLICK);
                callback();
            }
            Select(false);
            return true;
        } else {
            // Any other release just clears the pressed state and returns false.
            if (selected) {
                Select(false);
            }
        }
        return false;
    }

    void Select(bool selected) {
        this.selected = selected;
    }

    protected override bool HitTestSmart(Vector2 pos) {
        if (!inputEnabled || !isActiveAndEnabled) return false;
        // The half-extents are the check mark's bounds times the hit zone scale and its local
        // scale, halved; e.g. width 100, hitZoneScaleX 1.2 and scale 1 give w = 60. The box is
        // centred on the button's own position.
        float w = checkMark.bounds.size.x * hitZoneScaleX * checkMark.transform.localScale.x / 2f;
        float h = checkMark.bounds.size.y * hitZoneScaleY * checkMark.transform.localScale.y / 2f;
        return pos.x > transform.position.x - w && pos.x < transform.position.x + w &&
                    pos.y > transform.position.y - h && pos.y < transform.position.y + h;
    }
}
