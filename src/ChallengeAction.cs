/// <summary>
/// What happened during a challenge run; ChallengeBase.ReportAction decides the outcome from it.
/// </summary>
public enum ChallengeAction
{
	goalReached,
	perfectLanding,
	shapeSleep,
	touched,
	towerCreated
}

/// <summary>
/// The outcome a challenge reports for an action; none leaves the run going.
/// </summary>
public enum ChallengeResult
{
	none,
	completed,
	failed
}
