/*
 * Checks the character screen through the UI: choosing an unlocked character, buying a paid one,
 * reading a locked one's goal, and unlocking one by meeting its goal. It also checks the choice is
 * handed out in runs and kept in the save, and, through reflection, how each character goal counts
 * its actions. A second Game opened on the same folder with start false reads back what the first
 * one saved.
 */
using System;
using Xunit;

namespace Tests
{
    public class CharacterTests
    {
        static void OpenCharacters(Game game) => game.Do("tap buttonCharacters", "wait 1");

        [Fact]
        public void UnlockedCharacterIsSelectedShownOnTheMenuAndHandedOutInRuns()
        {
            // The folder is kept so a second Game can reload it at the end.
            var folder = Game.AfterFirstGame(g => g.Data.UnlockNewCharacter(3, false));
            using var game = new Game(folder);
            OpenCharacters(game);
            Assert.Equal("SelectCharacterState", game.States());
            // Unlocking character 3 in the save makes the counter read 1/35.
            Assert.Contains("challengesCounter: 1/35", game.Do("screen"));
            // Button instance 4 selects character ID 3. The buttons count from 1 and the IDs from
            // 0.
            game.Do("tap character_button(Clone) 4", "wait 0.5");
            Assert.Equal(3, (int)game.Data.GetCurrentCharacterID());
            game.Do("tap buttonBack", "wait 1.5");
            Assert.Equal("PlayState > MainMenuState", game.States());
            // Entry 3 of specialShapes is character 3's shape. Its buttonColor must equal the
            // colour of the menu's characters button.
            var shape = game.Find("Shapes").GetComponent(game.Type("Shapes")).specialShapes[3];
            Assert.Equal(shape.GetComponent(game.Type("ShapeController")).buttonColor, MenuButtonColour(game));
            game.StartRun();
            bool handedOut = false;
            // Up to seven centred drops, stopping as soon as a character_3 clone appears in
            // PlayState's layer.
            for (int i = 0; i < 7 && !handedOut; i++)
            {
                game.Drop();
                handedOut = Layer(game).Find("character_3(Clone)") != null;
            }
            Assert.True(handedOut);
            // Each Game has its own load context, so this second instance coexists with the first.
            // Load reads what the first one saved when the character was chosen.
            using var again = new Game(folder, start: false);
            again.Data.Load();
            Assert.Equal(3, (int)again.Data.GetCurrentCharacterID());
        }

        /// <summary>
        /// Reads the private "layer" field of the PlayState singleton.
        /// </summary>
        static dynamic Layer(Game game) => Game.Field(game.Static("PlayState", "GetInstance"), "layer");

        /// <summary>
        /// g_instance is a static field read through reflection; the chain after it goes through
        /// dynamic member access.
        /// </summary>
        static object MenuButtonColour(Game game) =>
            ((dynamic)game.Type("MainMenuState").GetField("g_instance").GetValue(null)).buttonCharacters.stateUp.color;

        [Fact]
        public void PaidCharacterIsBoughtForAHundredCoinsOrOpensTheCoinsShop()
        {
            using var game = new Game(Game.AfterFirstGame());
            OpenCharacters(game);
            // Without enough coins, tapping paid button instance 31 opens the coins shop instead
            // of buying.
            game.Do("tap character_button(Clone) 31", "wait 1");
            Assert.Equal("CoinsShopState", game.States());
            game.Do("tap backButton", "wait 1.5");
            Assert.Equal("SelectCharacterState", game.States());
            game.Data.AddCoins(130);
            game.Do("tap character_button(Clone) 31", "wait 0.5");
            // The test expects a zero balance before the top-up: 130 added minus the hundred-coin
            // price gives 30.
            Assert.Equal(30, (int)game.Data.GetCoins());
            Assert.True((bool)game.Data.IsCharacterUnlocked(0, true));
            Assert.True((bool)game.Data.IsPaidCharacter());
            Assert.Contains("coins: 30", game.Do("screen"));
        }

        [Fact]
        public void LockedCharacterShowsHowToUnlockIt()
        {
            using var game = new Game(Game.AfterFirstGame());
            OpenCharacters(game);
            // Button instance 5 shows the description and progress of character 4, again one off
            // from the ID.
            game.Do("tap character_button(Clone) 5", "wait 0.5");
            Assert.Equal("SelectCharacterState > CharacterDescriptionState", game.States());
            var screen = game.Do("screen");
            Assert.Contains("descriptionText: " + game.Data.GetCharacterChallengeDesctiption(4), screen);
            Assert.Contains("progress: " + game.Data.GetCharacterChallengeProgress(4), screen);
        }

        [Fact]
        public void MeetingAGoalUnlocksTheCharacterAndItsPlayButtonEquipsIt()
        {
            using var game = new Game(Game.AfterFirstGame());
            // Completing challenge 0 meets character 1's goal, so opening the screen shows
            // CharacterUnlockedState over the list.
            game.Data.CompleteChallenge(0, false, (dynamic)Enum.Parse(game.Type("ChallengeType"), "normal"));
            OpenCharacters(game);
            Assert.Equal("SelectCharacterState > CharacterUnlockedState", game.States());
            game.Do("wait 1", "tap buttonPlay", "wait 1");
            Assert.Equal(1, (int)game.Data.GetCurrentCharacterID());
            Assert.True((bool)game.Data.IsCharacterUnlocked(1, false));
        }

        [Fact]
        public void CharacterGoalsCountTheirActions()
        {
            using var game = new Game(start: false);
            dynamic Action(string name) => Enum.Parse(game.Type("CharacterChallengeAction"), name);
            // Sends one action with its data, then returns whether the goal now reports
            // completion.
            bool Report(object goal, string action, int data)
            {
                goal.GetType().GetMethod("ReportAction").Invoke(goal, new object[] { Action(action), data });
                return (bool)goal.GetType().GetMethod("IsCompleted").Invoke(goal, null);
            }
            object Make(string type, int goal) => Activator.CreateInstance(game.Type(type), goal);

            // Goal 3 in a row. Two perfect landings, then a non-perfect one resets the streak. The
            // next perfect is only the first again, so three in a row are needed: the fifth call
            // returns true.
            var inARow = Make("CharacterChallengePerfectLandings", 3);
            Report(inARow, "perfectLand", 0);
            Report(inARow, "perfectLand", 0);
            Report(inARow, "nonPerfectLand", 0);
            Assert.False(Report(inARow, "perfectLand", 0));
            Report(inARow, "perfectLand", 0);
            Assert.True(Report(inARow, "perfectLand", 0));
            // Goal 2: startRound also resets the streak, so the perfect landing after it counts as
            // the first.
            Report(inARow = Make("CharacterChallengePerfectLandings", 2), "perfectLand", 0);
            Report(inARow, "startRound", 0);
            Assert.False(Report(inARow, "perfectLand", 0));

            // Height 49 falls short of 50, buyUpgrade data is ignored by this goal, and exactly 50
            // completes it.
            var height = Make("CharacterChallengeHeight", 50);
            Assert.False(Report(height, "height", 49));
            Assert.False(Report(height, "buyUpgrade", 60));
            Assert.True(Report(height, "height", 50));

            // The data argument is the amount reported: 2 of a goal of 2 completes, 1 of 2 does
            // not.
            Assert.True(Report(Make("CharacterChallengeCompleteChallenge", 2), "completeChallenge", 2));
            Assert.False(Report(Make("CharacterChallengePlayChallenge", 2), "playChallenge", 1));
            Assert.True(Report(Make("CharacterChallengePlayEndlessMode", 5), "endGameInEndlessMode", 5));
            Assert.True(Report(Make("CharacterChallengeUpgrades", 3), "buyUpgrade", 3));
        }
    }
}
