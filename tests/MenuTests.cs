/*
 * Checks that the challenges button passes through a transition state and a ShadeOutState over the
 * list before SelectChallengeState stands alone, sampling the stack at 0.1, 0.3 and 0.6 s.
 */
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void ChallengesButtonFadesThroughToTheChallengesScreen()
        {
            using var game = new Game(Game.AfterFirstGame());
            game.Do("tap buttonChallenges", "wait 0.1");
            Assert.Equal("PlayState > MainMenuState > MainMenuToChallengesTransitionState", game.States());
            game.Do("wait 0.2");
            Assert.Equal("SelectChallengeState > ShadeOutState", game.States());
            game.Do("wait 0.3");
            Assert.Equal("SelectChallengeState", game.States());
        }
    }
}
