/*
 * Challenge selection button whose icon color shows whether the challenge is completed and whether
 * it is pressed. A press selects the button. Moving more than 30 units away cancels the selection.
 * Releasing inside the hit area near the press point plays a click sound and runs the callback.
 * Locking disables input and hides the number.
 */
using UnityEngine;
using DG.Tweening;

public class ChallengeButton: DNButtonBase
{

	public SpriteRenderer icon;
	public DNBitmapText numberLabel;
	public SpriteRenderer completeMark;
	protected bool selected = false;

	protected Color notCompletedColor;
	protected Color completedColor;

	//completed
	private bool completed = false;

	public SpriteRenderer lockIcon;

	/// <summary>
	/// Packed 0xRRGGBB values, converted with ToUnityColor. The same index in both tables gives the
	/// light and strong shades of one hue.
	/// </summary>
	static uint[] notCompletedColors = new uint[]
	{
		0x92f5dc, 0x9ad5ff, 0x9fb4f0, 0xffe6ad, 0xffcba3, 0xfaa7a7
	};

	static uint[] completedColors = new uint[]
	{
		0x29e2b4, 0x54b8ff, 0x6284e5, 0xffcf5b, 0xff9d51, 0xec7070
	};

	public void SetNumber(int number, bool dayly)
	{

		if(!dayly)
		{
			// Each block of 12 challenges shares a color, and the six colors repeat. Number 30
			// gives 30/12 = 2, so index 2. Number 75 gives 6 % 6 = 0, so index 0.
			completedColor = completedColors[(number/12)%completedColors.Length].ToUnityColor();
			notCompletedColor = notCompletedColors[(number/12)%notCompletedColors.Length].ToUnityColor();
		}
		else
		{
			// Daily challenges are white whether or not they are completed.
			completedColor = 0xffffffu.ToUnityColor();
			notCompletedColor = 0xffffffu.ToUnityColor();
		}
		// The label is one-based, so number 0 shows as 1.
		numberLabel.SetText((number+1).ToString());
		Select(false);
	}

	public void SetLocked(bool locked)
	{
		inputEnabled = !locked;
		lockIcon.enabled = locked;
		if(locked)
			numberLabel.gameObject.SetActive(false);
		else
			numberLabel.gameObject.SetActive(true);
	}
	
	public override void Init() {
		Select(false);
	}

	public void SetCompletedStatus(bool completed)
	{
		this.completed = completed;
		if(completed)
		{
			completeMark.gameObject.SetActive(true);
			// Select(false) repaints the icon with the completed color.
			Select(false);
		}
		else
		{
			completeMark.gameObject.SetActive(false);
		}
	}

	Vector2 mouseDownPos = Vector2.zero;

	public override bool OnMouseDown(Vector2 pos) {
		if (HitTestSmart(pos)) {
			mouseDownPos = pos;
			Select(true);
		    return true;
		}
		return false;
	}

	public override bool OnMouseMove(Vector2 pos)
	{
		// Dragging more than 30 units from the press point cancels the selection, so scrolling
		// over the button does not click it.
		if(selected && Vector2.Distance(pos,mouseDownPos) > 30)
			Select(false);
		return false;
	}
	
	public override bool OnMouseUp(Vector2 pos) {
		// A click needs the button still selected, the release inside the hit box, and the release
		// within 30 units of the press.
		if(selected && HitTestSmart(pos) && Vector2.Distance(pos,mouseDownPos) < 30) {
			if (callback != null) {
            	DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1);
				callback();
			}
			Select(false);
		    return true;
		}
		if(selected)
			Select(false);
		return false;
	}

	private void Select(bool selected)
	{
		this.selected = selected;
		if(completed)
		{
			if(selected)
			{
				// Multiplying the color by 0.8 darkens the pressed icon and also lowers its alpha
				// to 0.8 of its value.
				icon.color = completedColor * 0.8f;
			}
			else
			{
				icon.color = completedColor;
			}
		}
		else
		{
			if(selected)
			{
				icon.color = notCompletedColor * 0.8f;
			}
			else
			{
				icon.color = notCompletedColor;
			}
		}
	}

	protected override bool HitTestSmart (Vector2 pos) {
		if (inputEnabled == false || this.isActiveAndEnabled == false) return false;

		// The hit box is centred on the button's position. Its half-width is the icon's bounds
		// width × hitZoneScaleX × icon scale × 0.5, and the same rule gives the height. The
		// comparisons are strict, so points on the edge miss.
		if(pos.x > transform.position.x - icon.bounds.size.x * hitZoneScaleX * icon.transform.localScale.x*0.5f &&
		   pos.x < transform.position.x + icon.bounds.size.x * hitZoneScaleX * icon.transform.localScale.x*0.5f &&
		   pos.y > transform.position.y - icon.bounds.size.y * hitZoneScaleY * icon.transform.localScale.y*0.5f &&
		   pos.y < transform.position.y + icon.bounds.size.y * hitZoneScaleY * icon.transform.localScale.y*0.5f)
			return true;
		
		return false;
	}

	public override void RunShowWithAlphaAnim(float delay = 0)
	{
		// If icon is missing, neither the icon nor the complete mark is animated.
		if(icon)
		{
			completeMark.color = new Color(completeMark.color.r, completeMark.color.g, completeMark.color.b, 0f);
			completeMark.DOFade(1f, 0.3f).SetDelay(delay).SetEase(Ease.Linear);
			icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0f);
			icon.DOFade(1f, 0.3f).SetDelay(delay).SetEase(Ease.Linear);
		}
	}

	public override void RunHideWithAlphaAnim(float delay = 0 )
	{ 
		if(icon)
		{
			// Hiding starts 0.1 s after the given delay and also fades every child sprite of the
			// icon.
			completeMark.DOFade(0, 0.3f).SetDelay(delay+0.1f);
			icon.DOFade(0, 0.3f).SetDelay(delay+0.1f);
			for(int i = 0; i < icon.transform.childCount; i++)
			{
				icon.transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(0, 0.3f).SetDelay(delay+0.1f);
			}
		}
	}
}
