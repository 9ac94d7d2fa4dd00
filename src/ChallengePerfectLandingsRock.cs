/*
 * Works like the perfect-landings challenge: landings are counted and the result is decided at
 * goalReached, completed when value is at least goal and failed otherwise. OnRun also rocks the
 * play state, and the description adds the rock condition as a third line.
 */
using System;
using UnityEngine;

public class ChallengePerfectLandingsRock : ChallengeBase
{
	int goal, value;
	float height;

	public ChallengePerfectLandingsRock(int goal, float height)
	{
		this.goal = goal;
		this.height = height;

		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(height).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_PERFECT_LANDINGS).Replace("%", goal.ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_ROCK);
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.perfectLanding)
			value ++;

		if (action == ChallengeAction.goalReached)
		{
			if (value >= goal)
				return ChallengeResult.completed;

			return ChallengeResult.failed;
		}

		return ChallengeResult.none;
	}	

	public override void OnRun(PlayState play_state)
	{
		play_state.SetGoalHeight (height);
		// The rock strength is fixed at 10 here, whatever goal and height were passed in.
		play_state.Rock (10);
	}

	public override string GetProgressString()
	{
		return value + "/" + goal;
	}
}
