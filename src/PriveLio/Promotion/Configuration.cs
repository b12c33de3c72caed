/*
 * Loads ad settings from two sources. One is an ordered list of ad orders parsed from the bundled
 * adconfig.android resource. The other is a list of interstitial zones that says on which zone
 * entry or exit an interstitial may show. GetConfig parses the orders, then UpdateZoneList fills
 * zoneList from a PlayerPrefs cache, or from the bundled InterstitialZone resource, which is then
 * written to that cache. A Firebase Remote Config fetch can overwrite the same cache key, so
 * remote zones take effect the next time UpdateZoneList runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using JsonFx.Json;
using PriveLio.Diagnostics;

namespace PriveLio.Promotion
{
    public class Configuration
    {
        const int ADMANAGER_VERSION = 3;
        /// <summary>
        /// Orders in config file order, which GetOrdersByFilter keeps; null when parsing failed.
        /// </summary>
        public Order[] order;

        [JsonIgnore]
        public List<InterstitialZone> zoneList;

        static string ResourceJson
        {
            get
            {
                string filename = "adconfig";
                // Only the Android variant of the resource is read; a missing asset logs an error
                // and yields null.
                filename += ".android";
                TextAsset json = Resources.Load(filename) as TextAsset;
                if (json == null)
                {
                    Debugger.LogError("adconfig not found : " + filename);
                    return null;
                }
                return json.text;
            }
        }


        void UpdateZoneList()
        {
            // Once the cache key exists, the bundled resource is no longer read. A cached value
            // that parses to nothing leaves zoneList unchanged rather than falling back to the
            // resource.
            if (PlayerPrefs.HasKey("InterstitialZone"))
            {
                UpdateZoneListByPrefs();
            }
            else
            {
                UpdateZoneListByResource();
            }
            // Exceptions from the remote step are logged and swallowed, so they do not stop
            // GetConfig from returning.
            try
            {
                UpdateZoneListByRemoteConfig();
            }
            catch(System.Exception e)
            {
                Debugger.LogError("Configuration UpdateZoneListByRemoteConfig " + e.Message);
            }
        }

        
        static Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
        #region firebase
        // Start a fetch request.
        // FetchAsync only fetches new data if the current data is older than the provided
        // timespan.  Otherwise it assumes the data is "recent enough", and does nothing.
        // By default the timespan is 12 hours, and for production apps, this is a good
        // number.  For this example though, it's set to a timespan of zero, so that
        // changes in the console will always show up immediately.
        static Task FetchDataAsync()
        {
            Debugger.Log("Fetching data...");
            // ContinueWith runs FetchComplete whether the fetch succeeded, failed or was canceled;
            // the outcome is then read from Info.LastFetchStatus.
            return FirebaseRemoteConfig.FetchAsync(System.TimeSpan.Zero).ContinueWith(FetchComplete);
        }

        // Complete the fetch request after it's done.
        static void FetchComplete(Task fetchTask)
        {
            // These branches only log; the switch below decides what is applied.
            if (fetchTask.IsCanceled)
            {
                Debugger.Log("Fetch canceled.");
            }
            else if (fetchTask.IsFaulted)
            {
                Debugger.Log("Fetch encountered an error.");
            }
            else if (fetchTask.IsCompleted)
            {
                Debugger.Log("Fetch completed successfully!");
            }

            var info = FirebaseRemoteConfig.Info;
            switch (info.LastFetchStatus)
            {
                case LastFetchStatus.Success:
                    // Activating first makes the just-fetched values visible to GetValue.
                    FirebaseRemoteConfig.ActivateFetched();
                    string strConfig = FirebaseRemoteConfig.GetValue("adconfig").StringValue;
                    try
                    {
                        InterstitialZone[] interstitialZones = JsonReader.Deserialize<InterstitialZone[]>(strConfig);
                        // The remote string is cached only if it parses to a non-empty zone array,
                        // so a bad or empty value does not replace the current cache.
                        if (interstitialZones != null && interstitialZones.Length > 0)
                        {
                            PlayerPrefs.SetString("InterstitialZone", strConfig);
                        }
                    }
                    catch (JsonDeserializationException e)
                    {
                        Debugger.LogError("Configuration JsonDeserializationException : " + e.Message);
                    }
                    Debugger.Log(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
                    break;
                case LastFetchStatus.Failure: 
                    switch (info.LastFetchFailureReason)
                    {
                        case FetchFailureReason.Error: Debugger.Log("Fetch failed for unknown reason"); break;
                        case FetchFailureReason.Throttled: Debugger.Log("Fetch throttled until " + info.ThrottledEndTime); break;
                    }
                    break;
                case LastFetchStatus.Pending: Debugger.Log("Latest Fetch call still pending."); break;
            }
        }

        #endregion

        #region update zone list 

        static void UpdateZoneListByRemoteConfig()
        {
        }

        void UpdateZoneListByPrefs()
        {
            try
            {
                var zone = JsonReader.Deserialize<InterstitialZone[]>(PlayerPrefs.GetString("InterstitialZone"));
                if (zone == null || zone.Length == 0)
                {
                    Debugger.Assert(false, "Configuration.LoadZoneList zone is null or empty!!");
                    return;
                }
                zoneList = new List<InterstitialZone>(zone);
            }
            catch (JsonDeserializationException e)
            {
                Debugger.LogError("Promotion.UpdateZoneListByPrefs JsonDeserializationException : " + e.Message);
            }
        }

        void UpdateZoneListByResource()
        {

            TextAsset zoneList = Resources.Load("InterstitialZone") as TextAsset;
            if (zoneList == null || String.IsNullOrEmpty(zoneList.text))
            {
                Debugger.Assert(false, "Configuration.LoadZoneList zonelist is null or empty!!");
                return;
            }

            try
            {
                var zone = JsonReader.Deserialize<InterstitialZone[]>(zoneList.text);
                if (zone == null || zone.Length == 0)
                {
                    Debugger.Assert(false, "Configuration.LoadZoneList zone is null or empty!!");
                    return;
                }

                // Caching the bundled text makes later calls take the PlayerPrefs branch.
                PlayerPrefs.SetString("InterstitialZone", zoneList.text);
                this.zoneList = new List<InterstitialZone>(zone);

            }
            catch (JsonDeserializationException e)
            {
                int line, col;
                // Computes the line and column of the parse error in the resource text for the log
                // message.
                e.GetLineAndColumn(zoneList.text, out line, out col);
                Debugger.LogError("AdManager.LoadFromJson JsonDeserializationException : " + e.Message + " on Line:" + line + "  Col:" + col);
            }
        }
        #endregion

        /// <summary>
        /// get adconfig
        /// </summary>
        /// <returns></returns>
        public static Configuration GetConfig()
        {                  
            Configuration config = LoadFromJson(ResourceJson);
            if (config == null)
            {
                return null;
            }
            // Zones are filled after orders, and this also happens when the orders failed to
            // parse.
            config.UpdateZoneList();
            return config;
        }

        /// <summary>
        /// load json data
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static Configuration LoadFromJson(string json)
        {
            Configuration configuration = new Configuration();
            try
            {                
                configuration.order = JsonReader.Deserialize<Order[]>(json);                
                return configuration;
            }
            catch (JsonDeserializationException e)
            {
                int line, col;
                e.GetLineAndColumn(json, out line, out col);
                Debugger.LogError("AdManager.LoadFromJson JsonDeserializationException : " + e.Message + " on Line:" + line + "  Col:" + col);
                // On a parse error the object is still returned, with order left null; Validate
                // reports that as an error.
                return configuration;
            }
        }

        public bool IsMatchCondition(string zoneName, bool isEnter)
        {

            // isEnter true maps to WHEN.IN and false to WHEN.OUT. zoneList must already be set,
            // because iterating a null list throws NullReferenceException.
            InterstitialZone.WHEN when = isEnter ? InterstitialZone.WHEN.IN : InterstitialZone.WHEN.OUT;
            foreach (InterstitialZone z in this.zoneList ) {
                if (z.IsStatusMatch(zoneName, when)){
                    return true;// find match
                }
            }

            return false;
        }

        public InterstitialZone GetZoneByCondition(string zone, bool isEnter)
        {

            InterstitialZone.WHEN when = isEnter ? InterstitialZone.WHEN.IN : InterstitialZone.WHEN.OUT;
            // The first zone matching both name and direction is returned, so later duplicate
            // entries are never reached.
            foreach (InterstitialZone z in this.zoneList ) 
            {
                if (z.IsStatusMatch(zone, when))
                {
                    return z;// find match
                }
            }
            return null; // no match
        }

        public List<Order> GetOrdersByFilter(AdManager.AdType typeFilter, string networkFilter = null )
        {
            List<Order> filterByType = new List<Order>();
            foreach (Order order in this.order)
            {
                if (order.adType == typeFilter)
                {
                    // A null networkFilter accepts every network. Example: orders [VIDEO admob,
                    // BANNER admob, VIDEO other] with VIDEO and "admob" give one order, and with
                    // VIDEO and null give two.
                    if (networkFilter != null && order.adNetwork != networkFilter)
                        continue;

                    filterByType.Add(order);
                }
            }

            // No match returns null, not an empty list, so callers must check for null.
            if (filterByType.Count == 0) {
                return null;
            }

            return filterByType;
        }

        /// <summary>
        /// validation method for adconfigs.
        /// </summary>
        /// <returns>
        ///  an error message, or "success" if every order uses admob
        /// </returns>
        public string Validate() 
        {
            if (zoneList == null) 
            {
                return "Error: zoneList is null";
            }
            if (order == null)
            {
                return "Error: order is null";
            }

            bool bannerExists = true;
            bool interstitialExists = true;
            bool videoExists = true;

            // Any banner, interstitial or video order with a network other than "admob" fails the
            // check. For example, orders [VIDEO admob, VIDEO other] set videoExists false and
            // return the error. An empty order array passes and returns "success".
            foreach (Order o in order)
            {                
                if (o.adType == AdManager.AdType.BANNER && o.adNetwork != "admob")
                {
                    bannerExists = false;
                }
                if (o.adType == AdManager.AdType.INTERSTITIAL && o.adNetwork != "admob")
                {
                    interstitialExists = false;
                }
                if (o.adType == AdManager.AdType.VIDEO && o.adNetwork != "admob")
                {
                    videoExists = false;
                }
            }
            if (!bannerExists || !interstitialExists || !videoExists)
            {
                return "Error: admob is not exist!";
            }

            return "success";
        }
    }//class

}//namespace PriveLio.Promotion
