/*
 * Drives the game through the Game test helper along three start-up paths. Progress saved in one
 * session is read back by a second session on the same folder. An unreadable save file survives a
 * run played to a loss. The back key on the main menu opens a quit dialog that No closes and Yes
 * quits.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SavedProgressComesBackAfterAFreshLoad()
        {
            string folder;
            using (var game = new Game())
            {
                folder = game.SaveFolder;
                game.Data.AddCoins(120);
                game.Data.OnEndGame(35);
                // The game's ChallengeType enum is looked up by name at run time and parsed from
                // "normal"; the dynamic cast lets the value bind to the game's method.
                game.Data.CompleteChallenge(4, false, (dynamic)System.Enum.Parse(game.Type("ChallengeType"), "normal"));
                game.Data.Save();
            }
            // Reuses the first session's save folder, so the values asserted below are read back
            // from what Save wrote there.
            using (var again = new Game(folder, start: false))
            {
                again.Data.Load();
                Assert.Equal(120, (int)again.Data.GetCoins());
                Assert.Equal(35, (int)again.Data.GetBestScore());
                Assert.True((bool)again.Data.IsChallengeCompleted(4, (dynamic)System.Enum.Parse(again.Type("ChallengeType"), "normal")));
            }
        }

        [Fact]
        public void SaveThatCannotBeReadIsNotOverwrittenByAFreshGame()
        {
            string file = null;
            // The unreadable file is written from the beforeStart hook, and its text is compared
            // again after the lost run.
            using var game = new Game(beforeStart: g =>
            {
                System.IO.Directory.CreateDirectory(g.SaveFolder);
                file = System.IO.Path.Combine(g.SaveFolder, "tower21.secret");
                System.IO.File.WriteAllText(file, "not a save");
            });
            game.StartRun();
            game.Drop();
            game.Drop(480, 8);
            Assert.Equal("PlayState > LoseState", game.States());
            Assert.Equal("not a save", System.IO.File.ReadAllText(file));
        }

        [Fact]
        public void MenuOverPlayStateAndBackKeyOpensAndClosesTheQuitDialog()
        {
            using var game = new Game();
            Assert.Equal("PlayState > MainMenuState", game.States());
            var screen = game.Do("screen");
            Assert.Contains("tapToStartLabel: Tap to play", screen);
            Assert.Contains("bestScoreLabel: 0", screen);
            game.Do("key escape");
            Assert.Equal("PlayState > MainMenuState > QuitState", game.States());
            game.Do("tap buttonNo", "wait 1");
            Assert.Equal("PlayState > MainMenuState", game.States());
            Assert.Contains("* the game quit", game.Do("key escape", "tap buttonYes"));
        }
    }
}
