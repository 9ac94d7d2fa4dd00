/*
 * A goal-height challenge in small-shapes mode. OnRun sets the goal and switches the play state
 * with SetSmallShapesMode, and the description appends the small-shapes condition. Reaching the
 * goal completes it, and no action fails it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalSmall : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoalSmall(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_SMALL);
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.goalReached)
			return ChallengeResult.completed;

		return ChallengeResult.none;
	}

	public override void OnRun(PlayState play_state)
	{
		play_state.SetGoalHeight (goalHeight);
		play_state.SetSmallShapesMode ();
	}
}
