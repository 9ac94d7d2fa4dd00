/*
 * Checks campaign and daily challenges end to end by typing taps, drags and waits into a Game,
 * then reading the state stack, the screen text and the saved progress through dynamic GameData
 * calls. Enum values are parsed from the run's own types, because every Game loads its game
 * assemblies into a load context of its own. The last test skips the game loop: it builds
 * challenge rule objects directly and feeds them actions through reflection.
 */
using System;
using Xunit;

namespace Tests
{
    public class ChallengeTests
    {
        /// <summary>Drops shapes at the centre until the run leaves the play state.</summary>
        static void PlayUntilOver(Game game)
        {
            // Each pass calls States, which prints the screen, so the loop ends as soon as the
            // stack changes. The cap of 20 drops keeps a run that never ends from hanging the
            // test.
            for (int i = 0; i < 20 && game.States() == "PlayState"; i++) game.Drop();
            // Six seconds lets the end-of-run transitions finish before the caller reads the
            // stack.
            game.Do("wait 6");
        }

        static string OpenChallenges(Game game)
        {
            game.Do("tap buttonChallenges", "wait 1");
            return game.States();
        }

        /// <summary>
        /// The parsed value is returned as dynamic so it can go straight into the dynamic GameData
        /// calls, which take this run's ChallengeType.
        /// </summary>
        static dynamic Normal(Game game) => Enum.Parse(game.Type("ChallengeType"), "normal");

        [Fact]
        public void CampaignChallengeIsPlayedCompletedPaidAndTheNextOneOffered()
        {
            using var game = new Game(Game.AfterFirstGame(g => g.Data.UnlockAllCharacters()));
            Assert.Equal("SelectChallengeState", OpenChallenges(game));
            // The counter reads 0/72 here and must read 1/72 once Challenge 1 is won.
            Assert.Contains("challengesCounter: 0/72", game.Do("screen"));
            // Button instance 1 opens "Challenge 1", which GameData stores at index 0, as the last
            // assert shows.
            game.Do("tap challenge_button(Clone) 1", "wait 0.5");
            Assert.Contains("header: Challenge 1", game.Do("screen"));
            game.Do("tap buttonPlay", "wait 1.5");
            Assert.Equal("PlayState", game.States());
            PlayUntilOver(game);
            // A won challenge leaves the list with the next challenge's description on top, not
            // the first one's.
            Assert.Equal("SelectChallengeState > ChallengeDescriptionState", game.States());
            var screen = game.Do("screen");
            Assert.Contains("header: Challenge 2", screen);
            Assert.Contains("challengesCounter: 1/72", screen);
            Assert.Equal(20, (int)game.Data.GetCoins());
            // Indices are zero-based: challenge 0 is the "Challenge 1" just played.
            Assert.True((bool)game.Data.IsChallengeCompleted(0, Normal(game)));
        }

        [Fact]
        public void FailedChallengeReturnsToItsDescription()
        {
            using var game = new Game(Game.AfterFirstGame());
            OpenChallenges(game);
            // Opens Challenge 1 and starts it; one centred drop, then Miss drops wide until the
            // run ends.
            game.Do("tap challenge_button(Clone) 1", "wait 0.5", "tap buttonPlay", "wait 1.5");
            game.Drop();
            game.Miss();
            game.Do("wait 2");
            Assert.Equal("SelectChallengeState > ChallengeDescriptionState", game.States());
            Assert.Contains("header: Challenge 1", game.Do("screen"));
            // A lost run must not mark index 0 as completed.
            Assert.False((bool)game.Data.IsChallengeCompleted(0, Normal(game)));
        }

        [Fact]
        public void DailyChallengesAreLockedWithACountdownUntilTheirTime()
        {
            // The daily time is set two hours ahead in the save before Saved writes it. Some time
            // passes before the screen is read, so the timer shows 01:59 and the assert matches
            // only that prefix, ignoring the seconds.
            using var game = new Game(Game.AfterFirstGame(g =>
                Game.SetField(g.SaveData, "nextDailyChallengeTime", DateTime.Now + TimeSpan.FromHours(2))));
            OpenChallenges(game);
            Assert.Contains("daylyChallengesTimer: 01:59:", game.Do("screen"));
            game.Do("tap daily_1", "wait 0.5");
            // Tapping a locked daily must leave the stack unchanged.
            Assert.Equal("SelectChallengeState", game.States());
        }

        /// <summary>
        /// Only buttonYes should schedule the reminder; No and Close both dismiss the prompt
        /// without it.
        /// </summary>
        [Theory]
        [InlineData("buttonYes", true)]
        [InlineData("buttonNo", false)]
        [InlineData("buttonClose", false)]
        public void AllThreeDailiesGiveTheBoosterRewardAndAskAboutTheReminder(string answer, bool scheduled)
        {
            using var game = new Game(Game.AfterFirstGame(g =>
            {
                g.Data.UnlockAllCharacters();
                ((System.Collections.IList)Game.Field(g.SaveData, "dailyChallengesIDs"))[2] = 5;
                // The test expects these two completions plus the daily_3 win below to end in
                // DailyChallengeRewardState.
                g.Data.CompleteChallenge(0, true, Normal(g));
                g.Data.CompleteChallenge(1, true, Normal(g));
            }));
            // The count is taken after start and before the reward, so the later assert needs a
            // strict increase.
            int rainbow = game.Data.GetRainbowBoosters();
            OpenChallenges(game);
            game.Do("tap daily_3", "wait 0.5", "tap buttonPlay", "wait 1.5");
            PlayUntilOver(game);
            // EndsWith checks only the top of the stack; the states below it are not fixed here.
            Assert.EndsWith("DailyChallengeRewardState", game.States());
            game.Do("wait 1", "tap buttonOk", "wait 1");
            Assert.True((int)game.Data.GetRainbowBoosters() > rainbow);
            Assert.EndsWith("WantToBeNotifiedState", game.States());
            // Do clears the output on every call, so printed holds only what these three commands
            // produced. For example, with buttonNo, scheduled is false and the text must not
            // contain the notification line.
            var printed = game.Do("wait 1", "tap " + answer, "wait 1");
            Assert.Equal(scheduled, printed.Contains("* notification scheduled"));
            Assert.Equal("SelectChallengeState", game.States());
        }

        [Fact]
        public void TouchDuringTheOpeningSlideLeavesTheListScrollable()
        {
            using var game = new Game(Game.AfterFirstGame());
            // The press, move and release land 0.5 s after the tap, while the list is still
            // sliding in.
            game.Do("tap buttonChallenges", "wait 0.5", "press 0 0", "move 0 50", "release 0 50", "wait 1");
            Assert.Equal("SelectChallengeState", game.States());
            // Game.Field walks base types, so the private "showing" field of the top state is
            // reachable; it must be false once the slide ends.
            Assert.False((bool)Game.Field(game.Static("DNStateManager", "GetInstance").GetTopState(), "showing"));
        }

        [Fact]
        public void FirstRunWithoutAnUpgradeHintsAtTheChallenges()
        {
            using var game = new Game();
            game.StartRun();
            game.Drop();
            // A drop 480 to the right with an 8 s wait misses the tower and ends this first run.
            game.Drop(480, 8);
            game.Do("tap 0 0", "wait 1.5");
            Assert.Equal("PlayState > MainMenuState > ForcedShowChallengesState", game.States());
            game.Do("tap buttonGoChallenges", "wait 1");
            Assert.Equal("SelectChallengeState", game.States());
        }

        static dynamic Action(Game game, string name) => Enum.Parse(game.Type("ChallengeAction"), name);

        /// <summary>
        /// Invokes ReportAction(action, 0) and turns the returned value into its name, so the
        /// asserts compare words such as "none", "completed" and "failed".
        /// </summary>
        static string Report(Game game, object challenge, string action) =>
            challenge.GetType().GetMethod("ReportAction").Invoke(challenge, new object[] { Action(game, action), 0 }).ToString();

        [Fact]
        public void ChallengeRulesDecideCompletedFailedOrNone()
        {
            // With start false only the engine is set up, so the rule objects can be built without
            // a running game.
            using var game = new Game(start: false);
            // Arguments are passed positionally to the constructor; for example,
            // ChallengeReachGoal(500f).
            object Make(string type, params object[] args) => Activator.CreateInstance(game.Type(type), args);

            var reach = Make("ChallengeReachGoal", 500f);
            Assert.Equal("none", Report(game, reach, "shapeSleep"));
            Assert.Equal("completed", Report(game, reach, "goalReached"));

            // Each rule object keeps its own count, so every case builds a fresh instance. With a
            // target of 2, one perfect landing before the goal fails the challenge and two
            // complete it.
            var perfect = Make("ChallengePerfectLandings", 2, 500f);
            Report(game, perfect, "perfectLanding");
            Assert.Equal("failed", Report(game, perfect, "goalReached"));
            perfect = Make("ChallengePerfectLandings", 2, 500f);
            Report(game, perfect, "perfectLanding");
            Report(game, perfect, "perfectLanding");
            Assert.Equal("completed", Report(game, perfect, "goalReached"));

            // With a limit of 2, the first two touches report "none" and the third fails.
            var limited = Make("ChallengeReachGoalLimitedFigures", 500f, 2);
            Assert.Equal("none", Report(game, limited, "touched"));
            Assert.Equal("none", Report(game, limited, "touched"));
            Assert.Equal("failed", Report(game, limited, "touched"));

            // Same pattern as the perfect landings: one tower before the goal fails, two complete.
            var atLeast = Make("ChallengeUseAtLeastShapes", 2, 500f);
            Report(game, atLeast, "towerCreated");
            Assert.Equal("failed", Report(game, atLeast, "goalReached"));
            atLeast = Make("ChallengeUseAtLeastShapes", 2, 500f);
            Report(game, atLeast, "towerCreated");
            Report(game, atLeast, "towerCreated");
            Assert.Equal("completed", Report(game, atLeast, "goalReached"));
        }
    }
}
