/*
 * Posts device and channel details over HTTP to a configured server. Instance lazily creates a
 * persistent GameObject with this component and picks the server URL from the environment and
 * GameManager.IsDefault; NewPost builds a PostForm into a JSON-like string, sends it with BestHTTP
 * and counts successful replies per type in countdic, while Upload sends a smaller form through
 * WWW as a coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using LitJson;

public class WebPost: MonoBehaviour
{
	/// <summary>
	/// Builds a flat JSON-like object string from key/value pairs; each value is inserted as is
	/// between quotes, and adding an existing key overwrites it. E.g. type 3 and count 1 give
	/// {"type":"3","count":"1"}.
	/// </summary>
	private class PostForm
	{
		public void Clean()
		{
			dict.Clear();
		}
		
		public void Add(string key, string value)
		{
			dict[key] = value;
		}
		
		public void Add(string key, object obj)
		{
			// Stores obj.ToString(), so a null obj throws NullReferenceException.
			dict[key] = obj.ToString();
		}
		
		public void Add(string key, PostForm obj)
		{
			dict[key] = obj.ToString();
		}
		
		public override string ToString()
		{
			string str = "";
			foreach (var item in dict)
			{
				if (str == "")
				{
					str = string.Format("\"{0}\":\"{1}\"", item.Key, item.Value);
				}
				else
				{
					str = string.Format("{0},\"{1}\":\"{2}\"", str, item.Key, item.Value);
				}
			}
			
			return string.Format("{0}{1}{2}", "{",str, "}");
		}
		
		private Dictionary<string, string> dict = new Dictionary<string, string>();
	}

	public enum Platform { kLoginIn = 1, kShowIDViciFangchenmi, kClickAgree, kClickDisAgree, kTrueName }

	/// <summary>
	/// Per-type post counter: starts at 1 on a type's first post and rises only when the server
	/// answers error_code 0, so count is the number of earlier successful posts of that type plus
	/// one.
	/// </summary>
	Dictionary<int, int> countdic = new Dictionary<int, int>();

	private static string serverURL;
	private static WebPost instance;
	public static WebPost Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("WebPost");
				instance = go.AddComponent<WebPost>();
				// serverURL is chosen only here, when the first instance is created.
				if(AppConst.Environment == "PRO")
				{
					if(GameManager.IsDefault())
					{
						serverURL = string.Format("http://{0}:{1}/game_manager/TslogServlet", "stats-a.example", 7070);//海外服化版
					}
					else
					{
						serverURL = string.Format("http://{0}:{1}/game_manager/TslogServlet", "stats-b.example", 7070);//海内服化版
					}
				}
				else
				{
					serverURL = string.Format("http://{0}:{1}/game_manager/TslogServlet", AppConst.QAWebIp, AppConst.QAWebPort);
				}
			}
			
			return instance;
		}
	}

    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void Post(int ntype, Action onComplete=null)
	{
        NewPost(ntype, onComplete);
	}

    /// <summary>
    /// Returns Upload's enumerator without starting it; the caller must run it as a coroutine.
    /// </summary>
    public IEnumerator CorPost(int ntype)
    {
        return Upload(ntype);
    }

    public void NewPost(int ntype, Action onComplete)
	{
		Debug.Log("--NewPost----");
		if(!countdic.ContainsKey(ntype))
			countdic[ntype] = 1;
        string strimei = GetUnqueDeviceId();
		var post_form = new PostForm();
		post_form.Add("channel_id", AppConst.ChannelCode);
		post_form.Add("channel", AppConst.Channel);
		post_form.Add("type", ntype);
		post_form.Add("platform_name", Application.platform);
		post_form.Add("system_info", SystemInfo.operatingSystem);
		post_form.Add("device_name", SystemInfo.deviceModel);
		post_form.Add("unique_id", SystemInfo.deviceUniqueIdentifier);
		post_form.Add("use_astc", SystemInfo.SupportsTextureFormat(TextureFormat.ASTC_RGBA_8x8));
		post_form.Add("count", countdic[ntype]);
        post_form.Add("imei", strimei);

		// The callback always aborts and disposes the request and then calls onComplete, whatever
		// the outcome; the connect timeout is 4 seconds.
		var request = new HTTPRequest(new Uri(serverURL), HTTPMethods.Post,
            (req, resp) =>
			{
				// resp is read only when the request finished, thanks to the && short circuit.
				if (req.State == HTTPRequestStates.Finished && resp.StatusCode == 200)//http 请求成功
				{
					string text = resp.DataAsText;
					Debug.Log("WebPost result " + text);
					try
					{
						JsonData reply = JsonMapper.ToObject(text);
                        if (reply.ContainsKey("error_code"))
						{
							int nCode = -1;
                            int.TryParse(reply["error_code"].ToString(), out nCode);
							Debug.Log("code " + nCode);
                            if (nCode == 0)
							{
								countdic[ntype] = countdic[ntype] + 1;
							}
							else
							{
								Debug.LogWarning(string.Format("打点失败:: error_code = {0}    ntype = {1}    szparam = {2}", nCode, ntype, post_form.ToString()));
							}
						}
						else
						{
							// A reply without error_code is treated as a parse failure and logged
							// by the catch below.
							throw new JsonException("解析失败");
						}
					}
					catch(System.Exception e)
					{
						Debug.LogWarning(e.ToString());
					}
				}
				else//http 请求失败
				{
					Debug.LogWarning("打点url连不上:: url = " + serverURL);
				}
				
				req.Abort();
				req.Dispose();
                if (onComplete != null)
                    onComplete();
			})
		{ ConnectTimeout = TimeSpan.FromSeconds(4) };
		request.AddField("cmd", "login_before");
		// The form is sent as two fields, cmd and param, with param holding the JSON-like string.
		request.AddField("param", post_form.ToString());
		request.Send();
	}

    /// <summary>
    /// 获取设备唯一码，android获取imei ios获取idfv
    /// </summary>
    /// <returns></returns>
    private string GetUnqueDeviceId()
    {
        string strimei = SystemInfo.deviceUniqueIdentifier;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            strimei = GameManager._Instance.NativeBridge.GetDeviceId();
        }
        return strimei;
    }

	/// <summary>
	/// Sends fewer fields than NewPost (no channel, count or imei), leaves countdic unchanged and
	/// only logs success or failure.
	/// </summary>
	IEnumerator Upload(int ntype)
	{
		WWWForm form=new WWWForm();
		form.AddField("cmd", "login_before");
		var post_form = new PostForm();
		post_form.Add("channel_id", AppConst.ChannelCode);
		post_form.Add("type", ntype);
		post_form.Add("platform_name", Application.platform);
		post_form.Add("system_info", SystemInfo.operatingSystem);
		post_form.Add("device_name", SystemInfo.deviceModel);
		post_form.Add("unique_id", SystemInfo.deviceUniqueIdentifier);
		post_form.Add("use_astc", SystemInfo.SupportsTextureFormat(TextureFormat.ASTC_RGBA_8x8));
		string szparam = post_form.ToString();
		form.AddField("param", szparam);
		WWW www = new WWW(serverURL, form);
		yield return www;
		
		while (!www.isDone)
			yield return 0;
		
		if (!string.IsNullOrEmpty(www.error) || !www.isDone)
		{
			Debug.LogWarning("打点url连不上:: url = " + serverURL);
		}
		else
		{
			Debug.Log("WebPost Upload success...");
		}
		
		www.Dispose();
	}
}
