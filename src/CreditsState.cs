/*
 * Credits screen; its back button and Android back hide the GUI and pop after 0.55 seconds.
 */
using UnityEngine;

public class CreditsState : DNGameState
{
	public DNGuiObject buttonBack;
	public override void Init()
	{
		base.Init();
		
		buttonBack.SetHandler(OnBackTouch);
	}

	void OnBackTouch()
	{
		RunHideGuiTweens();
		AddGameObject(new DNTimer(DNStateManager.GetInstance().PopState, 0.55f, 1));
	}

	void OnHideEnded()
	{
		DNStateManager.GetInstance().PopState();
	}

	public override void OnAndroidBackTouch()
	{		
		OnBackTouch();
	}
}
