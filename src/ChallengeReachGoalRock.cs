/*
 * A goal-height challenge with rocking. OnRun sets the goal and passes the stored rockValue to
 * PlayState.Rock. The description names only the rock condition, not its strength. goalReached is
 * the one action that completes it, and nothing fails it.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalRock : ChallengeBase
{
	float goalHeight;
	float rockValue;

	public ChallengeReachGoalRock(float goal, float rock_value)
	{
		goalHeight = goal;
		rockValue = rock_value;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_ROCK);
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
		play_state.Rock (rockValue);
	}
}
