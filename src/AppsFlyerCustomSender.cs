/*
 * Builds AppsFlyer impression and click URLs from a caller's parameter dictionary and sends them
 * as GET requests from a coroutine. Each send method first overwrites pid, cost model and currency
 * with fixed values and checks that every required key is present. It then uses the app id as the
 * path and appends every other entry as an escaped query pair. The advertising identifier is read
 * once, when the class is first used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PriveLio;
using PriveLio.Diagnostics;

public static class AppsFlyerCustomSender {
	private static string clickURL = "http://app.appsflyer.com/";
	private static string impressionURL = "http://impression.appsflyer.com/";

	private static string pubid = "privelio";
	private static string cost_model = "CPI";
	private static string cost_currency = "USD";

	/// <summary>
	/// The send methods fill in only pid, af_cost_model and af_cost_currency, so the caller must
	/// supply appid, af_siteid, af_ad, af_cost_value and c.
	/// </summary>
	private static List<string> keys = new List<string>(){ "appid", "af_siteid", "af_ad", "pid", "af_cost_model", "af_cost_currency", "af_cost_value", "c"};

	private static string adid = NativeInterface.StaticAdvertiserIdentifier();
	
	/// <summary>
	/// Returns false at the first missing key and logs its name; extra keys pass and are later
	/// appended to the URL.
	/// </summary>
	public static bool ValidateParameters(Dictionary<string, string> param) {
		foreach(string str in keys) {
			if (false == param.ContainsKey(str)) {
				Debug.Log ("AppsFlyerCustomSender.ValidateParameters::paramters are invalid!!! (" + str + ")");
				return false;
			}
		}
		
		return true;
	}
	
	public static void SendCPImpressionEvent(Dictionary<string, string> ps){
		ps ["pid"] = pubid;
		ps ["af_cost_model"] = cost_model;
		ps ["af_cost_currency"] = cost_currency;

		if (false == ValidateParameters (ps)) {
			Debug.Log("AppsFlyerCustomSender.SendCPImpressionEvent::paramters are invalid!!!");

			return;
		}

		string r = "";
		string rl = "";
		
		// An appid that contains any digit is treated as numeric and prefixed, so 12345 becomes
		// id12345?. Otherwise the id is used as is, and the device id is sent as idfa instead of
		// advertising_id.
		bool num = Regex.IsMatch (ps ["appid"], @"\d");
		
		if (num) {
			r += string.Format ("id{0}?", ps ["appid"]);
			rl += "id" + ps ["appid"];
			
			r += "&advertising_id=" + WWW.EscapeURL(adid);
			rl += " advertising_id : " + adid;
		} else {
			r += string.Format ("{0}?", ps ["appid"]);
			rl += ps ["appid"];

			r += "&idfa=" + WWW.EscapeURL(adid);
			rl += " idfa : " + adid;
		}

		// Query order follows dictionary enumeration, and ps is changed in place, so the caller's
		// dictionary keeps the three injected keys.
		foreach(KeyValuePair<string, string> pair in ps) {
			if(pair.Key != "appid") {
				r += "&" + pair.Key + "=" + WWW.EscapeURL(pair.Value);
				rl += " " + pair.Key + " : " + pair.Value;
			}
		}

		Debug.Log ("AppsFlyerCustomSender.SendCPImpressionEvent::send to appsflyer. " + rl);
		
		TaskManager.StartCoroutine(SendEventLog(impressionURL, r));
	}

	public static void SendCPClickEvent(Dictionary<string, string> ps) {
		ps ["pid"] = pubid;
		ps ["af_cost_model"] = cost_model;
		ps ["af_cost_currency"] = cost_currency;

		if (false == ValidateParameters (ps)) {
			Debug.Log("AppsFlyerCustomSender.SendCPClickEvent::parameters are invalid!!!");

			return;
		}

		string r = "";
		string rl = "";

		// Click URLs carry no device identifier, unlike impression URLs.
		bool num = Regex.IsMatch (ps ["appid"], @"\d");
		
		if (num) {
			r += string.Format ("id{0}?", ps ["appid"]);
			rl += "id" + ps ["appid"];
		} else {
			r += string.Format ("{0}?", ps ["appid"]);
			rl += ps ["appid"];
		}

		foreach(KeyValuePair<string, string> pair in ps) {
			if(pair.Key != "appid") {
				r += "&" + pair.Key + "=" + WWW.EscapeURL(pair.Value);
				rl += " " + pair.Key + ":" + pair.Value;
			}
		}

		Debug.Log ("AppsFlyerCustomSender.SendCPClickEvent::send to appsflyer. " + rl);
		
		TaskManager.StartCoroutine(SendEventLog(clickURL, r));
	}

	private static IEnumerator SendEventLog(string URL, string param) {
		// Nothing is sent while offline, or in the EU before GDPR agreement. The result is only
		// logged and the request is not retried.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if(Platform.IsEU() && !Platform.IsGDPRAgreed) {
				Debug.Log("DWATTLight.SendLog GDPR not agreed");
				yield break;
			}
			WWW wwwLog = new WWW(URL + param);
			yield return wwwLog;
			
			Debug.Log("AppsFlyerCustomSender.SendLog result : " + wwwLog.error);
		}
	}
}
