/*
 * Debug screen for editing the purchased-upgrade count and three static Constants fields:
 * permanent high gravity, forbidding tetris shapes, and the special-shape percentage. Changes go
 * straight into GameData or the static fields. The back button switches to the play state and
 * pushes the main menu on top of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatState : DNGameState
{
	public Text upgrades;
	public DNGuiObject upgradesUp;
	public DNGuiObject upgradesDown;
	public DNGuiObject backButton;
	public DNCheckBox gravity;
	public DNCheckBox tetris;
	public Text shapes;
	public DNGuiObject shapesUp;
	public DNGuiObject shapesDown;

	public override void Init()
	{
		upgrades.text = GameData.GetInstance().GetUpgradesPurchased().ToString();
		upgradesUp.SetHandler(OnUpgradesUpTouch);
		upgradesDown.SetHandler(OnUpgradesDownTouch);
		backButton.SetHandler(OnApplyTouch);

		// Checkboxes start from the current static values, so opening the screen does not reset
		// earlier changes.
		gravity.isChecked = Constants.PERMANENT_HIGH_GRAVITY;
		gravity.SetHandler(OnGravityTouch);

		tetris.isChecked = Constants.FORBID_TETRIS_SHAPES;
		tetris.SetHandler(OnTetrisTouch);

		shapes.text = Constants.SPECIAL_SHAPES_PERCENTAGE.ToString();
		shapesUp.SetHandler(OnShapesUpTouch);
		shapesDown.SetHandler(OnShapesDownTouch);
	}

	public void OnUpgradesUpTouch()
	{
		// Each step writes through GameData and then reads the value back for display.
		GameData.GetInstance().SetUpgradesPurchased(GameData.GetInstance().GetUpgradesPurchased() + 1);
		upgrades.text = GameData.GetInstance().GetUpgradesPurchased().ToString();
	}

	public void OnUpgradesDownTouch()
	{
		GameData.GetInstance().SetUpgradesPurchased(GameData.GetInstance().GetUpgradesPurchased() - 1);
		upgrades.text = GameData.GetInstance().GetUpgradesPurchased().ToString();
	}

	public void OnApplyTouch()
	{
		// Order matters: switch to the play state first, then push the main menu above it.
		DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
		DNStateManager.GetInstance().PushState(States.MAIN_MENU_STATE);
	}

	public void OnGravityTouch()
	{
		Constants.PERMANENT_HIGH_GRAVITY = gravity.isChecked;
	}

	public void OnTetrisTouch()
	{
		Constants.FORBID_TETRIS_SHAPES = tetris.isChecked;
	}

	public void OnShapesUpTouch()
	{
		// Moves in steps of 5, clamped to 0 through 100. From 98, one step up gives 103, which
		// clamps to 100.
		Constants.SPECIAL_SHAPES_PERCENTAGE += 5;
		if(Constants.SPECIAL_SHAPES_PERCENTAGE > 100)
		{
			Constants.SPECIAL_SHAPES_PERCENTAGE = 100;
		}

		shapes.text = Constants.SPECIAL_SHAPES_PERCENTAGE.ToString();
	}

	public void OnShapesDownTouch()
	{
		Constants.SPECIAL_SHAPES_PERCENTAGE -= 5;
		// The lower end clamps the same way: 3 minus 5 gives -2, which becomes 0.
		if(Constants.SPECIAL_SHAPES_PERCENTAGE < 0)
		{
			Constants.SPECIAL_SHAPES_PERCENTAGE = 0;
		}

		shapes.text = Constants.SPECIAL_SHAPES_PERCENTAGE.ToString();
	}
}
