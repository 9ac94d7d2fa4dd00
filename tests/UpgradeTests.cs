/*
 * Checks the upgrade purchase flow through the Game helper. Tests seed coins or upgrade counts
 * through Data, often in a folder prepared by AfterFirstGame. BuyFromMenu makes each purchase from
 * the main menu and waits out or dismisses the screens that follow until the menu is back. The
 * tests then check coins, prices, the state stack and objects under the play scene's layer,
 * covering persistence, the coins shop, the forced first upgrade, night mode, the full price list
 * and a shape falling into the water.
 */
using Xunit;

namespace Tests
{
    public class UpgradeTests
    {
        /// <summary>
        /// Expected price of each upgrade in purchase order, 24 in all; once the last one is
        /// bought, GetNextUpgradePrice returns -1.
        /// </summary>
        static readonly int[] prices = { 15, 20, 30, 50, 70, 90, 110, 130, 150, 170, 190, 210, 230, 250, 280, 310, 330, 350, 370, 390, 410, 430, 450, 470 };

        /// <summary>The upgrade button on the menu, through its animation to "tap to continue" and back to the menu.</summary>
        static void BuyFromMenu(Game game)
        {
            game.Do("tap buttonUpgrade", "wait 5");
            // Polls one second at a time, for up to ten more seconds, while the play state is
            // still on top.
            for (int i = 0; i < 10 && game.States().EndsWith("PlayState"); i++) game.Do("wait 1");
            // A rating dialog can come up here; No dismisses it before the tap-to-continue check.
            if (game.States().EndsWith("RateState")) game.Do("tap buttonNo", "wait 1");
            Assert.EndsWith("TapToContinueState", game.States());
            game.Do("tap 0 0", "wait 1.5");
            // Upgrades count towards a character's goal: its unlock screen may show on the menu.
            while (game.States().EndsWith("CharacterUnlockedState")) game.Do("wait 1", "tap buttonClose", "wait 1");
        }

        static dynamic Layer(Game game) => Game.Field(game.Static("PlayState", "GetInstance"), "layer");

        /// <summary>
        /// Unity names instantiated copies with a "(Clone)" suffix, so the child is looked up by
        /// prefab name plus that suffix.
        /// </summary>
        static bool HasChild(dynamic transform, string name) => transform.Find(name + "(Clone)") != null;

        [Fact]
        public void UpgradeButtonBuysTheNextUpgradeWhichStaysInThePlayScene()
        {
            var folder = Game.AfterFirstGame(g => g.Data.AddCoins(100));
            using (var game = new Game(folder))
            {
                BuyFromMenu(game);
                Assert.Equal("PlayState > MainMenuState", game.States());
                // 100 coins minus the first price of 15 leaves 85.
                Assert.Contains("coinsText: 85", game.Do("screen"));
                Assert.True(HasChild(Layer(game), "water"));
            }
            // A new session on the same folder shows that both the purchase count and the water
            // object come back.
            using var again = new Game(folder);
            Assert.Equal(1, (int)again.Data.GetUpgradesPurchased());
            Assert.True(HasChild(Layer(again), "water"));
        }

        [Fact]
        public void UpgradeButtonWithTooFewCoinsOpensTheCoinsShop()
        {
            // With no added coins, the 15-coin first upgrade is out of reach.
            using var game = new Game(Game.AfterFirstGame());
            game.Do("tap buttonUpgrade", "wait 1");
            Assert.Equal("CoinsShopState", game.States());
        }

        [Fact]
        public void FirstRunWithEnoughCoinsForcesTheFirstUpgrade()
        {
            using var game = new Game(Game.AfterFirstGame(g => g.Data.AddCoins(15)));
            Assert.Equal("PlayState > MainMenuState > ForcedBuyFirstUpgradeState", game.States());
            game.Do("tap buttonUpgrade", "wait 7");
            Assert.Equal(1, (int)game.Data.GetUpgradesPurchased());
            Assert.EndsWith("TapToContinueState", game.States());
        }

        [Fact]
        public void NightButtonSwitchesTheModeColoursAndPictures()
        {
            // Exactly the sum of the first eight prices, 515, so each of the eight purchases below
            // succeeds and nothing is left over.
            using var game = new Game(Game.AfterFirstGame(g => g.Data.AddCoins(15 + 20 + 30 + 50 + 70 + 90 + 110 + 130)));
            Assert.True((bool)game.Data.IsNightMode());
            for (int i = 0; i < 8; i++) BuyFromMenu(game);
            game.Do("tap buttonNightModeChanger", "wait 0.5");
            Assert.False((bool)game.Data.IsNightMode());
            Assert.Equal(game.Static("UnityEngine.Color", "get_white"), Background(game));
            var score = game.Find("bestScoreLabel").GetComponent(game.Type("UnityEngine.UI.Text"));
            Assert.Equal(game.Type("Constants").GetField("DAY_GRAY_COLOR").GetValue(null), score.color);
            var boat = Layer(game).Find("boat_1(Clone)").GetComponent(game.Type("UnityEngine.SpriteRenderer"));
            Assert.Equal("day_boat_0", (string)boat.sprite.name);
            game.Do("tap buttonNightModeChanger", "wait 0.5");
            Assert.True((bool)game.Data.IsNightMode());
            Assert.Equal("night_boat_0", (string)boat.sprite.name);
        }

        static object Background(Game game) => game.Find("ClearCamera").GetComponent(game.Type("UnityEngine.Camera")).backgroundColor;

        [Fact]
        public void AllUpgradesApplyAndAnimateInPurchaseOrderAtTheirPrices()
        {
            using var game = new Game(Game.AfterFirstGame());
            for (int i = 0; i < prices.Length; i++)
            {
                // Adding exactly the current price before each purchase must leave the balance at
                // 0 afterwards.
                Assert.Equal(prices[i], (int)game.Data.GetNextUpgradePrice());
                game.Data.AddCoins(prices[i]);
                BuyFromMenu(game);
                Assert.Equal(i + 1, (int)game.Data.GetUpgradesPurchased());
                Assert.Equal(0, (int)game.Data.GetCoins());
            }
            Assert.Equal(-1, (int)game.Data.GetNextUpgradePrice());
            // Toggles night mode off and on with every upgrade in the scene; Errors must stay
            // empty through the whole test.
            game.Do("tap buttonNightModeChanger", "wait 0.5", "tap buttonNightModeChanger", "wait 0.5");
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ShapeFallingIntoTheWaterSplashesAndLosesTheRun()
        {
            using var game = new Game(Game.AfterFirstGame(g => g.Data.SetUpgradesPurchased(1)));
            game.StartRun();
            game.Drop();
            // Drops alternate sides, up to eight more times, each followed by up to 30 waits of
            // 0.1 seconds, and stops as soon as a water splash appears.
            for (int i = 0; i < 8 && Layer(game).Find("water_splash(Clone)") == null; i++)
            {
                game.Drop(i % 2 == 0 ? 480 : -480, 0.5f);
                for (int k = 0; k < 30 && Layer(game).Find("water_splash(Clone)") == null; k++) game.Do("wait 0.1");
            }
            Assert.NotNull(Layer(game).Find("water_splash(Clone)"));
            game.Do("wait 5");
            Assert.EndsWith("LoseState", game.States());
        }
    }
}
