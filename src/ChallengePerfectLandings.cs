/*
 * Counts perfect landings during a run and settles the challenge only when the goal height is
 * reached: completed if the count is at least goal, failed otherwise. OnRun sets that goal height
 * on the play state. The description shows the height converted to a score and the required
 * landing count.
 */
using System;
using UnityEngine;

public class ChallengePerfectLandings : ChallengeBase
{
	int goal, value;
	float height;

	public ChallengePerfectLandings(int goal, float height)
	{
		this.goal = goal;
		this.height = height;

		descriptionText = DNStringManager.GetInstance().GetString(Strings.CHALLENGE_REACH_GOAL).Replace("%", PlayState.HeightToScore(height).ToString());
		descriptionText += "\n" + DNStringManager.GetInstance().GetString(Strings.CHALLENGE_CONDITION_PERFECT_LANDINGS).Replace("%", goal.ToString());
	}

	public override ChallengeResult ReportAction(ChallengeAction action, int data)
	{
		if (action == ChallengeAction.perfectLanding)
			value ++;

		if (action == ChallengeAction.goalReached)
		{
			// With goal 3, two perfectLanding reports followed by goalReached return failed.
			// Nothing here resets value, so the count carries over while the object is reused.
			if (value >= goal)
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
		return value + "/" + goal;
	}
}
