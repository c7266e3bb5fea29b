// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): the rewarded video. There is no ad
// network: a load with an ad unit id succeeds at once, a load without one fails, and a shown ad plays
// at once to the end and gives its reward.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        // An ad here never leaves the app, so this event is never raised.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                loaded = false;

                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs("No ad unit id: the ad could not be loaded."));
                return;
            }

            loaded = true;

            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }

            // The ad is used up by showing it; a handler may load the next one.
            loaded = false;

            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward("reward", 1));
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class Reward : EventArgs
    {
        public Reward(string type, double amount)
        {
            Type = type;
            Amount = amount;
        }

        public string Type { get; private set; }

        public double Amount { get; private set; }
    }
}
