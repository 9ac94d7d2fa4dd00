/*
 * Fades a shade to opaque, switches to the play state, pushes ShadeOutState, then buys an upgrade
 * and plays its animation behind the fade-out.
 */
using UnityEngine;
using DG.Tweening;

public class UpgradeTransitionState : DNGameState
{ 

    public UpgradeTransitionState()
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
        DNStateManager.GetInstance().PushState<ShadeOutState>();
        // BuyUpgrade runs here, and its result goes straight to ShowUpgradeAnimation, so the
        // purchase only happens once the fade-in completes.
        PlayState.GetInstance().ShowUpgradeAnimation(GameData.GetInstance().BuyUpgrade());
    }
}
