/*
 * Keeps campaign and purchase values in static properties shared across the app. On Awake, only
 * outside the EU or once GDPR consent exists, it registers itself as the platform's AppsFlyer
 * helper and creates an object carrying AppsFlyerTrackerCallbacks. TrackingONOFF switches
 * AppsFlyer tracking and, when turning it on with no helper registered, initializes first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerManager : MonoBehaviour
{
    private static string campaign_name = "none";
    private static string purchase_id = "";
    private static string purchase_item = "";

    private bool _isInitialized = false;

    //==
    //== user must provide these 2 parameters!!!
    //==
    public string      AppKey;
    public string      AppID;

    public static string CampaignName
    {
        get { return campaign_name; }
        set { campaign_name = value; }
    }

    public static string PurchaseID
    {
        get { return purchase_id; }
        set { purchase_id = value; }
    }

    public static string PurchaseItem
    {
        get { return purchase_item; }
        set { purchase_item = value; }
    }

    public bool IsInitialized { get; set; }

    public void Awake()
    {
        if (!PriveLio.Platform.IsEU() || PriveLio.Platform.IsGDPRAgreed)
        {
            if (_isInitialized == false)
                Initialize();
        }
    }

    public void Initialize()
    {
        Debug.Log("AppsFlyer::Initialize()");
        PriveLio.Context.AppsFlyerHelper = this;

        // Each Initialize call creates another callbacks object. Awake guards with _isInitialized,
        // but TrackingONOFF checks only the helper reference.
        GameObject callbacksObject = new GameObject();
        callbacksObject.name = "AppsFlyerTrackerCallbacks";
        callbacksObject.AddComponent<AppsFlyerTrackerCallbacks>();

        _isInitialized = true;
    }

    public void TrackingONOFF(bool turnOff)
    {
        if (turnOff == false)
        {
            if (PriveLio.Context.AppsFlyerHelper == null)
            {
                Initialize();
            }
            Debug.Log("AppsFlyer on");
            // stopTracking receives turnOff unchanged, so false resumes tracking and true stops
            // it.
            AppsFlyer.stopTracking(turnOff);
        }
        else
        {
            Debug.Log("AppsFlyer off");
            AppsFlyer.stopTracking(turnOff);
        }
    }

    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
    {
    }
}
