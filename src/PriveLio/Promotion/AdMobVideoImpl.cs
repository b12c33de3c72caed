/*
 * Wraps a Google Mobile Ads rewarded video as a Video. The constructor calls Initialize, which
 * creates the ad object, subscribes the handlers and sets status to Init. Load requests an ad only
 * from Init. OnAdLoaded then moves status to Loaded, a failed load retries after 30 seconds, and
 * Show moves status to Show and pauses audio. During a showing, OnAdRewarded and
 * OnAdLeavingApplication set flags. OnAdClosed reads them on the main thread to log the outcome,
 * pay the stored reward callback, restore audio and start the next load. Callbacks to the ad
 * manager persist between calls in admanagerCallback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PriveLio.Scheduling;
using GoogleMobileAds.Api;
using PriveLio.Diagnostics;

namespace PriveLio.Promotion
{
	public class AdMobVideoImpl : Video {
        // reference to mobile ad instance to use inside this class.
		RewardBasedVideoAd admob;            
		/// <summary>
		/// Time of the last Show call, in seconds since startup; OnAdOpening subtracts it to log
		/// how long the ad took to open.
		/// </summary>
		float showInvokeTime;
		string videoKey;
        
		string[] placementID ;
		/// <summary>
		/// Network name sent with the analytics events; it stays null until the first OnAdLoaded
		/// sets it.
		/// </summary>
		string networkAdapterName;
        string networkInConfig;
        string targetZone;
		/// <summary>
		/// Set during a showing by OnAdLeavingApplication and OnAdRewarded; OnAdClosed reads both,
		/// then clears them for the next showing.
		/// </summary>
		bool didClicked;
        bool isCompleteShow;
		bool alBak;
		/// <summary>
		/// Lifecycle state from Video.Status that Load, IsLoadedImpl and IsLoadableImpl compare
		/// against; IsLoadableImpl relies on the declared order None, Init, Loading, Loaded, Show.
		/// </summary>
		Status status;

        /// <summary>
        ///  construter 
        /// </summary>
        /// <param name="network">network name in config</param>
        /// <param name="key">priamry key for ad mediation</param>
        public AdMobVideoImpl(string network, string key) 
		{
			this.videoKey = key;
			this.placementID = new string[]{"none"};
            this.networkInConfig = network;
            this.admanagerCallback = new AdManagerCallbackListener();
            // Initialize runs last, so a new instance starts in Init and can be loaded straight
            // away.
            Initialize();
        }

        /// <summary>
        /// constructor with placement ids
        /// </summary>
        /// <param name="network"></param>
        /// <param name="key"></param>
        /// <param name="pID"></param>
        public AdMobVideoImpl(string network, string key,  string[] pID) {
			this.videoKey = key;
			this.placementID = pID;
            this.networkInConfig = network;
            this.admanagerCallback = new AdManagerCallbackListener();
            Initialize();
        }

        /// <summary>
        /// Creates the ad object and subscribes its handlers; the video may then load.
        /// </summary>
        public override void Initialize()
        {
            // Each call creates a fresh ad object; Destroy removes the same seven handlers, so the
            // two lists must stay in step.
            admob = new RewardBasedVideoAd();
            admob.OnAdLoaded += this.OnAdLoaded;
            admob.OnAdFailedToLoad += this.OnAdFailedToLoad;
            admob.OnAdOpening += this.OnAdOpening;
            admob.OnAdClosed += this.OnAdClosed;
            admob.OnAdLeavingApplication += this.OnAdLeavingApplication;
            admob.OnAdRewarded += this.OnAdRewarded;
            admob.OnAdCompleted += this.OnRewardedVideoCompleted;
            status = Status.Init;
        }

        /// <summary>
        ///   check loaded
        /// </summary>
        /// <returns></returns>
        public override bool IsLoadedImpl()
        {
            Debugger.Log("AdMobVideoImpl] IsLoaded()");
            return status == Status.Loaded;
        }

        /// <summary>
        ///   check loadable
        /// </summary>
        /// <returns></returns>
        public override bool IsLoadableImpl()
        {
            Debugger.Log("AdMobVideoImpl] IsLoadable()");
            // True only for None and Init. For example, Loaded has the underlying value 3, which
            // is above Init's 1, so this gives false.
            return status <= Status.Init;
        }

        /// <summary>
        /// Destroy this ad object, every variable inside this class is destructed
        /// </summary>
        public override void Destroy() 
		{
            Debugger.Log ("AdMobVideoImpl] Destroy()");
			// A second Destroy finds admob null and returns early without touching any handlers.
			if (admob == null) {
                Debugger.Log ("AdMobVideoImpl] Destroy() : admob instance is null");
				return;
			}

			admob.OnAdLoaded 					-= this.OnAdLoaded;
			admob.OnAdFailedToLoad 				-= this.OnAdFailedToLoad;
			admob.OnAdOpening 					-= this.OnAdOpening;
			admob.OnAdClosed 					-= this.OnAdClosed;
			admob.OnAdLeavingApplication 		-= this.OnAdLeavingApplication;
			admob.OnAdRewarded 					-= this.OnAdRewarded;
			admob.OnAdCompleted 				-= this.OnRewardedVideoCompleted;
			admob = null;
		}

		public override bool IsAvailableImpl ()
		{
			// Asks the SDK directly rather than the status field, so the answer can differ from
			// IsLoaded, for example while status is Show.
			return admob.IsLoaded();

		}
        /// <summary>
        /// load ad
        /// </summary>
        /// <param name="adManagerLoadCallback"></param>
		public override void Load(Action<bool> adManagerLoadCallback = null) 
		{
            Debugger.Log("AdMobVideoImpl] Load()");
			#region check Load condition
			// Loading starts only from Init; in any other state the caller is told false at once
			// and no request is made.
			if (status != Status.Init) 
			{
                if (adManagerLoadCallback != null)
                {
                    adManagerLoadCallback(false);
                }
                return;
			}

            Debugger.Assert(admob != null, "AdMobVideoImpl] Load() : admob is null!!!");
			#endregion
		
			if (admob != null) {
                
                if (adManagerLoadCallback != null)
                {
                    // A null callback leaves the previous one in place, so retries and reloads
                    // started with Load(null) still report to the last caller that passed one.
                    admanagerCallback.OnAdLoad = adManagerLoadCallback;

                }
                // status stays Init until OnAdLoaded or OnAdFailedToLoad fires.
                admob.LoadAd(CreateAdRequest(), this.videoKey);
			}
		}

        /// <summary>
        /// show ad
        /// </summary>
        /// <param name="adManagerRewardedCallback"></param>
        public override void Show(string zone, Action<bool> adManagerRewardedCallback )
        {
            Debugger.Log("AdMobVideoImpl] Video.Show");
            // The chance event is logged before the loaded check, so it also counts calls that end
            // up showing nothing.
            DWATTHelper.logEvent("impression_v3", "chance", zone, networkAdapterName, AdType);
            if (adManagerRewardedCallback != null)
            {
                admanagerCallback.OnRewarded = adManagerRewardedCallback;
            }

            // When no ad is loaded, the close callback receives false, and the reward callback
            // just stored is not invoked on this path.
            if (!IsLoaded)
            {
                if (admanagerCallback.OnAdClosed != null)
                {
                    admanagerCallback.OnAdClosed(false);
                }
                return;
            }
            // keep the original 'AudioListener.pause' value, it is restored on close
            alBak = AudioListener.pause;
            // Show status makes Load refuse new requests until OnAdClosed resets status to Init.
            status = Status.Show;
            AudioListener.pause = true;
            showInvokeTime = Time.realtimeSinceStartup;
            this.targetZone = zone;
            Context.AdManager.VideoAdShown = true;
            admob.Show();
        }

		// Returns an ad request with custom ad targeting.
		protected AdRequest CreateAdRequest() {
			AdRequest.Builder builder = new AdRequest.Builder();
			// In Google Mobile Ads, the npa extra set to "1" requests non-personalized ads. Here
			// it is "1" only for EU users who have not agreed to targeted ads, and "0" for
			// everyone else.
			if (Platform.IsEU()) {
				if (Platform.IsTargetingAdsAgreed) {
					builder.AddExtra("npa", "0");
				} else {
					builder.AddExtra("npa", "1");
				}
			}else {
                // non-eu
                builder.AddExtra("npa", "0");
			}
			return builder.Build();
		}
		#region
		void OnAdLoaded(object sender, EventArgs args)
        {
            Debugger.Log("AdMobVideoImpl] OnAdLoaded");
			// Loaded makes IsLoaded true and blocks further Load calls until the ad has been shown
			// and closed.
			status = Status.Loaded;
			didClicked = false;

            // Example: a config network of "admob" takes the mediation adapter class name from the
            // SDK, or "unknown" when that is null or empty. Any other config name is used as it
            // is.
            if (networkInConfig != "admob")
            {
                networkAdapterName = networkInConfig;
            }
            else
            {
                networkAdapterName = admob.MediationAdapterClassName();
                if (string.IsNullOrEmpty(networkAdapterName))
                {
                    networkAdapterName = "unknown";
                }
			}
            DWATTHelper.logEvent("impression_v3", "loaded", "", networkAdapterName, AdType);
            if (admanagerCallback.OnAdLoad != null)
			{
                admanagerCallback.OnAdLoad(true);
			}
            Debugger.Log("AdMobVideoImpl] adapterName : " + networkAdapterName);

        }

        /// <summary>
        /// callback on ad load fail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
		void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
            Debugger.Log("AdMobVideoImpl] OnAdFailedToLoad");

            if (admanagerCallback.OnAdLoad != null )
            {
                admanagerCallback.OnAdLoad(false);
            }
            
			// After 30 seconds, status is set back to Init first, because Load refuses any other
			// state. Load() passes no callback, so the stored OnAdLoad receives the retry result.
			TaskManager.DoSecondsAfter(()=>
			{
				this.status = Status.Init;
				this.Load();
			}, 30);
            Debugger.Log("AdMobVideoImpl] OnAdFailedToLoad Reason : " + args.Message);
        }

        void OnAdOpening(object sender, EventArgs args)
        {
            Debugger.Log("AdMobVideoImpl] OnAdOpening");
            // The delay is measured from Show: a Show at 100.0 s and an opening at 101.5 s log
            // 1.5.
            DWATTHelper.logEvent("impression_v3", "delay", targetZone, networkAdapterName, AdType, Time.realtimeSinceStartup - showInvokeTime);
			TaskManager.ExecuteOnMainThread(()=>{
				Platform.SetRecoverPoint("rewardvideoads");	
			});
        }

        void OnAdStarted(object sender, EventArgs args)
        {
        }

        void OnAdClosed(object sender, EventArgs args)
        {
            Debugger.Log("AdMobVideoImpl] Video.Close");
			// The close handling runs on the main thread, where the audio state and the callbacks
			// below are touched.
			TaskManager.ExecuteOnMainThread(()=>{
				// isCompleteShow is true only if OnAdRewarded fired during this showing; it
				// decides both success or fail here and the value passed to OnRewarded.
				DWATTHelper.logEvent("impression_v3", (isCompleteShow) ? "success" : "fail",  targetZone, networkAdapterName, AdType);


				if (didClicked) {
                	AppsFlyer.trackRichEvent("af_ad_clicked", (new Dictionary<string, string>() { { "af_ad_type", "rewardvideo" }, { "af_ad_network", networkAdapterName }, { "af_ad_zone","rewardvideo" } }));
            	}

				Scene.Unlock();
                // Status must be Init before the Load(null) at the end, since Load proceeds only
                // from Init.
                status = Status.Init;
                // Restores the pause value saved in Show, so audio that was already paused stays
                // paused.
                AudioListener.pause = alBak;

				if(this.admanagerCallback.OnRewarded != null){
                    admanagerCallback.OnRewarded(this.isCompleteShow);
				}
                // Cleared so that a later Show without a callback cannot pay a previous caller
                // again.
                this.admanagerCallback.OnRewarded = null;
                this.isCompleteShow = false;
                this.didClicked = false;
                // Starts preloading the next video; its result goes to the stored OnAdLoad
                // callback, if one is set.
                this.Load(null);

			});

        }

        void OnAdRewarded(object sender, Reward  args)
        {
            Debugger.Log("AdMobVideoImpl] OnAdRewarded");
            isCompleteShow = true;
        }

        void OnRewardedVideoCompleted(object sender, EventArgs args)
        {
            Debugger.Log("AdMobVideoImpl] OnRewardVideoCompleted");
        }

        void OnAdLeavingApplication(object sender, EventArgs args)
        {
            didClicked = true;
            Debugger.Log("AdMobVideoImpl] OnAdLeavingApplication");
        }
        #endregion
    }
}
