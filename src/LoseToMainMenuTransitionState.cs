/*
 * Fades a shade to opaque, then rebuilds the stack with the play state at the bottom and the main
 * menu above it, and pushes ShadeOutState to fade out over them.
 */
using UnityEngine;
using DG.Tweening;

public class LoseToMainMenuTransitionState : DNGameState
{ 

    public LoseToMainMenuTransitionState()
    {
    
    } 
    
    public override void Init()
    {
        SpriteRenderer shade = DNUtils.CreateSprite(AssetNames.WHITE);
        shade.transform.localScale = new Vector3(Constants.ASSETS_WIDTH / shade.bounds.size.x, Constants.SCREEN_HEIGHT / shade.bounds.size.y);
        if (GameData.GetInstance().IsNightMode())
        {
            shade.color = new Color(Constants.NIGHT_COLOR.r, Constants.NIGHT_COLOR.g, Constants.NIGHT_COLOR.b, 0f);
        }
        else
        {
            shade.color = new Color(1f, 1f, 1f, 0f);
        }
        // Uses a linear ease, while the other fade-ins leave DOTween's default ease.
        shade.DOFade(1f, Constants.TRANSITION_TIME).SetEase(Ease.Linear).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    private void OnEndShow()
    {
        // ChangeState resets to the play state, so the menu pushed next lies over it.
        DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
        DNStateManager.GetInstance().PushState(States.MAIN_MENU_STATE);
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }
}
