/*
 * Combines rocking with rebound on a goal-height challenge. The description has three lines: the
 * goal score, the rock condition and the rebound condition. Only goalReached produces a result,
 * completed.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalRockRebound : ChallengeBase
{
	float goalHeight;
	float rockValue;

	public ChallengeReachGoalRockRebound(float goal, float rock_value)
	{
		goalHeight = goal;
		rockValue = rock_value;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_ROCK);
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_REBOUND);
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.goalReached)
			return ChallengeResult.completed;

		return ChallengeResult.none;
	}

	public override void OnRun(PlayState play_state)
	{
		// Sets the goal, the rock strength from rockValue and rebound on the play state, in that
		// order.
		play_state.SetGoalHeight (goalHeight);
		play_state.Rock (rockValue);
		play_state.SetRebound ();
	}
}
