/*
 * Base type for banner ads. The static Create builds an AdMob-backed banner, and the public
 * IsLoaded, IsLoadable and IsVisible properties forward to virtual Impl methods. Every other
 * virtual except Reload asserts when it is not overridden, so a subclass must supply Initialize,
 * Load, Show, Hide, Destroy, the height query and the Impl checks.
 */
using UnityEngine;
using System;
using PriveLio.Diagnostics;

namespace PriveLio.Promotion
{
    /// <summary>
    /// Banner class is a base class for ad manager(inherited by admob class)
    /// </summary>
    public class Banner
    {
        public AdManager.AdType AdType  = AdManager.AdType.BANNER;
        /// <summary>
        /// did it load banner
        /// </summary>
        public bool IsLoaded { get { return IsLoadedImpl(); } }        
        /// <summary>
        ///  is available to load ad
        /// </summary>
        public bool IsLoadable { get { return IsLoadableImpl(); } }                
        /// <summary>
        /// most important method, Banner is created by this method
        /// </summary>
        /// <param name="stype"></param>
        /// <param name="key1"></param>
        /// <param name="bannerOnBottom"></param>
        /// <returns></returns>
        public static Banner Create(string stype, string key1, bool bannerOnBottom = true)
        {

            // stype is passed to the constructor but does not choose the class; Create always
            // builds an AdMobBannerImpl.
            Banner banner = new AdMobBannerImpl(stype, bannerOnBottom, key1);            
            Debugger.Assert(banner != null, "Banner.Create Fail : UnknownType " + stype);
            if (banner != null)
            {
                // The listener and position are set after construction, replacing anything the
                // constructor assigned to these fields.
                banner.admanagerCallback = new AdManagerCallbackListener();
                banner.bannerOnBottom = bannerOnBottom;
                Debugger.Log(banner.GetType().Name + "] Banner.Create");
            }

            return banner;
        }

        /// <summary>
        /// Unlike the other virtuals, the base Reload does nothing and raises no assert.
        /// </summary>
        public virtual void Reload()
        {

        }

        public virtual void Initialize()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Initialize(). You have to override this method.");
        }

        public virtual void Load(Action<bool> callback = null )
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Load(). You have to override this method");
        }

        public virtual int GetBannerHeightInPixel()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.GetBannerHeightInPixel(). You have to override this method");
            // Returns 0 after the assert when a subclass does not override it.
            return 0;
        }

        public virtual void Show()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Show(). You have to override this method");
        }

        public virtual void Destroy()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Destroy(). You have to override this method");
        }

        public virtual void Hide()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.Hide(). You have to override this method");
        }
        /// <summary>
        /// Also passed to the subclass constructor; Create writes it again after construction.
        /// </summary>
        public bool bannerOnBottom = true;
        public AdManagerCallbackListener admanagerCallback;
        public virtual bool IsVisibleImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.IsVisible(). You have to override this method");
            return false;
        }
        public bool IsVisible { get { return IsVisibleImpl(); } }                        
        public virtual bool IsLoadableImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.IsLoadable(). You have to override this method");
            return false;
        }        

        public virtual bool IsLoadedImpl()
        {
            Debugger.Assert(false, "PriveLio.Promotion.Banner.IsLoaded(). You have to override this method");
            return false;
        }

    }
}
