/*
 * Holds static references to the ad, store and attribution services. It also resolves, on the
 * first read of BMPlatform, the PlatformContext that names the app and its store type.
 */
using UnityEngine;

namespace PriveLio
{
    // The kit's shared services: each sets itself here when it wakes.
    public static class Context
    {
        public static AdManager AdManager;
        public static UncleBillContext UncleBill;
        public static AppsFlyerManager AppsFlyerHelper;

        static PlatformContext platform;

        // Read from the Resources asset "PlatformContext"; without one, from the application's own identity.
        public static PlatformContext BMPlatform
        {
            get
            {
                if (platform == null)
                {
                    platform = Resources.Load<PlatformContext>("PlatformContext");
                    if (platform == null)
                    {
                        // The fallback is cached in platform like a loaded asset, so later reads
                        // don't try the Resources load again. Its storeType keeps the default,
                        // GoogleStore.
                        platform = ScriptableObject.CreateInstance<PlatformContext>();
                        platform.appID = Application.identifier;
                        platform.appDisplayName = Application.productName;
                    }
                }
                return platform;
            }
        }
    }

    public class PlatformContext : ScriptableObject
    {
        public enum StoreType
        {
            GoogleStore,
            AppleAppStore
        }

        public string appID;
        public string appDisplayName;
        public StoreType storeType = StoreType.GoogleStore;
    }
}
