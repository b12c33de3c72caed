/*
 * Wraps one Google Mobile Ads BannerView in the Banner base class's load, show and hide calls.
 * Three flags track it: loading from Load until a load event arrives, loaded after a success, and
 * visible after Show. Load goes through only when a view exists that is neither loading nor
 * loaded, which is why Reload clears loaded before it asks again. Destroy unhooks the events and
 * resets every flag, and then Initialize can build a new view.
 */
using System;
using GoogleMobileAds.Api;
using PriveLio.Diagnostics;

namespace PriveLio.Promotion
{
    // Banner backed by a BannerView, made by Initialize at the top or the bottom of the screen.
    public class AdMobBannerImpl : Banner
    {
        readonly string network;
        readonly string key;
        BannerView view;
        bool loading, loaded, visible;

        public AdMobBannerImpl(string network, bool bottom, string key)
        {
            this.network = network;
            this.key = key;
            bannerOnBottom = bottom;
        }

        public override void Initialize()
        {
            if (view != null)
                return;
            view = new BannerView(key, AdSize.SmartBanner, bannerOnBottom ? AdPosition.Bottom : AdPosition.Top);
            view.OnAdLoaded += OnAdLoaded;
            view.OnAdFailedToLoad += OnAdFailedToLoad;
            Debugger.Log("AdMobBannerImpl] Initialize " + network);
        }

        public override void Load(Action<bool> callback = null)
        {
            if (!IsLoadable)
            {
                Platform.SafeCallback(callback, false);
                return;
            }
            // A null callback keeps the listener stored by an earlier Load, so a Reload reports to
            // whoever asked for the first load.
            if (callback != null)
                admanagerCallback.OnAdLoad = callback;
            loading = true;
            // The npa extra is "1" only for an EU locale without targeting-ads consent. For
            // example, locale ko_KR gives "KR", which is not in the EU list, so it sends "0"
            // whatever the consent.
            view.LoadAd(new AdRequest.Builder().AddExtra("npa", Platform.IsEU() && !Platform.IsTargetingAdsAgreed ? "1" : "0").Build());
        }

        public override void Reload()
        {
            // Skipped while a request is in flight, so that only one LoadAd is outstanding per
            // view.
            if (view != null && !loading)
            {
                loaded = false;
                Load();
            }
        }

        public override int GetBannerHeightInPixel() { return view == null ? 0 : (int)view.GetHeightInPixels(); }

        public override void Show()
        {
            if (view == null)
                return;
            view.Show();
            visible = true;
        }

        public override void Hide()
        {
            if (view == null)
                return;
            view.Hide();
            visible = false;
        }

        public override void Destroy()
        {
            if (view == null)
                return;
            view.OnAdLoaded -= OnAdLoaded;
            view.OnAdFailedToLoad -= OnAdFailedToLoad;
            view.Destroy();
            view = null;
            loading = loaded = visible = false;
        }

        public override bool IsVisibleImpl() { return visible; }

        public override bool IsLoadableImpl() { return view != null && !loading && !loaded; }

        public override bool IsLoadedImpl() { return loaded; }

        void OnAdLoaded(object sender, EventArgs args)
        {
            loading = false;
            loaded = true;
            Platform.SafeCallback(admanagerCallback.OnAdLoad, true);
        }

        void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debugger.Log("AdMobBannerImpl] OnAdFailedToLoad : " + args.Message);
            loading = false;
            // loaded stays false, so IsLoadable holds again and a later Load or Reload can retry.
            // Nothing here retries on its own.
            Platform.SafeCallback(admanagerCallback.OnAdLoad, false);
        }
    }
}
