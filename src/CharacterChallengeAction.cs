/// <summary>
/// Progress reports that the character goals (CharacterChallengeBase) count towards unlocking.
/// </summary>
public enum CharacterChallengeAction
{
	startRound,
	perfectLand,
	nonPerfectLand,
	height,
	completeChallenge,
	completeAllDailyChallenges,
	playChallenge,
	endGameInEndlessMode,
	buyUpgrade
}
