/// <summary>
/// Actions reported to the achievements.
/// </summary>
public enum AchievementActions
{
	SET_SCORE,
	UNLOCK_CHARACTER
}
