// Stand-in for the Playtomic Unity SDK: no API server is configured (Initialize is never called), so every request fails.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Playtomic
{
	public static class API
	{
		static PlaytomicHost host;

		public static Coroutine StartCoroutine(IEnumerator routine)
		{
			if (host == null)
			{
				GameObject go = new GameObject("Playtomic");
				UnityEngine.Object.DontDestroyOnLoad(go);
				host = go.AddComponent<PlaytomicHost>();
			}
			return host.StartCoroutine(routine);
		}
	}

	internal class PlaytomicHost : MonoBehaviour
	{
	}
}

public class PResponse
{
	public bool success;
	public IDictionary json;
}

public class PlayerCountry
{
	public string name = "";
	public string code = "";

	public PlayerCountry(IDictionary data)
	{
		if (data == null)
			return;
		if (data.Contains("name"))
			name = Convert.ToString(data["name"]);
		if (data.Contains("code"))
			code = Convert.ToString(data["code"]);
	}
}

public static class PRequest
{
	// No host: the relative address has nowhere to go and the WWW ends with an error.
	public static WWW Prepare(string section, string action)
	{
		return new WWW("?section=" + section + "&action=" + action);
	}

	public static PResponse Process(WWW www)
	{
		PResponse response = new PResponse();
		if (!string.IsNullOrEmpty(www.error))
			return response;
		try
		{
			Dictionary<string, object> json = JsonConvert.DeserializeObject<Dictionary<string, object>>(www.text);
			object ok;
			response.json = json;
			response.success = json != null && json.TryGetValue("success", out ok) && ok is bool && (bool)ok;
		}
		catch (JsonException)
		{
			response.json = null;
		}
		return response;
	}
}
