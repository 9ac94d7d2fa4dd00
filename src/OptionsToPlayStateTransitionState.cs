/*
 * Fades a shade to opaque, switches to the play state, and starts the game only once the following
 * ShadeOutState has finished fading out. Play therefore begins with the screen already visible.
 */
using UnityEngine;
using DG.Tweening;

public class OptionsToPlayStateTransitionState : DNGameState
{ 

    public OptionsToPlayStateTransitionState()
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
        shade.DOFade(1f, Constants.TRANSITION_TIME).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    private void OnEndShow()
    {
        DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
        // The callback runs after ShadeOutState pops itself, so RunGame is called with the shade
        // gone.
        DNStateManager.GetInstance().PushState<ShadeOutState>().SetCallback(() => { PlayState.GetInstance().RunGame(); });
    }
}
