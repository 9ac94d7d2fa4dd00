/*
 * Shop entry button. A press inside the hit zone selects it. A release inside the hit zone and
 * under 30 units from the press point fires callback; any other release only deselects. The show
 * and hide animations fade the icon, its child sprites, the coin icon and the price label.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShopButton : DNButtonBase
{
	public SpriteRenderer icon;
	public int ballId;
	public GameObject selectRect;
	public SpriteRenderer coinIcon;
	public Text priceLabel;

    protected bool selected;
    Vector2 mouseDownPos = Vector2.zero;

    public override void Init()
    {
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

        return false;
    }

    public override bool OnMouseUp(Vector2 pos)
    {
        if (selected && HitTestSmart(pos) && Vector2.Distance(pos, mouseDownPos) < 30f)
        {
            if (callback != null)
                callback();

            Select(false);
            return true;
        }
        else if (selected)
            Select(false);

        return false;
    }

	void Select (bool selected)
	{
		this.selected = selected;
    }

    protected override bool HitTestSmart(Vector2 pos)
	{
		if(!inputEnabled || !isActiveAndEnabled)
			return false;
		
		// The hit zone is a rectangle centred on the button. Each half-size is bounds ×
		// hitZoneScale × icon local scale × 0.5; for example, 100 wide at scales of 1 gives ±50.
		float hitZoneX = icon.bounds.size.x * hitZoneScaleX * icon.transform.localScale.x * 0.5f;
		float hitZoneY = icon.bounds.size.y * hitZoneScaleY * icon.transform.localScale.y * 0.5f;
		if(pos.x > transform.position.x - hitZoneX && pos.x < transform.position.x + hitZoneX && pos.y > transform.position.y - hitZoneY && pos.y < transform.position.y +hitZoneY)
			return true;

		return false;
    }

	public override void RunShowWithAlphaAnim(float delay = 0f)
	{
		if (icon)
		{
			// Only the icon is reset to transparent; the coin, price and child sprites fade from
			// their current alpha, starting 0.1 s later.
			icon.color = new Color(1f, 1f, 1f, 0f);
			icon.DOFade(1f, 0.3f).SetDelay(delay);
			coinIcon.DOFade(1f, 0.3f).SetDelay(delay+0.1f);
			priceLabel.DOFade(1f, 0.3f).SetDelay(delay+0.1f);

			for (int i = 0; i < icon.transform.childCount; i++)
			{
				icon.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(1f, 0.3f).SetDelay(delay+0.1f);
			}
		}
	}

	public override void RunHideWithAlphaAnim(float delay = 0f)
	{
		if (icon)
		{
			icon.DOFade(0f, 0.3f).SetDelay(delay+0.1f);
			coinIcon.DOFade(0f, 0.3f).SetDelay(delay+0.1f);
			priceLabel.DOFade(0f, 0.3f).SetDelay(delay+0.1f);

			for (int i = 0; i < icon.transform.childCount; i++)
			{
				icon.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(0f, 0.3f).SetDelay(delay+0.1f);
			}
		}
	}

}
