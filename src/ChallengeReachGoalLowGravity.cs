/*
 * A goal-height challenge under low gravity. OnRun sets the goal and then calls SetLowGravity, and
 * the description adds the low-gravity condition after the goal score. Only goalReached yields a
 * result, completed, and no action fails it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalLowGravity : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoalLowGravity(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_LOW_GRAVITY);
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
		play_state.SetLowGravity ();
	}
}
