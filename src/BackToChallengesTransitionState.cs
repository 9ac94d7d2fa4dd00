/*
 * Fades a full-screen shade from transparent to opaque. Once it is fully covered, it swaps the
 * current state for the challenge selection screen and picks what to stack on top from the result
 * stored by SetData. Last, it pushes ShadeOutState to fade back out. SetData has to run before the
 * fade ends, because OnEndShow reads the fields only then.
 */
using UnityEngine;
using DG.Tweening;

public class BackToChallengesTransitionState : DNGameState
{
    private int number = 0;
    private bool completed = false;
    private bool daily = false;
    private bool allCompleted = false;
    private ChallengeType challengeType;

    public BackToChallengesTransitionState()
    {

    }

    public override void Init()
    {
        SpriteRenderer shade = DNUtils.CreateSprite(AssetNames.WHITE);
        // Scales the sprite so its bounds cover ASSETS_WIDTH by SCREEN_HEIGHT; for example, a
        // sprite 2 units wide with a width of 20 gives an x scale of 10.
        shade.transform.localScale = new Vector3(Constants.ASSETS_WIDTH / shade.bounds.size.x, Constants.SCREEN_HEIGHT / shade.bounds.size.y);
        if (GameData.GetInstance().IsNightMode())
        {
            // Alpha starts at 0 so DOFade changes only transparency and keeps the night tint.
            shade.color = new Color(Constants.NIGHT_COLOR.r, Constants.NIGHT_COLOR.g, Constants.NIGHT_COLOR.b, 0f);
        }
        else
        {
            shade.color = new Color(1f, 1f, 1f, 0f);
        }
        shade.DOFade(1f, Constants.TRANSITION_TIME).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    public void SetData(bool completed, int number, bool daily, bool all_completed, ChallengeType challenge_type)
    {
        this.number = number;
        this.completed = completed;
        this.daily = daily;
        this.allCompleted = all_completed;
        this.challengeType = challenge_type;
    }

    private void OnEndShow()
    {
        DNStateManager.GetInstance().ChangeState(States.SELECT_CHALLENGE_STATE);
        // Runs right after ChangeState so the selection screen's own tweens don't play behind the
        // shade.
        SelectChallengeState.GetInstance().ComnpleteTweens();
        // For an unfinished challenge, its description reopens unless the character unlock check
        // returns true.
        if (!completed)
        {
            if (!GameData.GetInstance().CheckNewCharacterUnlocked())
            {
                ChallengeDescriptionState descriptionState = DNStateManager.GetInstance().PushState(States.CHALLENGE_DESCRIPTION_STATE) as ChallengeDescriptionState;
                descriptionState.SetData(number, daily, challengeType);
                descriptionState.CompleteAllShowGuiTweens();
            }
        }
        else
        {
            // Finishing every challenge shows the daily reward and skips the next-challenge offer.
            if (allCompleted)
            {
                DNStateManager.GetInstance().PushState(States.DAILY_CHALLENGE_REWARD_STATE);
            }
            else
            {
                if (!GameData.GetInstance().CheckNewCharacterUnlocked())
                {
                    if (!daily)
                    {
                        // Only non-daily challenges advance, and only if a next index exists: with
                        // 10 challenges, number 8 opens 9, while number 9 opens nothing.
                        if (number < (new Challenges()).all.Length - 1)
                        {
                            ChallengeDescriptionState descriptionState = DNStateManager.GetInstance().PushState(States.CHALLENGE_DESCRIPTION_STATE) as ChallengeDescriptionState;
                            descriptionState.SetData(number + 1, false, challengeType);
                            descriptionState.CompleteAllShowGuiTweens();
                        }
                    }
                }
            }
        }
        // Pushed last so the fade-out sits above anything pushed before it.
        DNStateManager.GetInstance().PushState<ShadeOutState>();
    }
}
