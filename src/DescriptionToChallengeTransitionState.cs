/*
 * Fades a shade to opaque and then, behind it, replaces the current state with the play state and
 * starts the challenge set by SetNumber before pushing ShadeOutState to reveal it. SetNumber has
 * to be called before the fade-in ends.
 */
using UnityEngine;
using DG.Tweening;

public class DescriptionToChallengeTransitionState : DNGameState
{
    private int number = 0;
    private bool dayly = false;
    private ChallengeType challengeType;

    public DescriptionToChallengeTransitionState()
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

    /// <summary>
    /// Stores the challenge index, the daily flag and the type, all read only when the fade-in
    /// completes.
    /// </summary>
    public void SetNumber(int number, bool dayly, ChallengeType challenge_type)
    {
        this.number = number;
        this.dayly = dayly;
        this.challengeType = challenge_type;
    }

    private void OnEndShow()
    {
        DNStateManager.GetInstance().ChangeState(States.PLAY_STATE);
        // The challenge is configured before RunGame starts play.
        PlayState.GetInstance().RunChallenge(number, dayly, challengeType);
        PlayState.GetInstance().RunGame();
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }
}
