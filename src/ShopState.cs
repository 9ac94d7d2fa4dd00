/*
 * A back button plays the hide tweens, then after 0.55 s changes to the play state and pushes the
 * main menu on top.
 */
using UnityEngine;
using DG.Tweening;

public class ShopState : DNSwipableGameState
{
	public DNButtonUpDownIcon buttonBack;
	public GameObject balls;

	public override void Init()
	{
		buttonBack.SetHandler(OnBackTouch);
	}
	
	void OnBackTouch()
	{
		RunHideGuiTweens();
        AddGameObject(new DNTimer(()=>{DNStateManager.GetInstance().ChangeState(States.PLAY_STATE); DNStateManager.GetInstance().PushState(States.MAIN_MENU_STATE);}, 0.55f));
	}
}
