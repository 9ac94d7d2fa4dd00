/*
 * Popup announcing an unlocked special character. After 0.75 seconds it becomes closable and plays
 * three highlight sounds; before that, closing is ignored. Play makes the shown character current,
 * refreshes the main menu's character button when a main menu exists, then closes. Closing pops
 * after 0.3 seconds and then has GameData check for newly unlocked characters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class CharacterUnlockedState : DNGameState {

	public DNGuiObject buttonPlay;
	public DNGuiObject buttonClose;
	public Text descriptionText;

	int number;
	public GameObject panel;
	public SpriteRenderer shape;
	/// <summary>
	/// Set only by the init timer; OnCloseTouch does nothing until it is true.
	/// </summary>
	bool showed = false;

	public override void Init()
	{
		buttonPlay.SetHandler(OnPlayTouch);
		buttonClose.SetHandler(OnCloseTouch);

		AddGameObject(new DNTimer(()=>
			{
				showed = true;
				DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 1, 0.6f);
				DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 3, 0.6f);
				DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 5, 0.6f);
			}, 0.75f, 1));
	}

	public void SetNumber(int number)
	{
		this.number = number;

		// The sprite is scaled so that its longer side spans 180 units, as in the description
		// popup.
		shape.sprite = Shapes.GetInstantce().specialShapes[number].GetComponentInChildren<SpriteRenderer>().sprite;
		float a = 180 / shape.bounds.size.x;
		float b = 180 / shape.bounds.size.y;
		shape.transform.localScale = Vector3.one * Mathf.Min(a, b);
	}

	void OnCloseTouch()
	{
		if(showed)
		{
			RunHideGuiTweens();
			AddGameObject(new DNTimer(()=>
					{

						DNStateManager.GetInstance().PopState();
						// Runs after the pop, so any further check happens with this popup already
						// removed.
						GameData.GetInstance().CheckNewCharacterUnlocked();
					}
					, 0.3f, 1));
		}
	}

	public override void OnAndroidBackTouch()
	{		
		OnCloseTouch();
	}

	public void OnPlayTouch(){
		
		// The character is selected even before the popup is closable; only the close that follows
		// is gated by showed.
		GameData.GetInstance().SetCurrentCharacter(number, false);

		if(MainMenuState.g_instance)
		{
			MainMenuState.g_instance.InitCharacterButton();
		}
		OnCloseTouch();
	}


}
