/*
 * Popup showing a special character's sprite, challenge description and progress for the index
 * given to SetNumber. Close or Android back hides the GUI and pops after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterDescriptionState : DNGameState {

	public DNButtonUpDownIcon buttonPlay;
	public DNGuiObject buttonClose;
	public Text descriptionText;
	public Text progress;
	public GameObject panel;
	public SpriteRenderer shape;

	public override void Init()
	{
		buttonPlay.SetHandler(OnPlayTouch);
		buttonClose.SetHandler(OnCloseTouch);
	}

	public void SetNumber(int number)
	{
		shape.sprite = Shapes.GetInstantce().specialShapes[number].GetComponentInChildren<SpriteRenderer>().sprite;
		// The sprite is scaled so that its longer side spans 180 units. Bounds of 90 by 60 give
		// factors 2 and 3; the smaller one, 2, makes it 180 by 120.
		float a = 180 / shape.bounds.size.x;
		float b = 180 / shape.bounds.size.y;
		shape.transform.localScale = Vector3.one * Mathf.Min(a, b);

		// Both texts come from GameData for the same index used for the sprite.
		descriptionText.text = GameData.GetInstance().GetCharacterChallengeDesctiption(number);
		progress.text = GameData.GetInstance().GetCharacterChallengeProgress(number);
	}

	void OnCloseTouch()
	{
		RunHideGuiTweens();
		AddGameObject(new DNTimer(()=>
			{
				DNStateManager.GetInstance().PopState();
			}
				, 0.2f, 1));
	}

	public override void OnAndroidBackTouch()
	{		
		OnCloseTouch();
	}

	public void OnPlayTouch(){
	}
}
