/*
 * Fades a shade to opaque, then opens the coins shop in place of the current state, telling it
 * where the player came from before ShadeOutState fades back out. FromShop or FromBoosters must be
 * called before the fade-in ends to have any effect.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuToStarsShopTransitionState : DNGameState
{
    /// <summary>
    /// Both flags default to false, and both can be set, in which case the shop gets both calls.
    /// </summary>
    private bool fromShop;
    private bool fromBoosters;

    public MainMenuToStarsShopTransitionState()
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
        // The cast result is used without a null check, so COINS_SHOP_STATE has to resolve to a
        // CoinsShopState.
        CoinsShopState css = DNStateManager.GetInstance().ChangeState(States.COINS_SHOP_STATE) as CoinsShopState;
        if (fromShop)
        {
            css.FromShop();
        }
        if (fromBoosters)
        {
            css.FromBoosters();
        }
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }

    /// <summary>
    /// Only records the flag, which is passed on to the shop after the fade-in.
    /// </summary>
    public void FromShop()
    {
        fromShop = true;
    }

    public void FromBoosters()
    {
        fromBoosters = true;
    }
}
