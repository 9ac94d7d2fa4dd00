/*
 * Achievement that completes when an UNLOCK_CHARACTER action reports a count at or above the
 * required number.
 */
using UnityEngine;

public class AchievementUnlockCharacter: AchievementBase
{
	int count;

	public AchievementUnlockCharacter(string name, int count)
	{
		this.count = count;
		this.name = name;
	}

	public override void ReportAchievementAction(AchievementActions action_name, int data = 0){
		// Any other action is ignored.
		if(action_name == AchievementActions.UNLOCK_CHARACTER && data >= count)
		{
			Complete();
		}
	}
}
