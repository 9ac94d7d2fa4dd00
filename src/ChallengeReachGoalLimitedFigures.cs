/*
 * A goal-height challenge with a budget of touched actions. Each touched report spends one from
 * limit, and the challenge fails once the touches exceed the budget; reaching the goal completes
 * it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalLimitedFigures : ChallengeBase
{
	float goalHeight;
	int limit;

	public ChallengeReachGoalLimitedFigures(float goal, int limit)
	{
		goalHeight = goal;
		this.limit = limit;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_FIGURES_LIMITED).Replace ("%", limit.ToString());
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.touched)
		{
			limit--;

			// With limit 5, the sixth touch drives limit to -1 and returns failed. The description
			// keeps the original limit it was built with.
			if (limit < 0)
				return ChallengeResult.failed;
		}

		if (action == ChallengeAction.goalReached)
			return ChallengeResult.completed;

		return ChallengeResult.none;
	}

	public override void OnRun(PlayState play_state)
	{
		play_state.SetGoalHeight (goalHeight);
	}

	public override void Resurrect ()
	{
		// Resurrecting grants a budget of three touches, whatever the original limit was.
		limit = 3;
	}
}
