/*
 * Base type for interstitial ads. Create builds an AdMob-backed instance and gives it a fresh
 * callback listener, and IsLoaded and IsLoadable forward to virtual Impl methods. Each remaining
 * virtual asserts unless a subclass overrides it.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using PriveLio.Diagnostics;



namespace PriveLio.Promotion
{
    /// <summary>
    /// directly interact with interstitial ad
    /// </summary>
    public class Interstitial
    {
        
        public AdManager.AdType AdType = AdManager.AdType.INTERSTITIAL;
        /// <summary>
        /// Create assigns a new listener after construction, overwriting any listener a subclass
        /// constructor set.
        /// </summary>
        protected AdManagerCallbackListener admanagerCallback;
		// N/A, Init, Loading, Loaded, Show
		protected enum Status
		{
			/// <summary>
			/// Declared in lifecycle order, so the underlying values run from None as 0 to Show as
			/// 4 and can be compared with &lt; or &lt;=.
			/// </summary>
			None,
			Init,
			Loading,
			Loaded,
			Show,
		}

        public bool IsLoaded { get { return IsLoadedImpl(); } }
        public bool IsLoadable { get { return IsLoadableImpl(); } }
        /// <summary>
        /// generate an object..new keyword is no good, big mistake
        /// </summary>
        /// <param name="stype"></param>
        /// <param name="key1"></param>
        /// <returns></returns>
        public static Interstitial Create(string stype, string key1, string[] pID)
        {            
            // stype does not choose the class: Create always builds an AdMobInterstitialImpl, and
            // stype appears only in the assert message.
            Interstitial ad = new AdMobInterstitialImpl(key1, pID);
            Debugger.Assert(ad != null, "Interstitial.Create Fail : UnknownType " + stype);
            ad.admanagerCallback = new AdManagerCallbackListener();
            return ad;
        }

        public virtual bool IsLoadedImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.IsLoadedImpl(). You have to override this method.");
            return false;
        }

        public virtual bool IsLoadableImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.IsLoadableImpl(). You have to override this method.");
            return false;
        }

        public virtual void Initialize()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.Initialize(). You have to override this method");
        }

        public virtual void Load(Action<bool> onLoaded = null)
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.Load(). You have to override this method");
        }

        public virtual void Show(string zone,  Action onShown, Action<bool> onClosed)
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.Show(). You have to override this method");
        }

        public virtual void Destroy()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Interstitial.Destroy(). You have to override this metdho");            
        }                        
    }//class


}
