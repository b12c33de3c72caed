/*
 * Base type for rewarded video ads. Create builds an AdMob-backed instance, and the IsLoaded,
 * IsLoadable and IsAvailable properties forward to virtual Impl methods. Every base virtual
 * asserts when it is not overridden. Subclasses share the nested Status enum and the protected
 * callback listener.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using PriveLio.Diagnostics;


namespace PriveLio.Promotion
{
    public class Video
    {
        protected enum Status
        {
            /// <summary>
            /// Kept in lifecycle order: AdMobVideoImpl.IsLoadableImpl relies on None and Init
            /// sorting below Loading, Loaded and Show.
            /// </summary>
            None,
            Init,
            Loading,
            Loaded,
            Show,
        }
        /// <summary>
        /// Create sets this to the primary key it was given, not to a zone name.
        /// </summary>
        public string zoneId;      
        public bool IsLoaded { get { return IsLoadedImpl(); } }
        public bool IsLoadable { get { return IsLoadableImpl(); } }
		public bool IsAvailable { get { return IsAvailableImpl(); } }

		protected AdManagerCallbackListener admanagerCallback;


        /// <summary>
        /// create the ad object
        /// </summary>
        /// <param name="stype"></param>
        /// <param name="key1"></param>
        /// <param name="pID"></param>
        /// <returns> return Video ad object derived from Admob </returns>
        public static Video Create(string stype, string key1, string[] pID )
        {            
            // stype becomes the new instance's network name in config; the class built is always
            // AdMobVideoImpl.
            Video ad = new AdMobVideoImpl(stype, key1, pID);
            Debugger.Assert(ad != null, "Video.Create Fail : UnknownType " + stype);
            if (ad != null)
            {
                ad.zoneId = key1;
                // Logged only when construction returned an object; the id and the network name
                // are both part of the message.
                Debugger.Log(stype+":"+key1 + "] Video.Create Done");
            }
            return ad;
        }

        /// <summary>
        ///  destroy ad
        /// </summary>
        public virtual void Destroy()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.Destroy(). You have to override this method.");
        }

        /// <summary>
        /// is ad load success
        /// </summary>
        /// <returns></returns>
        public virtual bool IsLoadedImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.IsLoaded(). You have to override this method.");
            return false;
        }
        /// <summary>
        /// is ad loadable
        /// </summary>
        /// <returns></returns>
        public virtual bool IsLoadableImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.IsLoadable(). You have to override this method");
            return false;
        }
        /// <summary>
        /// initialize video ad
        /// </summary>
        public virtual void Initialize()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.Initialize(). You have to override this method.");
        }

        /// <summary>
        /// load video ad
        /// </summary>
        public virtual void Load(Action<bool> onLoaded = null)
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.Load(). You have to override this method.");
        }

        /// <summary>
        /// show ad on zone
        /// </summary>
        public virtual void Show(string zone, Action<bool> onClosed)
        {
            Debugger.Assert(false, "PriveLio.Promotion.Video.Show(). You have to override this method.");
        }

		public virtual bool IsAvailableImpl()
		{
			Debugger.Assert(false, "PriveLio.Promotion.Video.IsAvailable(). You have to override this method.");
			return false;
		}

        /// <summary>
        /// VIDEO unless reassigned; AdMobVideoImpl passes it to every analytics event it logs.
        /// </summary>
        public AdManager.AdType AdType = AdManager.AdType.VIDEO;
    }

}
