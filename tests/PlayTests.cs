/*
 * Checks a run from the main menu: the tutorial on first play, scoring, burn mode and coin goals,
 * losing and returning to the menu with progress saved, pausing, and each booster being spent
 * once. Drops go through Game, which types press, move and release commands. Private PlayState
 * fields are read through Game.Field on the PlayState singleton.
 */
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        static dynamic Play(Game game) => game.Static("PlayState", "GetInstance");

        [Fact]
        public void FirstRunShowsTheTutorialAndItsFirstTouchTakesTheShape()
        {
            using var game = new Game();
            game.StartRun();
            // A fresh save with no finished game shows the tutorial over the first run.
            Assert.Equal("PlayState > TutorialAnimationState", game.States());
            // The first drag both takes the shape and clears the tutorial.
            game.Drop();
            Assert.Equal("PlayState", game.States());
            Assert.Contains("scoreLabel: 4", game.Do("screen"));
        }

        [Fact]
        public void EndlessRunScoresLandedShapesPaysTheGoalAndBurnsAfterFourPerfectLandings()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            int coins = game.Data.GetCoins();
            // Four centred drops are expected to be perfect landings that switch burn mode on.
            for (int i = 0; i < 4; i++) game.Drop();
            Assert.True((bool)Game.Field(Play(game), "burnMode"));
            while ((int)Game.Field(Play(game), "goalsReachedCounter") == 0) game.Drop();
            var screen = game.Do("wait 1", "screen");
            int now = game.Data.GetCoins();
            // The gain is checked as a lower bound, because burning perfect landings may pay extra
            // coins beyond the goal's 5.
            Assert.True(now >= coins + 5, "the first goal pays 5 coins, and the burning perfect landings one each");
            Assert.Contains("coinsText: " + now, screen);
            Assert.DoesNotContain("scoreLabel: 0", screen);
        }

        [Fact]
        public void ShapeBesideTheTowerLosesAndTheLoseScreenGoesBackToTheMenuWithProgressSaved()
        {
            var folder = Game.AfterFirstGame();
            using (var game = new Game(folder))
            {
                game.StartRun();
                game.Drop();
                game.Miss();
                // A continue offer may or may not appear; when it does, the tap and a 5 s wait
                // move past it to LoseState.
                if (game.States().EndsWith("ContinueForAdsState")) game.Do("tap 0 -700", "wait 5");
                Assert.Equal("PlayState > LoseState", game.States());
                var screen = game.Do("screen");
                Assert.Contains("scoreLabel: " + (int)Game.Field(Play(game), "score"), screen);
                // The best score stays 10 from the prepared save's OnEndGame(10), so this run's
                // score is expected to stay below it.
                Assert.Contains("bestScoreLabel: 10", screen);
                game.Do("tap 0 0", "wait 1");
                Assert.Equal("PlayState > MainMenuState", game.States());
            }
            using var again = new Game(folder, start: false);
            again.Data.Load();
            // Two games: the prepared one plus this run, both read back from the saved file.
            Assert.Equal(2, (int)again.Data.GamesPlayed());
            Assert.Equal(10, (int)again.Data.GetBestScore());
        }

        [Fact]
        public void PauseResumesAndLeavesTheRun()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            game.Do("tap buttonPause", "wait 0.5");
            Assert.Equal("PlayState > PauseState", game.States());
            game.Do("tap continueButton", "wait 1");
            Assert.Equal("PlayState", game.States());
            game.Do("tap buttonPause", "wait 0.5", "tap exitButton", "wait 1.5");
            Assert.Equal("PlayState > MainMenuState", game.States());
        }

        [Theory]
        [InlineData("buttonBoosterRainbow", "GetRainbowBoosters")]
        [InlineData("buttonBoosterDrop", "GetDropBoosters")]
        [InlineData("buttonBoosterRotate", "GetRotateBoosters")]
        public void EachBoosterIsUsedOnce(string button, string count)
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            game.Drop();
            int before = GetCount(game, count);
            game.Do("tap buttonBoosters", "wait 0.5", "tap " + button, "wait 1");
            // GetCount calls the count method by name through reflection, so one theory covers all
            // three boosters.
            Assert.Equal(before - 1, (int)GetCount(game, count));
            Assert.Equal("PlayState", game.States());
        }

        static dynamic GetCount(Game game, string method) => game.Data.GetType().GetMethod(method).Invoke(game.Data, null);
    }
}
