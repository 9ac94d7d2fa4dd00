/*
 * Fades a shade to opaque, then replaces the current state with the challenge selection screen and
 * pushes ShadeOutState to uncover it. The shade uses the night colour in night mode and white
 * otherwise, starting at zero alpha.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuToChallengesTransitionState : DNGameState
{ 

    public MainMenuToChallengesTransitionState()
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
        // Unlike the return from a challenge, nothing is stacked over the selection screen here.
        DNStateManager.GetInstance().ChangeState(States.SELECT_CHALLENGE_STATE);
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }
}
