/*
 * Checks what the game sends to the phone: the share sheet and its screenshot, haptics, local
 * notifications, the menu language, and a held key that slows the states. The player prints lines
 * starting with "* " for these effects, and the tests search the text each Do call returns.
 * InCulture sets the UI culture around a test body and puts back the previous one afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace Tests
{
    public class PhoneTests
    {
        [Fact]
        public void LoseScreenSharesTheScoreWithAScreenshot()
        {
            using var game = new Game();
            game.StartRun();
            game.Drop();
            // One centred drop scores, then a drop 480 to the right misses and shows the lose
            // screen with the share button.
            game.Drop(480, 8);
            var printed = game.Do("tap buttonShare", "wait 0.5");
            var image = Path.Combine(game.SaveFolder, "perfect_tower_screenshot.png");
            // One landed shape scores 4 here, as the tutorial test also expects.
            Assert.Contains("* share sheet: \"I just scored 4 points in #PerfectTower!", printed);
            Assert.Contains("https://play.google.com/store/apps/details?id=com.garlarix.perfecttower", printed);
            Assert.Contains("with the image file://" + image, printed);
            // The screenshot is written into the run's save folder.
            var png = File.ReadAllBytes(image);
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, png[..4]);
            // Joins bytes 16 to 19 big-endian into an int; for example, 0, 0, 1, 244 gives 500.
            Assert.Equal(500, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        }

        [Fact]
        public void HapticsOnlyWhileVibrationIsOn()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            Assert.Contains("* haptic: SelectionChange", game.Drop());
            game.Data.SetVibrationEnabled(false);
            // With vibration off, the next drop must print no haptic line at all.
            Assert.DoesNotContain("haptic", game.Drop());
        }

        [Fact]
        public void ReminderReplacesThePendingNotification()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.Static("DNUtils", "SheduleLocalNotifications");
            // Only the first scheduling's output is read; the second call's print is cleared by no
            // later Do and is not checked.
            var printed = game.Do("wait 0.1");
            game.Static("DNUtils", "SheduleLocalNotifications");
            // The expected date is formatted 24 hours ahead of now.
            Assert.Contains("* notification scheduled for " + DateTime.Now.AddHours(24).ToString("yyyy-MM-dd"), printed);
            Assert.Contains("New daily challenges available!", printed);
            var pending = (System.Collections.IList)game.Type("Assets.SimpleAndroidNotifications.NotificationManager").GetField("pending").GetValue(null);
            // Scheduling twice must leave one entry in the static pending list.
            Assert.Single(pending);
        }

        /// <summary>
        /// The ko-KR case expects the English text.
        /// </summary>
        [Theory]
        [InlineData("ru-RU", "tapToStartLabel: Коснитесь, чтобы играть")]
        [InlineData("pt-BR", "tapToStartLabel: Toca para jogar")]
        [InlineData("ko-KR", "tapToStartLabel: Tap to play")]
        public void MenuSpeaksThePhonesLanguage(string culture, string text) => InCulture(culture, () =>
        {
            using var game = new Game();
            Assert.Contains(text, game.Do("screen"));
        });

        /// <summary>Runs the test with the phone set to the culture's language.</summary>
        static void InCulture(string culture, Action test)
        {
            // The culture is set for the current thread. The finally block restores it even when
            // the test fails, so later tests see the old language.
            var before = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            try
            {
                test();
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }

        [Theory]
        [InlineData("ja-JP", "buttonCharacters", "character_button(Clone) 5", "descriptionText: アップグレードを3個購入する。")]
        [InlineData("zh-TW", "buttonChallenges", "challenge_button(Clone) 1", "達到[0-9]+的高度")]
        public void TranslatedGoalsShowTheirNumbers(string culture, string screen, string button, string text) => InCulture(culture, () =>
        {
            using var game = new Game(Game.AfterFirstGame());
            // Assert.Matches takes a regular expression, so the zh-TW pattern accepts any height
            // number.
            Assert.Matches(text, game.Do("tap " + screen, "wait 1", "tap " + button, "wait 0.5", "screen"));
        });

        [Fact]
        public void HoldingASlowsTheStatesToAFifth()
        {
            using var game = new Game();
            // Escape opens QuitState, and buttonNo starts closing it while a is held.
            game.Do("key escape", "tap buttonNo", "key down a", "wait 1");
            Assert.Equal("PlayState > MainMenuState > QuitState", game.States());
            // If closing takes t seconds normally, the slowed close must take more than 1 s and at
            // most 2.6 s, so 5t lies in that range.
            game.Do("wait 1.6");
            Assert.Equal("PlayState > MainMenuState", game.States());
            // With a released, 0.6 s is enough for the same close, so t is at most 0.6.
            game.Do("key up a", "key escape", "tap buttonNo", "wait 0.6");
            Assert.Equal("PlayState > MainMenuState", game.States());
        }
    }
}
