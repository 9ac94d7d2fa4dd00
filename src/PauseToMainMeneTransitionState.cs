/*
 * Fades a shade to opaque, then resets the stack to the play state with the main menu pushed on
 * top, and pushes ShadeOutState to fade out over them.
 */
using UnityEngine;
using DG.Tweening;

public class PauseToMainMeneTransitionState : DNGameState
{ 

    public PauseToMainMeneTransitionState()
    {
    
    } 
    
    public override void Init()
    {
        SpriteRenderer shade = DNUtils.CreateSprite(AssetNames.WHITE);
        shade.transform.localScale = new Vector3(Constants.ASSETS_WIDTH / shade.bounds.size.x, Constants.SCREEN_HEIGHT / shade.bounds.size.y);
        if(GameData.GetInstance().IsNightMode())
        {
            shade.color = new Color(Constants.NIGHT_COLOR.r, Constants.NIGHT_COLOR.g, Constants.NIGHT_COLOR.b, 0f);
        }
        else
        {
            shade.color = new Color(1f, 1f, 1f, 0f);
        }
        shade.DOFade(1f, Constants.TRANSITION_TIME).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    private void OnEndShow()
    {
        // The play state is the base layer, and the menu pushed next covers it.
        DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
        DNStateManager.GetInstance().PushState(States.MAIN_MENU_STATE);
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }
}
