// Stand-in for the app's Android activity (the Java side behind AndroidJavaObject "currentActivity"): sign-in
// answers a stand-in user, Alipay auth answers an auth code of that user, payment answers unpaid, each through
// UnitySendMessage to the SDK object, as the Java side does. Registered as the default answers of AndroidPhone;
// only a test's own call may change them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Phone
    {
        public const string SdkObject = "Game-SDK";
        public static string UserId = "qa1";
        public static string DeviceId = "standin-android-id";

        static Phone()
        {
            AndroidPhone.Answers["WeixinLogin"] = a => Answer("OnLoginCallback", "{\"platform\":\"weixin\",\"openid\":\"" + UserId + "\",\"access_token\":\"wx-" + UserId + "\",\"androidId\":\"" + DeviceId + "\"}");
            AndroidPhone.Answers["QuickLogin"] = a => Answer("OnLoginCallback", "{\"platform\":\"quicksdk\",\"userid\":\"" + UserId + "\",\"access_token\":\"qs-" + UserId + "\",\"androidId\":\"" + DeviceId + "\"}");
            foreach (string pay in new[] { "QuicksdkPay", "HfPay" })
                AndroidPhone.Answers[pay] = a => Answer("OnPayCallBack", "{\"errmsg\":\"unpaid\"}");
            AndroidPhone.Answers["GetAndroidId"] = a => DeviceId;
            AndroidPhone.Answers["auth"] = a => Answer("OnAlipayAuthCallBack", "{\"authCode\":\"auth-" + UserId + "\"}");
        }

        // Touching this makes sure the default answers are registered.
        public static void Install() { }

        static object Answer(string method, string json)
        {
            AndroidPhone.UnitySendMessage(SdkObject, method, json);
            return null;
        }
    }
}
