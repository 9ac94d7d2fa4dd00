/*
 * In-game popup showing how many of each booster the player owns. Touching a booster with a
 * positive count hides the GUI. After 0.2 seconds it pops this popup, runs the matching PlayState
 * booster method and reports the use to statistics. Touches that no GUI element handles, and the
 * Android back key, close the popup the same way without running a booster.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BoostersState : DNGameState
{
	public DNGuiObject buttonBoosterRainbow;
	public Text rainbowText;
	public DNGuiObject buttonBoosterDrop;
	public Text dropText;
	public DNGuiObject buttonBoosterRotate;
	public Text rotateText;
	
	public override void Init()
	{
		buttonBoosterRainbow.SetHandler(OnRainbowTouch);
		buttonBoosterDrop.SetHandler(OnDropTouch);
		buttonBoosterRotate.SetHandler(OnRotateTouch);

		rainbowText.text = GameData.GetInstance().GetRainbowBoosters().ToString();
		dropText.text = GameData.GetInstance().GetDropBoosters().ToString();
		rotateText.text = GameData.GetInstance().GetRotateBoosters().ToString();

		// Fitting comes after the counts are set, so each number is sized to its box.
		DNUtils.FitText(rainbowText);
		DNUtils.FitText(dropText);
		DNUtils.FitText(rotateText);
	}

	public override void OnAndroidBackTouch()
	{
		RunHideGuiTweens();
		AddGameObject(new DNTimer(DNStateManager.GetInstance().PopState, 0.2f, 1));
	}

	public override bool OnMouseDown(Vector2 pos)
	{
		// The base call reports whether a GUI element took the touch. Only an unhandled touch
		// closes the popup, and the result is passed on unchanged.
		bool processed = base.OnMouseDown(pos);

		if(!processed)
		{
			RunHideGuiTweens();
			AddGameObject(new DNTimer(DNStateManager.GetInstance().PopState, 0.2f, 1));
		}

		return processed;
	}

	public void OnRainbowTouch()
	{
		// With zero boosters of this kind, the touch does nothing.
		if(GameData.GetInstance().GetRainbowBoosters() > 0)
		{
			RunBooster(PlayState.GetInstance().RunRainbowBooster);
			StatisticsManager.GetInstance().Report("booster_rainbow");
		}
	}

	public void OnDropTouch()
	{
		if(GameData.GetInstance().GetDropBoosters() > 0)
		{
			RunBooster(PlayState.GetInstance().RunDropBooster);
			StatisticsManager.GetInstance().Report("booster_drop");
		}
	}

	public void OnRotateTouch()
	{
		if(GameData.GetInstance().GetRotateBoosters() > 0)
		{
			RunBooster(PlayState.GetInstance().RunRotateBooster);
			StatisticsManager.GetInstance().Report("booster_rotate");
		}
	}

	void RunBooster(Action func)
	{
		RunHideGuiTweens();
		// The popup is popped before func runs, so the booster starts with the popup already off
		// the stack. The 0.2 second delay lets the hide tweens play.
		AddGameObject(new DNTimer(()=>
			{
				DNStateManager.GetInstance().PopState();
				func();
			}
				, 0.2f, 1));
	}
}
