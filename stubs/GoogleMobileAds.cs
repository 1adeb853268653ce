// Stand-in for the Google Mobile Ads plug-in: no ad service is asked. An ad loads at once, and
// Show counts the showing for the host and closes the ad at once. live counts the ads not destroyed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class InterstitialAd
    {
        public static int shown, live;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { live++; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() => loaded;

        public void Destroy() { live--; }

        public void Show()
        {
            shown++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
