/*
 * Checks the booster shop, the options panel and the daily streak reward. Purchases and rewards
 * are verified twice: on the running game's screen, then by a second Game that loads the saved
 * folder with start false. Private fields of the top state and scene objects are read through
 * Game's reflection helpers.
 */
using System;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        [Fact]
        public void BoostersShopSellsForCoinsAndSendsToTheCoinsShopWhenShort()
        {
            var folder = Game.AfterFirstGame();
            using (var game = new Game(folder))
            {
                // From 100 added coins, one rainbow booster leaves 20, so the test expects a zero
                // balance before the top-up and a price of 80.
                game.Data.AddCoins(100);
                game.Do("tap buttonBoosters", "wait 1");
                Assert.Equal("BoostersShopState", game.States());
                game.Do("tap buyBoosterRainbow", "wait 1");
                var screen = game.Do("screen");
                Assert.Contains("boosterRainbowCount: 4", screen);
                Assert.Contains("coins: 20", screen);
                // With 20 coins left, buying a drop booster opens the coins shop instead.
                game.Do("tap buyBoosterDrop", "wait 1");
                Assert.Equal("CoinsShopState", game.States());
                game.Do("tap backButton", "wait 1.5");
                Assert.Equal("BoostersShopState", game.States());
            }
            using var again = new Game(folder, start: false);
            again.Data.Load();
            Assert.Equal(4, (int)again.Data.GetRainbowBoosters());
            Assert.Equal(20, (int)again.Data.GetCoins());
        }

        /// <summary>
        /// Reads a field of whichever state is on top, here the options panel.
        /// </summary>
        static object Options(Game game, string button) => Game.Field(game.Static("DNStateManager", "GetInstance").GetTopState(), button);

        /// <summary>
        /// The child count of the SoundManager object stands for the number of sounds playing.
        /// </summary>
        static int SoundsPlaying(Game game) => game.Find("SoundManager").transform.childCount;

        [Fact]
        public void OptionsToggleSoundAndVibrationAndCloseTurningTheMenuButtonBack()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.Do("tap buttonOptions", "wait 1");
            Assert.Equal("PlayState > MainMenuState > OptionsState", game.States());
            game.Do("tap buttonSound");
            Assert.False((bool)game.Data.IsSoundOn());
            Assert.True((bool)((dynamic)Options(game, "buttonSound")).offUp.enabled);
            // Sound is now off, so toggling vibration must not add a sound child.
            int sounds = SoundsPlaying(game);
            game.Do("tap buttonVibration", "wait 0.1");
            Assert.Equal(sounds, SoundsPlaying(game));
            Assert.False((bool)game.Data.IsVibrationEnabled());
            // Turning vibration back on prints a vibration line.
            Assert.Contains("* the phone vibrates", game.Do("tap buttonVibration"));
            Assert.True((bool)game.Data.IsVibrationEnabled());
            // A tap away from the panel closes options.
            game.Do("tap 300 0", "wait 1");
            Assert.Equal("PlayState > MainMenuState", game.States());
            game.Do("tap buttonOptions", "wait 1", "key escape", "key escape", "wait 1");
            Assert.Equal("PlayState > MainMenuState", game.States());
            var options = Game.Field(game.Type("MainMenuState").GetField("g_instance").GetValue(null), "buttonOptions").transform;
            // After two escapes the options button's local z must be back at 0, within three
            // decimals.
            Assert.Equal(0f, (float)options.localPosition.z, 3);
        }

        [Fact]
        public void VisitOnALaterDayOfTheStreakGivesThatDaysReward()
        {
            var folder = Game.AfterFirstGame(g =>
            {
                // The saved visits are replaced by one visit a day ago. The next start therefore
                // falls on a later day of the streak and shows DailyRewardState, and the asserts
                // expect 30 coins once it is taken.
                var visits = (System.Collections.IList)Game.Field(g.SaveData, "visitDates");
                visits.Clear();
                visits.Add(DateTime.Now - TimeSpan.FromDays(1));
            });
            using (var game = new Game(folder))
            {
                Assert.Equal("PlayState > MainMenuState > DailyRewardState", game.States());
                game.Do("wait 1", "tap buttonOk", "wait 1");
                Assert.Equal("PlayState > MainMenuState", game.States());
                Assert.Contains("coinsText: 30", game.Do("wait 2", "screen"));
            }
            using var again = new Game(folder, start: false);
            again.Data.Load();
            Assert.Equal(30, (int)again.Data.GetCoins());
        }
    }
}
