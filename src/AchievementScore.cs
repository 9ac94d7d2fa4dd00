/*
 * Achievement that completes when a SET_SCORE action reports data at or above its score threshold.
 */
using UnityEngine;

class AchievementScore: AchievementBase
{
	int score;

	public AchievementScore(string name, int score)
	{
		this.score = score;
		this.name = name;
	}

	public override void ReportAchievementAction(AchievementActions action_name, int data = 0){
		// With a threshold of 100, a score of 100 or more completes it.
		if(action_name == AchievementActions.SET_SCORE && data >= score)
		{
			Complete();
		}
	}
}
