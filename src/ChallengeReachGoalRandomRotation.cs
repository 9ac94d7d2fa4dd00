/*
 * A goal-height challenge with random rotation. OnRun sets the goal and turns on
 * SetRandomRotationMode, and the description adds the random-rotation condition under the goal
 * line. Only goalReached gives a result, completed. Challenges creates it in its constructor when
 * a constant flag is set.
 */
using System;
using UnityEngine;

public class ChallengeReachGoalRandomRotation : ChallengeBase
{
	float goalHeight;

	public ChallengeReachGoalRandomRotation(float goal)
	{
		goalHeight = goal;
		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(goal).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_RANDOM_ROTATION);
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
		play_state.SetRandomRotationMode ();
	}
}
