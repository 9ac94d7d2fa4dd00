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
        // After the 0.55 second hide, the play state replaces this one and the main menu is pushed
        // on top of it.
        AddGameObject(new DNTimer(()=>{DNStateManager.GetInstance().ChangeState("prefabs/states/playstate"); DNStateManager.GetInstance().PushState("prefabs/states/mainmenustate");}, 0.55f));
	}
}
