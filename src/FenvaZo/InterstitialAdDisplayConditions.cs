using UnityEngine;

namespace FenvaZo
{
    /// <summary>
    /// Decides when an interstitial may show: not before a delay after the start, and after that
    /// only once a delay has passed OR a number of games were played since the last full-screen
    /// ad (an interstitial or a rewarded video). Times are game seconds.
    /// </summary>
    internal class InterstitialAdDisplayConditions
    {
        private readonly int _delayBeforeFirst;
        private readonly int _delayBetween;
        private readonly int _maxGamesBetween;
        private readonly float _startTime;
        private float _lastAdTime;
        private bool _adShown;
        private int _gamesSinceLastAd;

        public InterstitialAdDisplayConditions() : this(30, 30, 3)
        {
        }

        public InterstitialAdDisplayConditions(int delayBeforeFirst, int delayBetween, int maxGamesBetween)
        {
            _delayBeforeFirst = delayBeforeFirst;
            _delayBetween = delayBetween;
            _maxGamesBetween = maxGamesBetween;
            _startTime = Time.time;
        }

        public bool AreConditionsMet()
        {
            if (!_adShown)
                return Time.time - _startTime >= _delayBeforeFirst;
            return Time.time - _lastAdTime >= _delayBetween || _gamesSinceLastAd >= _maxGamesBetween;
        }

        public void InterstitialDisplayed()
        {
            OnAdShown();
        }

        public void RewardedVideoDisplayed(bool completed)
        {
            OnAdShown();
        }

        public void GamePlayed()
        {
            _gamesSinceLastAd++;
        }

        private void OnAdShown()
        {
            _adShown = true;
            _lastAdTime = Time.time;
            _gamesSinceLastAd = 0;
        }

        public override string ToString()
        {
            return _delayBeforeFirst + "s before the first, then " + _delayBetween + "s or " + _maxGamesBetween + " games between two";
        }
    }
}
