/*
 * Counts towerCreated actions and settles the challenge at goalReached: completed when the count
 * has reached figuresCount, failed otherwise. OnRun sets the goal height, and the progress string
 * shows the count over the target, for example 4/10.
 */
using System;
using UnityEngine;

public class ChallengeUseAtLeastShapes : ChallengeBase
{
	int figuresCount, value;
	float height;

	public ChallengeUseAtLeastShapes(int figures_count, float height)
	{
		figuresCount = figures_count;
		this.height = height;

		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(height).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_MIN_FIGURES).Replace("%", figuresCount.ToString());
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.towerCreated)
			value ++;

		if (action == ChallengeAction.goalReached)
		{
			if (value >= figuresCount)
				return ChallengeResult.completed;

			return ChallengeResult.failed;
		}

		return ChallengeResult.none;
	}	

	public override void OnRun(PlayState play_state)
	{
		play_state.SetGoalHeight (height);
	}

	public override string GetProgressString()
	{
		return value + "/" + figuresCount;
	}

	/// <summary>
	/// Returning false keeps this challenge from being resurrected, unlike the base default of
	/// true.
	/// </summary>
	public override bool CanResurrect()
	{
		return false;
	}
}
