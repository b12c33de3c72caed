using System;

namespace PriveLio.Promotion
{
    // The AdManager's callbacks held by one ad instance: load result, reward result, close result.
    public class AdManagerCallbackListener
    {
        public Action<bool> OnAdLoad;
        public Action<bool> OnRewarded;
        public Action<bool> OnAdClosed;
    }
}
