/*
 * A goal-height challenge with no time to aim. OnRun sets the goal and calls NoTimeToAim on the
 * play state, and the description appends that condition to the goal line. Reaching the goal
 * completes it; nothing reported here fails it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalNoTimeToAim : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoalNoTimeToAim(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_NO_TIME_TO_AIM);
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
		play_state.NoTimeToAim ();
	}
}
