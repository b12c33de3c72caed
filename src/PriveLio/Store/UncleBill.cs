/*
 * Reaches the Android activity through the UnityPlayer class on each call and invokes its Billing
 * methods by name. PrepareToOpen starts billing once per run with the configured store type.
 * AskForBuy and RestoreAllPurchases answer their callbacks on the next frame rather than inside
 * the call.
 */
using System;
using UnityEngine;
using PriveLio.Diagnostics;

namespace PriveLio.Store
{
    // The in-app store. Payment belongs to the phone: each request goes to the Java side, which pays nothing here,
    // so a purchase always answers unpaid and a restore finds nothing.
    public static class UncleBill
    {
        static bool prepared;

        static AndroidJavaObject Activity
        {
            // Each read fetches a new Java handle; the activity isn't cached.
            get { return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); }
        }

        public static void PrepareToOpen(Action<bool> callback)
        {
            if (!prepared)
            {
                Activity.Call("BillingInit", Context.BMPlatform.storeType.ToString());
                prepared = true;
            }
            Platform.SafeCallback(callback, prepared);
        }

        public static void AskForBuy(string priceID, bool consumable, Action<bool> callback)
        {
            Debugger.Log("UncleBill.AskForBuy " + priceID);
            string answer = Activity.Call<string>("BillingPurchase", priceID, consumable);
            Debugger.Log("UncleBill.Buy unpaid : " + priceID + " " + answer);
            // The Java answer is only logged; whatever it says, the callback gets false.
            TaskManager.DoNextFrame(() => Platform.SafeCallback(callback, false));
        }

        public static void RestoreAllPurchases(Action<string[]> callback)
        {
            Activity.Call("BillingRestore");
            // The callback gets a null array rather than an empty one, so callers must handle
            // null.
            TaskManager.DoNextFrame(() => Platform.SafeCallback(callback, (string[])null));
        }

        public static void OpenStore(Action<bool> callback)
        {
            // Reports true as soon as the market URI is opened, without knowing whether any app
            // took it.
            Application.OpenURL("market://details?id=" + NativeInterface.GetBundleIdentifier());
            Platform.SafeCallback(callback, true);
        }
    }
}
