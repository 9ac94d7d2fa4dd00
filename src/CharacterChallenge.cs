/*
 * Unlock challenges for characters. Each subclass fills its description by replacing "%" in a
 * localized text with its goal. It completes when ReportAction receives an action of its own kind
 * whose data reaches the goal. Completion is a one-way flag that nothing here clears. Progress
 * strings read counters from GameData rather than the reported data, and the base class returns an
 * empty string.
 */
using UnityEngine;

public abstract class CharacterChallengeBase {
    protected string descriptionText;
    /// <summary>
    /// Once set by Complete this stays true for the object's lifetime.
    /// </summary>
    bool completed;
    /// <summary>
    /// By default every action is ignored.
    /// </summary>
    public virtual void ReportAction(CharacterChallengeAction action, int data) { }
    public virtual string GetProgressString() { return string.Empty; }

    public string GetDescription() { return descriptionText; }
    public void Complete() { completed = true; }
    public bool IsCompleted() { return completed; }
}

public class CharacterChallengeCompleteChallenge : CharacterChallengeBase {
    int goal;
    public CharacterChallengeCompleteChallenge(int goal) {
        this.goal = goal;
        // Every "%" in the localized text is replaced with the goal number.
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_CHALLENGES).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        // The data is taken as the running total; e.g. with goal 5, data 5 completes the challenge
        // and data 4 does not. Other actions are ignored.
        if (action == CharacterChallengeAction.completeChallenge && data >= goal) Complete();
    }

    public override string GetProgressString() {
        return GameData.GetInstance().GetChallengesCompleted() + " / " + goal;
    }
}

public class CharacterChallengeHeight : CharacterChallengeBase {
    int goal;
    public CharacterChallengeHeight(int goal) {
        this.goal = goal;
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_HEIGHT).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        // Completes when a reported height is at least the goal.
        if (action == CharacterChallengeAction.height && data >= goal) Complete();
    }
}

public class CharacterChallengePerfectLandings : CharacterChallengeBase {
    int goal;
    /// <summary>
    /// Counts consecutive perfect landings; it is held only in memory.
    /// </summary>
    int inARow;
    public CharacterChallengePerfectLandings(int goal) {
        this.goal = goal;
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_PERFECT_LANDINGS).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        // A non-perfect landing or a new round resets the streak; e.g. with goal 3, the run
        // perfect, perfect, non-perfect, perfect leaves the streak at 1.
        if (action == CharacterChallengeAction.nonPerfectLand || action == CharacterChallengeAction.startRound) {
            inARow = 0;
        }
        if (action == CharacterChallengeAction.perfectLand) {
            inARow++;
            // Further perfect landings call Complete again, which only sets the flag again.
            if (inARow >= goal) Complete();
        }
    }

    /// <summary>
    /// Streaks have no progress text.
    /// </summary>
    public override string GetProgressString() {
        return string.Empty;
    }
}

public class CharacterChallengePlayChallenge : CharacterChallengeBase {
    int goal;
    public CharacterChallengePlayChallenge(int goal) {
        this.goal = goal;
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_PLAY_CHALLENGE).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        if (action == CharacterChallengeAction.playChallenge && data >= goal) Complete();
    }

    public override string GetProgressString() {
        // Progress comes from GameData's count of challenges played.
        return GameData.GetInstance().GetChallengesPlayed() + " / " + goal;
    }
}

public class CharacterChallengePlayEndlessMode : CharacterChallengeBase {
    int goal;
    public CharacterChallengePlayEndlessMode(int goal) {
        this.goal = goal;
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_ENDLESS_MODE).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        // Completes when the reported number of endless-mode games reaches the goal.
        if (action == CharacterChallengeAction.endGameInEndlessMode && data >= goal) Complete();
    }

    public override string GetProgressString() {
        return GameData.GetInstance().GamesPlayed() + " / " + goal;
    }
}

public class CharacterChallengeUpgrades : CharacterChallengeBase {
    int goal;
    public CharacterChallengeUpgrades(int goal) {
        this.goal = goal;
        descriptionText = DNStringManager.GetInstance().GetString(Strings.CHARACTER_CHALLENGE_UPGRADES).Replace("%", goal.ToString());
    }
    public override void ReportAction(CharacterChallengeAction action, int data) {
        if (action == CharacterChallengeAction.buyUpgrade && data >= goal) Complete();
    }

    public override string GetProgressString() {
        // Progress comes from GameData's count of purchased upgrades.
        return GameData.GetInstance().GetUpgradesPurchased() + " / " + goal;
    }
}
