using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class AdsAndPurchaseTests
    {
        static object Settings(Game game) =>
            game.Type("UnityEngine.Resources").GetMethod("Load", new[] { typeof(string), typeof(Type) }).Invoke(null, new object[] { "VoodooSettings", game.Type("VoodooSettings") });

        static void PayNext(Game game) => game.Type("UnityEngine.Purchasing.StandInStore").GetMethod("PayNextPurchase").Invoke(null, null);

        static void Lose(Game game)
        {
            game.Miss();
            if (game.States().EndsWith("ContinueForAdsState")) game.Do("tap 0 -700", "wait 5");
        }

        /// <summary>What the player printed while the run was lost.</summary>
        static string Lost(Game game)
        {
            var printed = new System.Text.StringBuilder();
            for (int i = 0; i < 8 && !game.States().EndsWith("LoseState"); i++) printed.Append(game.Drop(i % 2 == 0 ? 480 : -480, 7));
            return printed.ToString();
        }

        [Fact]
        public void InterstitialIsOfferedAtTheEndOfARunOnceItsConditionsAllow()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            game.Drop();
            Assert.DoesNotContain("* ad shown: interstitial", Lost(game));
            game.Do("tap 0 0", "wait 30");
            game.StartRun();
            game.Drop();
            Assert.Contains("* ad shown: interstitial", Lost(game));
        }

        /// <summary>Three landed shapes, then misses until the continue offer shows; returns the tower's count before the lost shape.</summary>
        static int ReachContinueOffer(Game game)
        {
            game.StartRun();
            for (int i = 0; i < 3; i++) game.Drop();
            dynamic tower = Game.Field(game.Static("PlayState", "GetInstance"), "allObjects");
            int landed = 0;
            for (int i = 0; i < 8 && game.States() == "PlayState"; i++)
            {
                landed = tower.Count;
                game.Drop(i % 2 == 0 ? 480 : -480, 1);
                for (int k = 0; k < 12 && game.States() == "PlayState"; k++) game.Do("wait 0.5");
            }
            Assert.Equal("PlayState > ContinueForAdsState", game.States());
            return landed;
        }

        [Fact]
        public void ContinueOfferAfterThreeLandedShapesGoesOnWithTheAdOrEndsWhenClosed()
        {
            using var game = new Game(Game.AfterFirstGame());
            int landed = ReachContinueOffer(game);
            dynamic tower = Game.Field(game.Static("PlayState", "GetInstance"), "allObjects");
            Assert.Contains("* ad shown: rewarded video", game.Do("tap 0 0", "wait 1"));
            Assert.Equal("PlayState", game.States());
            // The lost shape is gone; the revive drops a bonus balk on the tower.
            Assert.Equal(landed + 1, (int)tower.Count);
            Assert.StartsWith("bonus_balk", (string)tower[landed].name);
            game.Do("wait 2");
            game.Miss();
            Assert.Equal("PlayState > LoseState", game.States());
        }

        [Fact]
        public void ContinueAdClosedBeforeItsEndLosesTheRun()
        {
            using var game = new Game(Game.AfterFirstGame());
            ReachContinueOffer(game);
            game.Type("MoPub").GetMethod("CloseNextRewardedVideoEarly").Invoke(null, null);
            Assert.Contains("* ad shown: rewarded video, closed before the end", game.Do("tap 0 0", "wait 5"));
            Assert.Equal("PlayState > LoseState", game.States());
        }

        [Fact]
        public void LoseScreenAdDoublesTheRunsCoins()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.StartRun();
            while ((int)Game.Field(game.Static("PlayState", "GetInstance"), "goalsReachedCounter") == 0) game.Drop();
            Lose(game);
            int coins = game.Data.GetCoins();
            var screen = game.Do("screen");
            int made = int.Parse(screen.Substring(screen.IndexOf("rewardValueText: +") + 18).Split('\n')[0]);
            game.Do("tap doubleRewardButton", "wait 1");
            Assert.Equal(coins + made, (int)game.Data.GetCoins());
        }

        [Fact]
        public void CoinsShopShowsPricesAsksTheStoreAndPaysForAnAd()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.Data.AddCoins(100);
            game.Do("tap buttonStarsShop", "wait 1");
            Assert.Equal("CoinsShopState", game.States());
            var screen = game.Do("screen");
            Assert.Contains("price1: $0.99", screen);
            Assert.Contains("price4: $9.99", screen);
            var printed = game.Do("tap button2", "wait 0.5");
            Assert.Contains("* purchase asked for: com.garlarix.starspack2", printed);
            Assert.Contains("* the store answers: not paid", printed);
            Assert.Equal(100, (int)game.Data.GetCoins());
            PayNext(game);
            game.Do("tap button2", "wait 0.5");
            Assert.Equal(1200, (int)game.Data.GetCoins());
            Assert.Contains("* ad shown: rewarded video", game.Do("tap ads", "wait 1"));
            Assert.Equal(1220, (int)game.Data.GetCoins());
        }

        [Fact]
        public void RemoveAdsIsUnpaidUntilTheStorePaysThenHidesTheBannerAndTheButtons()
        {
            var folder = Game.AfterFirstGame();
            using (var game = new Game(folder))
            {
                game.Do("tap buttonOptions", "wait 1");
                game.Do("tap buttonNoAds", "wait 0.5");
                Assert.False((bool)game.Static("VoodooSauce", "IsPremium"));
                PayNext(game);
                var printed = game.Do("tap buttonNoAds", "wait 0.5");
                Assert.Contains("* ad hidden: banner", printed);
                Assert.True((bool)game.Static("VoodooSauce", "IsPremium"));
            }
            using var again = new Game(folder);
            Assert.DoesNotContain("ad shown", again.Do("wait 1"));
            again.Do("tap buttonOptions", "wait 1");
            Assert.False((bool)Game.Field(again.Static("DNStateManager", "GetInstance").GetTopState(), "buttonNoAds").gameObject.activeSelf);
        }

        [Fact]
        public void RestorePurchasesOnIPhoneBringsBackRemovedAds()
        {
            using var game = new Game(Game.AfterFirstGame(), beforeStart: g =>
            {
                g.Type("UnityEngine.Application").GetProperty("platform").SetValue(null, Enum.Parse(g.Type("UnityEngine.RuntimePlatform"), "IPhonePlayer"));
                g.Type("UnityEngine.Purchasing.StandInStore").GetMethod("PaidBefore").Invoke(null, new object[] { "com.garlarix.perfecttower.removeads" });
            });
            game.Do("tap buttonOptions", "wait 1");
            Assert.Contains("* the store restores 1 purchase(s)", game.Do("tap buttonIAP", "wait 0.5"));
            Assert.True((bool)game.Static("VoodooSauce", "IsPremium"));
        }

        [Fact]
        public void MenuShowsTheCrossPromotionAndHidesItWhenLeft()
        {
            using var game = new Game(Game.AfterFirstGame(g => g.Data.UnlockAllCharacters()));
            Assert.Contains("* cross promotion shown", game.Do("screen"));
            Assert.Contains("* cross promotion hidden", game.Do("tap 0 0", "wait 1"));
        }

        [Fact]
        public void ForcedCohortTurnsOnItsChange()
        {
            using (var control = new Game(Game.AfterFirstGame()))
            {
                Assert.Equal("Control", (string)control.Static("VoodooSauce", "GetPlayerCohort"));
                Assert.False((bool)control.Type("Constants").GetField("AB_CHALLENGE_WIND").GetValue(null));
            }
            using var game = new Game(Game.AfterFirstGame(), beforeStart: g =>
            {
                var settings = Settings(g);
                Game.Field(settings, "ForcedCohort").index = 3;
            });
            Assert.Equal("challenge_with_wind", (string)game.Static("VoodooSauce", "GetPlayerCohort"));
            Assert.True((bool)game.Type("Constants").GetField("AB_CHALLENGE_WIND").GetValue(null));
        }

        [Theory]
        [InlineData("buttonYes", true)]
        [InlineData("buttonNo", false)]
        public void SecondUpgradeAsksForARating(string answer, bool rated)
        {
            using var game = new Game(Game.AfterFirstGame(g => g.Data.SetUpgradesPurchased(1)));
            game.Data.AddCoins(20);
            game.Do("tap buttonUpgrade", "wait 5");
            for (int i = 0; i < 10 && !game.States().EndsWith("RateState"); i++) game.Do("wait 1");
            Assert.EndsWith("TapToContinueState > RateState", game.States());
            var printed = game.Do("tap " + answer, "wait 1");
            Assert.Equal(rated, printed.Contains("* URL opened: https://play.google.com/store/apps/details?id=com.garlarix.perfecttower"));
            Assert.Equal(!rated, (bool)game.Data.NeedShowRate());
            Assert.EndsWith("TapToContinueState", game.States());
        }

        [Fact]
        public void InterstitialConditionsWaitBeforeTheFirstAndBetweenAds()
        {
            using var game = new Game(start: false);
            var frame = game.Type("UnityEngine.EngineLoop").GetMethod("Frame");
            void Pass(float seconds) { for (int i = 0; i < seconds * 10; i++) frame.Invoke(null, new object[] { 0.1f }); }
            dynamic conditions = Activator.CreateInstance(game.Type("FenvaZo.InterstitialAdDisplayConditions"), 10, 20, 2);
            bool Met() => (bool)conditions.GetType().GetMethod("AreConditionsMet").Invoke(conditions, null);
            void Call(string method, params object[] args) => conditions.GetType().GetMethod(method).Invoke(conditions, args);

            Pass(9);
            Assert.False(Met());
            Pass(1.5f);
            Assert.True(Met());
            Call("InterstitialDisplayed");
            Assert.False(Met());
            Call("GamePlayed");
            Assert.False(Met());
            Call("GamePlayed");
            Assert.True(Met());
            Call("RewardedVideoDisplayed", true);
            Assert.False(Met());
            Pass(20.5f);
            Assert.True(Met());
        }

        [Fact]
        public void StoreListenerReplaysPurchasesAskedForBeforeItsStoreStarted()
        {
            using var game = new Game(Game.AfterFirstGame());
            var type = game.Type("FenvaZo.StoreListener");
            var listener = Activator.CreateInstance(type, true);
            void Buy(string id) => type.GetMethod("BuyProduct", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(listener, new object[] { id });
            Assert.DoesNotContain("purchase asked for", game.Do("screen"));
            Buy("com.garlarix.starspack1");
            Buy("com.garlarix.starspack3");
            Buy("com.garlarix.starspack1");
            var settings = Settings(game);
            var output = new System.IO.StringWriter();
            var log = game.Type("UnityEngine.StandIn").GetEvent("Notice");
            Action<string> record = text => output.WriteLine(text);
            log.AddEventHandler(null, record);
            type.GetMethod("Init", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(listener, new[] { Game.Field(settings, "Products") });
            var asked = output.ToString().Split('\n');
            Assert.Equal(new[] { "com.garlarix.starspack1", "com.garlarix.starspack3", "com.garlarix.starspack1" },
                Array.FindAll(asked, l => l.StartsWith("purchase asked for: ")).Select(l => l.Substring(20).Trim()));
            output.GetStringBuilder().Clear();
            Buy("com.garlarix.starspack2");
            Assert.Single(Array.FindAll(output.ToString().Split('\n'), l => l.StartsWith("purchase asked for: ")));
        }
    }
}
