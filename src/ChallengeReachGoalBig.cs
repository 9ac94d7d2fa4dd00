/*
 * A goal-height challenge played in big-shapes mode. OnRun sets the goal and switches the play
 * state to big shapes, and the description adds that condition on a second line. Only goalReached
 * gives a result, completed, and every other action returns none.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalBig : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoalBig(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_BIG);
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
		play_state.SetBigShapesMode ();
	}
}
