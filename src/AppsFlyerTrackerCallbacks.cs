/*
 * Receives AppsFlyer results as public methods taking strings and turns them into app state and
 * analytics events. Conversion data sets AppsFlyerManager.CampaignName. The receipt and billing
 * results log a success or fail event for the pending purchase held in the static PurchaseID and
 * PurchaseItem, then clear both. The object survives scene loads, so it stays available for later
 * callbacks.
 */
using UnityEngine;
using System;  
using System.Collections.Generic;
using JsonFx.Json;
using PriveLio;
using PriveLio.Diagnostics;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    private static string purchase_id = "";
    private static string purchase_item = "";

	public UnityEngine.UI.Text callbacks;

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

	void Awake () {
		DontDestroyOnLoad(this); // Makes this object persist through the scene
	}
	
	void Start () {
		Debug.Log ("AppsFlyerTrackerCallbacks on Start");
	}
	
	void Update () {
	}
	
	//Events
	public void didReceiveConversionData(string conversionData) {
		
        Debug.Log("AppsFlyerTrackerCallbacks::didReceiveConversionData");
        // The JSON is read as a flat string map. An af_status of Organic yields campaign organic
        // and any other status takes the campaign entry; a missing key throws
        // KeyNotFoundException.
        Dictionary<string, string>    conversion_data = JsonReader.Deserialize(conversionData, typeof(Dictionary<string, string>)) as Dictionary<string, string>;
        if( string.Equals(conversion_data["af_status"], "Organic") )
        {
            AppsFlyerManager.CampaignName = "organic";
        }
        else
        {
            AppsFlyerManager.CampaignName = conversion_data["campaign"];
        }
    }
	public void didReceiveConversionDataWithError(string error) {
		Debug.Log("AppsFlyerTrackerCallbacks::didRecieveConversionDataWithError");
    }
	public void didFinishValidateReceipt(string validateResult) {
        // An event is logged only when both purchase fields were set beforehand. Either way both
        // are cleared, so the next purchase starts empty.
        if( string.IsNullOrEmpty(PurchaseID) == false && string.IsNullOrEmpty(PurchaseItem) == false )
        {
            DWATTHelper.logEvent("UncleBill.Buy.ValidationApple", PurchaseItem, PurchaseID, "success");
        }
        else
        {
            Debugger.Log("AppsFlyerTrackerCallbacks.didFinishValidateReceipt::dart log failed");
        }

        PurchaseItem = "";
        PurchaseID = "";
    }
    
	public void didFinishValidateReceiptWithError(string error) {
        if( string.IsNullOrEmpty(PurchaseID) == false && string.IsNullOrEmpty(PurchaseItem) == false )
        {
            // The fail event passes the error text as an extra argument.
            DWATTHelper.logEvent("UncleBill.Buy.ValidationApple", PurchaseItem, PurchaseID, "fail", error);
        }
        else
        {
            Debugger.Log("AppsFlyerTrackerCallbacks.didFinishValidateReceiptWithError::dart log failed");
        }

        PurchaseItem = "";
        PurchaseID = "";
    }

	public void onAppOpenAttribution(string validateResult) {
	}
	public void onAppOpenAttributionFailure(string error){
	}

    public void onInAppBillingSuccess()
    {
        // Google billing results log under ValidationGoogle, while Apple receipt results use
        // ValidationApple; the success, fail and clearing logic is the same.
        if( string.IsNullOrEmpty(PurchaseID) == false && string.IsNullOrEmpty(PurchaseItem) == false )
        {
            DWATTHelper.logEvent("UncleBill.Buy.ValidationGoogle", PurchaseItem, PurchaseID, "success");
        }
        else
        {
            Debugger.Log("AppsFlyerTrackerCallbacks.onInAppBillingSuccess::dart log failed");
        }

        PurchaseItem = "";
        PurchaseID = "";
    }

    public void onInAppBillingFailure(string error) 
    {
        if( string.IsNullOrEmpty(PurchaseID) == false && string.IsNullOrEmpty(PurchaseItem) == false )
        {
            DWATTHelper.logEvent("UncleBill.Buy.ValidationGoogle", PurchaseItem, PurchaseID, "fail", error);
        }
        else
        {
            Debugger.Log("AppsFlyerTrackerCallbacks.onInAppBillingFailure::dart log failed");
        }


        PurchaseItem = "";
        PurchaseID = "";
    }

	//User invite callbacks
	public void onInviteLinkGenerated(string link) {
		printCallback("AppsFlyerTrackerCallbacks:: generated userInviteLink " + link);
	}

	//Helpers
	private void printCallback(string str) {
        // callbacks must be assigned in the inspector; if it is unset, this append throws.
        this.callbacks.text += (str + "\n");
	}
}
