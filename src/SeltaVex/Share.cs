/*
 * Opens the support FAQ and privacy policy pages in an external browser and adds the platform name
 * as a query parameter. The support link also carries device and app identifiers. A recover point
 * named after the page is set before each URL opens.
 */
using UnityEngine;
using PriveLio;

namespace SeltaVex
{
public static class Share {
    public static void SendFeedback()
    {
        string adid = Profile.ADID;
        string bundleVersion = PriveLio.NativeInterface.GetBundleVersion();
        string os_name = Application.platform + "";
        string appId = Context.BMPlatform.appID.Replace(" ", "");
        string pubid = GetPubId();
        Debug.Log(pubid);
        string param = "?adid=" + adid + "&appid=" + appId + "&app_version=" + bundleVersion + "&os=" + os_name + "&pubid=" + pubid;
        string URL = "http://help.example/faq/" + param;
        Platform.SetRecoverPoint("support");
        Application.OpenURL(URL);
    }

    static string GetPubId()
    {
        string bundleId = PriveLio.NativeInterface.GetBundleIdentifier();
        Debug.Log("bundleId");
        // The publisher segment depends on the bundle id prefix: "com.a.b" yields "a", "kr.co.x.y"
        // yields "x", and any other prefix yields an empty string.
        string[] strSpace = bundleId.Split('.');
        string publishName = "";
        if (strSpace[0] == "kr")
        {
            publishName = strSpace[2];
        }
        else if (strSpace[0] == "com")
        {
            publishName = strSpace[1];
        }

        return publishName;
    }

    static public void ShowPrivacyPolicyNotice()
    {
        string os_name = Application.platform + "";
        string URL = "https://help.example/faq/terms_private?os="+os_name;
        Platform.SetRecoverPoint("privacypolicynotice");
        Application.OpenURL(URL);
    }
}
}
