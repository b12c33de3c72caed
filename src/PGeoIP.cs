/*
 * Requests the player's country from the "geoip" section's "lookup" action. The request runs as a
 * coroutine on Playtomic.API, and its outcome is handed to the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PGeoIP
{
    private const string SECTION = "geoip";
    private const string LOOKUP = "lookup";

    public void Lookup(Action<PlayerCountry, PResponse> callback)
    {
        Playtomic.API.StartCoroutine(this.SendRequest(PGeoIP.SECTION, PGeoIP.LOOKUP, callback));
    }

    private IEnumerator SendRequest(string section, string action, Action<PlayerCountry, PResponse> callback)
    {
        WWW www = PRequest.Prepare(section, action);

        yield return www;

        PResponse response = PRequest.Process(www);
        // On failure a PlayerCountry is still built, from null data, and the callback runs in both
        // cases, so callers must check response.success.
        IDictionary data = response.success ? response.json : null;

        callback.Invoke(new PlayerCountry(data), response);
    }
}
