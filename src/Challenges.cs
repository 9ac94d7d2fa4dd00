/*
 * Builds fixed challenge catalogues: three daily arrays, the main all array and the special array,
 * each an instance field filled with new challenge objects. Field initialisers run before the
 * constructor body, so all is already filled when the constructor may swap seven of its slots for
 * wind or random-rotation challenges, depending on two constant flags. Every challenge constructor
 * reads the string manager, so creating a Challenges object builds every description at once.
 * Challenges keep their own counters, so each instance holds its own independent progress state.
 */
using UnityEngine;

/// <summary>
/// This class never calls SetNumber, so every entry keeps number 0 and a false daily flag until
/// other code sets them. Callers read the public arrays directly.
/// </summary>
public class Challenges 
{
	/// <summary>
	/// Holds 44 challenges grouped by kind, usually three per kind with rising goals;
	/// PerfectLandingsRock has two. For example, ChallengeReachGoal appears at 700, 750 and 800.
	/// Entries within a group are not always sorted: Slick is listed as 500, 450, 550. The numbers
	/// are heights, and the description shows them after PlayState.HeightToScore. Rock and
	/// RockRebound take a rock strength as the second argument, such as (500, 7).
	/// </summary>
	public ChallengeBase[] daylyChallenes1 = new ChallengeBase[] {
		new ChallengePerfectLandings(3, 700),
		new ChallengePerfectLandings(4, 750),
		new ChallengePerfectLandings(4, 800),
		new ChallengePerfectLandingsRock (2, 650),
        new ChallengePerfectLandingsRock(2, 750),
		new ChallengeReachGoal(700),
		new ChallengeReachGoal(750),
		new ChallengeReachGoal(800),
		new ChallengeReachGoalBig(800),
		new ChallengeReachGoalBig(900),
		new ChallengeReachGoalBig(1000),
		new ChallengeReachGoalHighGravity(600),
		new ChallengeReachGoalHighGravity(650),
		new ChallengeReachGoalHighGravity(700),
		new ChallengeReachGoalLimitedFigures(600, 5),
		new ChallengeReachGoalLimitedFigures(700, 6),
		new ChallengeReachGoalLimitedFigures(750, 6),
		new ChallengeReachGoalLowGravity(550),
		new ChallengeReachGoalLowGravity(600),
		new ChallengeReachGoalLowGravity(700),
		new ChallengeReachGoalNoTimeToAim(450),
		new ChallengeReachGoalNoTimeToAim(500),
		new ChallengeReachGoalNoTimeToAim(550),
		new ChallengeReachGoalRebound(450),
		new ChallengeReachGoalRebound(480),
		new ChallengeReachGoalRebound(500),
		new ChallengeReachGoalRock(500, 7),
		new ChallengeReachGoalRock(550, 7),
		new ChallengeReachGoalRock(600, 6),
		new ChallengeReachGoalRockRebound(550, 7),
		new ChallengeReachGoalRockRebound(600, 6),
		new ChallengeReachGoalRockRebound(700, 5),
		new ChallengeReachGoalRotate(900),
		new ChallengeReachGoalRotate(1000),
		new ChallengeReachGoalRotate(1100),
		new ChallengeReachGoalSlick(500),
		new ChallengeReachGoalSlick(450),
		new ChallengeReachGoalSlick(550),
		new ChallengeReachGoalSmall(270),
		new ChallengeReachGoalSmall(300),
		new ChallengeReachGoalSmall(330),
		new ChallengeReachGoalSuperRebound(270),
		new ChallengeReachGoalSuperRebound(300),
		new ChallengeReachGoalSuperRebound(330),
	};

	/// <summary>
	/// Holds 41 entries in the same kind order as the first array, with LowGravity, NoTimeToAim and
	/// RockRebound cut to two each. Goals are mostly higher: ReachGoal is 800/850/900 against
	/// 700/750/800, and PerfectLandings asks for 5 landings instead of 3 or 4. PerfectLandingsRock
	/// keeps (2, 650) and (2, 750) unchanged from the first array.
	/// </summary>
	public ChallengeBase[] daylyChallenes2 = new ChallengeBase[] {
		new ChallengePerfectLandings(5, 700),
		new ChallengePerfectLandings(5, 750),
		new ChallengePerfectLandings(5, 800),
		new ChallengePerfectLandingsRock (2, 650),
		new ChallengePerfectLandingsRock(2, 750),
		new ChallengeReachGoal(800),
		new ChallengeReachGoal(850),
		new ChallengeReachGoal(900),
		new ChallengeReachGoalBig(950),
		new ChallengeReachGoalBig(1000),
		new ChallengeReachGoalBig(1100),
		new ChallengeReachGoalHighGravity(750),
		new ChallengeReachGoalHighGravity(800),
		new ChallengeReachGoalHighGravity(850),
		new ChallengeReachGoalLimitedFigures(650, 5),
		new ChallengeReachGoalLimitedFigures(750, 6),
		new ChallengeReachGoalLimitedFigures(800, 6),
		new ChallengeReachGoalLowGravity(600),
		new ChallengeReachGoalLowGravity(750),
		new ChallengeReachGoalNoTimeToAim(550),
		new ChallengeReachGoalNoTimeToAim(600),
		new ChallengeReachGoalRebound(500),
		new ChallengeReachGoalRebound(520),
		new ChallengeReachGoalRebound(550),
		new ChallengeReachGoalRock(550, 7),
		new ChallengeReachGoalRock(600, 6),
		new ChallengeReachGoalRock(700, 5),
		new ChallengeReachGoalRockRebound(600, 7),
		new ChallengeReachGoalRockRebound(650, 6),
		new ChallengeReachGoalRotate(1000),
		new ChallengeReachGoalRotate(1100),
		new ChallengeReachGoalRotate(1200),
		new ChallengeReachGoalSlick(500),
		new ChallengeReachGoalSlick(550),
		new ChallengeReachGoalSlick(600),
		new ChallengeReachGoalSmall(300),
		new ChallengeReachGoalSmall(330),
		new ChallengeReachGoalSmall(350),
		new ChallengeReachGoalSuperRebound(300),
		new ChallengeReachGoalSuperRebound(330),
		new ChallengeReachGoalSuperRebound(360),
	};

	/// <summary>
	/// Uses the same 41-slot layout as the second array with values raised again. ReachGoal is
	/// 850/900/950, PerfectLandings asks for 6 landings, PerfectLandingsRock asks for 3, Rock
	/// strengths are 8, 8 and 7, and both RockRebound entries use 8.
	/// </summary>
	public ChallengeBase[] daylyChallenes3 = new ChallengeBase[] {
		new ChallengePerfectLandings(6, 750),
		new ChallengePerfectLandings(6, 800),
		new ChallengePerfectLandings(6, 850),
		new ChallengePerfectLandingsRock (3, 700),
		new ChallengePerfectLandingsRock(3, 750),
		new ChallengeReachGoal(850),
		new ChallengeReachGoal(900),
		new ChallengeReachGoal(950),
		new ChallengeReachGoalBig(1100),
		new ChallengeReachGoalBig(1150),
		new ChallengeReachGoalBig(1250),
		new ChallengeReachGoalHighGravity(800),
		new ChallengeReachGoalHighGravity(850),
		new ChallengeReachGoalHighGravity(900),
		new ChallengeReachGoalLimitedFigures(700, 5),
		new ChallengeReachGoalLimitedFigures(800, 6),
		new ChallengeReachGoalLimitedFigures(850, 6),
		new ChallengeReachGoalLowGravity(650),
		new ChallengeReachGoalLowGravity(700),
		new ChallengeReachGoalNoTimeToAim(600),
		new ChallengeReachGoalNoTimeToAim(650),
		new ChallengeReachGoalRebound(520),
		new ChallengeReachGoalRebound(550),
		new ChallengeReachGoalRebound(580),
		new ChallengeReachGoalRock(550, 8),
		new ChallengeReachGoalRock(600, 8),
		new ChallengeReachGoalRock(700, 7),
		new ChallengeReachGoalRockRebound(600, 8),
		new ChallengeReachGoalRockRebound(650, 8),
		new ChallengeReachGoalRotate(1200),
		new ChallengeReachGoalRotate(1300),
		new ChallengeReachGoalRotate(1400),
		new ChallengeReachGoalSlick(550),
		new ChallengeReachGoalSlick(600),
		new ChallengeReachGoalSlick(620),
		new ChallengeReachGoalSmall(330),
		new ChallengeReachGoalSmall(350),
		new ChallengeReachGoalSmall(380),
		new ChallengeReachGoalSuperRebound(330),
		new ChallengeReachGoalSuperRebound(350),
		new ChallengeReachGoalSuperRebound(380),
	};

	/// <summary>
	/// Holds 72 entries mixing the kinds, including ChallengeUseAtLeastShapes, which the daily
	/// arrays lack. Positions matter: the constructor overwrites slots 2, 17, 27, 35, 39, 47 and
	/// 64, so inserting or removing an entry earlier in the list changes which challenges get
	/// replaced. Rock strengths are floats, such as 8.5f at index 9.
	/// </summary>
	public ChallengeBase[] all = new ChallengeBase[]{
		new ChallengeReachGoalRebound(450),
		new ChallengeReachGoalRock(600, 7),
		new ChallengeReachGoal(700),
		new ChallengeReachGoalHighGravity(600),
		new ChallengeReachGoalSmall(300),
		new ChallengeReachGoalBig(750),
		new ChallengeReachGoalSlick(500),
		new ChallengeReachGoalNoTimeToAim(500),
		new ChallengeReachGoalRotate(900),
		new ChallengeReachGoalRock(700, 8.5f),
		new ChallengeReachGoal(1000),
		new ChallengePerfectLandings(4, 700),
		new ChallengeReachGoalHighGravity(800),
		new ChallengeReachGoalRock(800, 10),
		new ChallengeReachGoalRotate(1050),
		new ChallengeReachGoalRebound(700),
		new ChallengeReachGoalLowGravity(700),
		new ChallengeReachGoal(1150),
		new ChallengeReachGoalNoTimeToAim(650),
		new ChallengeReachGoalSlick(600),
		new ChallengeReachGoalLimitedFigures(600, 5),
		new ChallengeReachGoalBig(1300),
		new ChallengeUseAtLeastShapes(10, 700),
		new ChallengeReachGoalHighGravity(1000),
		new ChallengeReachGoalSuperRebound(400),
		new ChallengeReachGoalRockRebound(600, 5),
		new ChallengeReachGoal(1400),
		new ChallengePerfectLandingsRock(4, 700),
		new ChallengeReachGoalHighGravity(1200),
		new ChallengeReachGoalRotate(1700),
		new ChallengeReachGoalSmall(600),
		new ChallengePerfectLandings(7,850),
		new ChallengeReachGoalRock(850, 11),
		new ChallengeReachGoalNoTimeToAim(800),
		new ChallengeReachGoalSlick(700),
		new ChallengeReachGoal(1600),
		new ChallengeReachGoalLimitedFigures(700, 6),
		new ChallengeReachGoalBig(2000),
		new ChallengeReachGoalRock(1100, 13),
		new ChallengeReachGoal(1800),
		new ChallengeReachGoalHighGravity(1400),
		new ChallengeReachGoalRebound(900),
		new ChallengeUseAtLeastShapes(13, 750),
		new ChallengeReachGoalRotate(1900),
		new ChallengeReachGoalSuperRebound(700),
		new ChallengeReachGoalSlick(800),
		new ChallengeReachGoalHighGravity(1600),
		new ChallengeReachGoal(2000),
		new ChallengeReachGoalLimitedFigures(800, 7),
		new ChallengeReachGoalLowGravity(1100),
		new ChallengeReachGoal(2100),
		new ChallengeReachGoalRock(1200, 15),
		new ChallengeReachGoalRebound(1200),
		new ChallengeReachGoalNoTimeToAim(1000),
		new ChallengeReachGoalSlick(900),
		new ChallengeReachGoalNoTimeToAim(1150),
		new ChallengeReachGoalRotate(2400),
		new ChallengeReachGoalRockRebound(700, 10),
		new ChallengePerfectLandings(9, 1000),
		new ChallengeReachGoalRock(1300, 16),
		new ChallengeReachGoalSmall(1000),
		new ChallengeReachGoalNoTimeToAim(1300),
		new ChallengeReachGoalBig(2500),
		new ChallengeReachGoalLimitedFigures(900, 9),
		new ChallengePerfectLandingsRock(6, 900),
		new ChallengeUseAtLeastShapes(14, 800),
		new ChallengeReachGoalSlick(1100),
		new ChallengeReachGoal (2400),
		new ChallengeReachGoalRock(1400, 20),
		new ChallengeReachGoalRotate(3000),
		new ChallengeReachGoalNoTimeToAim (1500),
		new ChallengeReachGoalSuperRebound(1000),
	};

	/// <summary>
	/// Another 72-entry list in the same style as all, which the constructor leaves alone. Goals
	/// are not sorted: Big(4300) comes before Big(2200). HighGravity(900) appears twice, as two
	/// separate objects each with its own state.
	/// </summary>
	public ChallengeBase[] special = new ChallengeBase[]{
		new ChallengeReachGoalRebound(500),
		new ChallengeReachGoal(800),
		new ChallengeReachGoalRock(550, 7),
		new ChallengeReachGoalHighGravity(600),
		new ChallengeReachGoalBig(750),
		new ChallengeReachGoalRock(700, 7.5f),
		new ChallengeReachGoalSlick(500),
		new ChallengeReachGoalNoTimeToAim(500),
		new ChallengeReachGoalRotate(900),
		new ChallengeReachGoalSmall(350),
		new ChallengePerfectLandings(5, 700),
		new ChallengeReachGoal(1100),
		new ChallengeReachGoalHighGravity(900),
		new ChallengeReachGoalRebound(750),
		new ChallengeReachGoalLowGravity(750),
		new ChallengeReachGoalRock(900, 7),
		new ChallengeReachGoalRotate(1150),
		new ChallengeReachGoal(1300),
		new ChallengeReachGoalSlick(700),
		new ChallengeReachGoalNoTimeToAim(700),
		new ChallengeReachGoalBig(4300),
		new ChallengeReachGoalHighGravity(900),
		new ChallengeReachGoal(1350),
		new ChallengeReachGoalHighGravity(1000),
		new ChallengeReachGoalSuperRebound(400),
		new ChallengeReachGoalRockRebound(600, 5),
		new ChallengeReachGoal(1400),
		new ChallengeReachGoalRotate(1500),
		new ChallengeReachGoalHighGravity(1200),
		new ChallengeReachGoalRotate(1700),
		new ChallengeReachGoalSmall(630),
		new ChallengePerfectLandings(7,850),
		new ChallengeReachGoalRock(850, 11),
		new ChallengeReachGoalNoTimeToAim(800),
		new ChallengeReachGoal(1600),
		new ChallengeReachGoalSmall(670),
		new ChallengeReachGoalBig(2200),
		new ChallengeReachGoalRock(700, 30),
		new ChallengeReachGoalSlick(700),
		new ChallengeReachGoal(1800),
		new ChallengeReachGoalHighGravity(1400),
		new ChallengeReachGoalRebound(900),
		new ChallengeReachGoalHighGravity(1450),
		new ChallengeReachGoalRotate(1900),
		new ChallengeReachGoalSuperRebound(700),
		new ChallengeReachGoalSlick(800),
		new ChallengeReachGoalHighGravity(1600),
		new ChallengeReachGoal(2000),
		new ChallengeReachGoalSlick(850),
		new ChallengeReachGoalLowGravity(1250),
		new ChallengeReachGoal(2100),
		new ChallengeReachGoalRebound(1200),
		new ChallengeReachGoalNoTimeToAim(1000),
		new ChallengeReachGoalRock(1200, 15),
		new ChallengeReachGoalSlick(900),
		new ChallengeReachGoalRockRebound(700, 10),
		new ChallengePerfectLandings(9, 1000),
		new ChallengeReachGoalNoTimeToAim(1150),
		new ChallengeReachGoalRotate(2400),
		new ChallengeReachGoalRock(1300, 16),
		new ChallengeReachGoalSmall(1200),
		new ChallengeReachGoalBig(2700),
		new ChallengeReachGoalNoTimeToAim(1400),
		new ChallengeReachGoalRock(1700, 5),
		new ChallengeReachGoal (2200),
	    new ChallengeReachGoalRotate(3000),
		new ChallengeReachGoalSlick(1200),
		new ChallengeReachGoal (2300),
		new ChallengeReachGoalNoTimeToAim (1450),
		new ChallengeReachGoalSuperRebound(1100),
		new ChallengeReachGoalRock(1400, 25),
		new ChallengeReachGoalRotate(3500),
	};

	/// <summary>
	/// Runs after the field initialisers. Each enabled flag replaces the all slots listed in ids
	/// with fresh challenges, pairing ids[i] with the i-th replacement.
	/// </summary>
	public Challenges ()
	{
		// Positions in all, in ascending order. Each must be below all.Length (72), and each
		// replacement array needs at least ids.Length (7) entries, or the loops throw
		// IndexOutOfRangeException. Before replacement, slot 2 holds ChallengeReachGoal(700), slot
		// 27 ChallengePerfectLandingsRock(4, 700) and slot 64 ChallengePerfectLandingsRock(6,
		// 900).
		int[] ids = { 2, 17, 27, 35, 39, 47, 64 };

		if(Constants.AB_CHALLENGE_WIND)
		{
	        // Seven wind goals rising from 500 to 1800, one per entry of ids and in the same
	        // order.
	        ChallengeBase[] wind_challenges_array = new ChallengeBase[] {
	            new ChallengeReachGoalWind(500),
	            new ChallengeReachGoalWind(700),
	            new ChallengeReachGoalWind(950),
	            new ChallengeReachGoalWind(1200),
	            new ChallengeReachGoalWind(1400),
	            new ChallengeReachGoalWind(1600),
	            new ChallengeReachGoalWind(1800)
			};

			// i1 walks ids and the replacement array together. With the wind flag set, slot 2 gets
			// Wind(500), slot 17 Wind(700), slot 35 Wind(1200) and slot 64 Wind(1800), and the
			// replaced objects drop out of all.
			for (int i1 = 0; i1 < ids.Length; i1++) {
				all [ids [i1]] = wind_challenges_array [i1];
			}
		}

		// Checked after the wind block and writes the same slots, so when both flags are set the
		// random-rotation challenges win and the wind ones are discarded.
		if(Constants.AB_CHALLENGE_RANDOM_ROTATED)
		{
	        // Seven goals from 400 to 900, matched to ids by position.
	        ChallengeBase[] random_challenges_array = new ChallengeBase[] {
	            new ChallengeReachGoalRandomRotation(400),
	            new ChallengeReachGoalRandomRotation(500),
	            new ChallengeReachGoalRandomRotation(590),
	            new ChallengeReachGoalRandomRotation(650),
	            new ChallengeReachGoalRandomRotation(750),
	            new ChallengeReachGoalRandomRotation(800),
	            new ChallengeReachGoalRandomRotation(900)
			};

			for (int i1 = 0; i1 < ids.Length; i1++) {
				// Same pairing as the wind loop: slot 2 gets RandomRotation(400), slot 17
				// RandomRotation(500) and slot 64 RandomRotation(900).
				all [ids [i1]] = random_challenges_array [i1];
			}
		}
	}
}
