/*
 * The simplest challenge. The description shows the goal height as a score, OnRun sets that goal
 * on the play state, and reaching it completes the challenge; no action ever fails it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoal : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoal(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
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
	}
}
