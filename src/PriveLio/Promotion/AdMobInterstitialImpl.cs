/*
 * Drives one InterstitialAd through a Status value that gates the calls: Load runs only in Init
 * and Show only in Loaded. The load and close callbacks sit in admanagerCallback, so each result
 * reaches whoever set that callback last. A closed ad goes back to Init and loads again at once,
 * and a failed load tries again 30 seconds later, so the caller never has to reload. Destroy sets
 * None, which Load and IsLoadable both reject until Initialize runs again.
 */
using System;
using GoogleMobileAds.Api;
using PriveLio.Diagnostics;

namespace PriveLio.Promotion
{
    // Interstitial backed by an InterstitialAd. Status runs Init, Loading, Loaded, Show and back to Init on close;
    // a failed load is retried 30 seconds later.
    public class AdMobInterstitialImpl : Interstitial
    {
        readonly string key;
        readonly string[] placementID;
        InterstitialAd admob;
        Status status;
        Action onShown;

        public AdMobInterstitialImpl(string key, string[] pID)
        {
            this.key = key;
            placementID = pID;
            // Initializing in the constructor leaves a new instance in Init, ready for Load.
            Initialize();
        }

        public override bool IsLoadedImpl() { return status == Status.Loaded; }

        public override bool IsLoadableImpl() { return status == Status.Init; }

        public override void Initialize()
        {
            if (admob != null)
                return;
            admob = new InterstitialAd(key);
            admob.OnAdLoaded += OnAdLoaded;
            admob.OnAdFailedToLoad += OnAdFailedToLoad;
            admob.OnAdOpening += OnAdOpening;
            admob.OnAdClosed += OnAdClosed;
            status = Status.Init;
            Debugger.Log("AdMobInterstitialImpl] Initialize " + key + " placements " + string.Join(",", placementID ?? new string[0]));
        }

        public override void Load(Action<bool> onLoaded = null)
        {
            if (status != Status.Init)
            {
                Platform.SafeCallback(onLoaded, false);
                return;
            }
            if (onLoaded != null)
                admanagerCallback.OnAdLoad = onLoaded;
            status = Status.Loading;
            admob.LoadAd(new AdRequest.Builder().AddExtra("npa", Platform.IsEU() && !Platform.IsTargetingAdsAgreed ? "1" : "0").Build());
        }

        public override void Show(string zone, Action onShown, Action<bool> onClosed)
        {
            // When nothing is loaded, the close callback gets false at once and onShown is never
            // called.
            if (!IsLoaded)
            {
                Platform.SafeCallback(onClosed, false);
                return;
            }
            this.onShown = onShown;
            admanagerCallback.OnAdClosed = onClosed;
            status = Status.Show;
            admob.Show();
        }

        public override void Destroy()
        {
            if (admob == null)
                return;
            admob.OnAdLoaded -= OnAdLoaded;
            admob.OnAdFailedToLoad -= OnAdFailedToLoad;
            admob.OnAdOpening -= OnAdOpening;
            admob.OnAdClosed -= OnAdClosed;
            admob.Destroy();
            admob = null;
            status = Status.None;
        }

        void OnAdLoaded(object sender, EventArgs args)
        {
            status = Status.Loaded;
            Platform.SafeCallback(admanagerCallback.OnAdLoad, true);
        }

        void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debugger.Log("AdMobInterstitialImpl] OnAdFailedToLoad : " + args.Message);
            status = Status.Init;
            Platform.SafeCallback(admanagerCallback.OnAdLoad, false);
            // The retry checks admob because Destroy may run during the 30 seconds. It passes no
            // callback, so the listener stored earlier hears the result.
            TaskManager.DoSecondsAfter(() => { if (admob != null) Load(); }, 30);
        }

        void OnAdOpening(object sender, EventArgs args)
        {
            TaskManager.ExecuteOnMainThread(() => { if (onShown != null) onShown(); });
        }

        void OnAdClosed(object sender, EventArgs args)
        {
            TaskManager.ExecuteOnMainThread(() =>
            {
                // Status must be Init before the Load at the end, or Load would reject the call.
                status = Status.Init;
                Action<bool> closed = admanagerCallback.OnAdClosed;
                // The callback is cleared before it runs, so a callback that shows another ad at
                // once keeps the close listener that Show sets for it.
                admanagerCallback.OnAdClosed = null;
                Platform.SafeCallback(closed, true);
                Load();
            });
        }
    }
}
