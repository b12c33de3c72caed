/*
 * Downloads per-channel feature switches over HTTP, groups them by feature id, and answers whether
 * a feature is open for the current channel. UpdateSwitch clears the table, then requests the
 * data. If the request succeeds, OnGetFunctionSwitch refills the table, sets getFunctionSwitch and
 * sends GAME_SWITCH_UPDATE through MessageCenter. Until data arrives, and whenever the table is
 * empty, every feature is reported open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

using Newtonsoft.Json.Linq;

public class GameSwitchMgr : MonoBehaviour
{
    public static GameSwitchMgr _instance = null;
    //                 functional     里面有个list     
    Dictionary<int, List<JToken>> game_switch_data = new Dictionary<int, List<JToken>>();
    public bool getFunctionSwitch = false;

    private void Awake()
    {
        // The first instance to wake becomes the shared one; later instances are not assigned.
        if (_instance == null)
        {
            _instance = this;
        }
    }
    /// <summary>
    /// 连接后台
    /// </summary>
    public void UpdateSwitch()
    {
		string url = "";

        // The host and port depend on the PRO environment and GameManager.IsDefault; only the host
        // and port change, the query stays the same.
        if (AppConst.Environment == ENVIRONMENT.PRO.ToString())
        {
            if (GameManager.IsDefault())
            {
                url = string.Format("http://{0}:{1}/game_manager/GMServlet?cmd=functional_switch&param=0", "api-o.gameserver.example", 7070);
            }
            else
            {
                url = string.Format("http://{0}:{1}/game_manager/GMServlet?cmd=functional_switch&param=0", "api-c.gameserver.example", 7070);
            }
        }
        else
        {
			url = string.Format("http://{0}:{1}/game_manager/GMServlet?cmd=functional_switch&param=0", "203.0.113.10", 10004);
        }
        // The table is emptied before the request goes out, so IsFunctionOpen returns true for
        // every id until a response is processed.
        game_switch_data.Clear();
        Get(url, (string retTxt) => { OnGetFunctionSwitch(retTxt); });
    }
    // 从后台获取数据
    public void Get(string url, Action<string> callback)
    {
        // The URL is escaped before the request is built.
        UnityWebRequest wr = UnityWebRequest.Get(Uri.EscapeUriString(url));
        StartCoroutine(GetUrl(wr, callback));
    }
    // 从后台获取数据
    IEnumerator GetUrl(UnityWebRequest unityWebRequest, Action<string> callback)
    {
        yield return unityWebRequest.SendWebRequest();
        // On an HTTP or network error the error is only logged. The callback is not called, so the
        // table stays empty.
        if (unityWebRequest.isHttpError || unityWebRequest.isNetworkError)
        {
            Debug.Log(unityWebRequest.error);
        }
        else
        {
            Debug.Log(unityWebRequest.downloadHandler.text);
            callback(unityWebRequest.downloadHandler.text);
        }
    }
    //获取数据后，检测开关是否打开
    void OnGetFunctionSwitch(string retTxt)
    {
        Debug.Log("OnGetFunctionSwitch retTxt = " + retTxt);
        JObject jo = JObject.Parse(retTxt);
        int error_code = (int)jo["error_code"];
        Debug.Log(error_code);
        // Error code 2 returns early, so getFunctionSwitch is not set and no update message is
        // sent.
        if (error_code == 2) // 后台没数据
        {
            Debug.Log(string.Format("没有后台开关数据 error_code = {0}", error_code));
            return;
        }
        foreach (var child in (JArray)jo["functional_switch"])
        {
            Debug.Log(child);
            int functional = (int)child["functional"];
            // Entries are appended per feature id, so several channel entries for the same id
            // accumulate in one list.
            if (game_switch_data.ContainsKey(functional))
            {
                game_switch_data[functional].Add(child);
            }
            else
            {
                game_switch_data.Add(functional, new List<JToken>());
                game_switch_data[functional].Add(child);
            }
        }
        getFunctionSwitch = true;
        Singleton<MessageCenter>.Instance.SendMessage("GAME_SWITCH_UPDATE", this, null);
    }

    public bool IsFunctionOpen(int id)
    {
        // No data at all counts as open, and so does an id with no entries.
        if (game_switch_data.Count == 0)
            return true;

        List<JToken> jtList;
        if (!game_switch_data.TryGetValue(id, out jtList))
            return true;

        string channelId = AppConst.ChannelCode;
        for (int i = 0; i < jtList.Count; i++)
        {
            // A single closing entry is enough to close the feature.
            if (!CheckSwitchEnable(jtList[i], channelId, id))
            {
                return false;
            }
        }
        return true;
    }

    // 判断是否可用
    bool CheckSwitchEnable(JToken jt, string channelId, int id)
    {
        bool bOpen = true;
        string strchannelId = jt["channel_id"].ToString();

        // An entry is open only if its channel_id is neither "0" nor the current channel. For
        // example, with ChannelCode "7", an entry for "7" or "0" closes the feature and an entry
        // for "5" leaves it open.
        if (strchannelId == "0")
        {
            bOpen = false;
        }
        if (strchannelId == channelId)
        {
            bOpen = false;
        }

        return bOpen;
    }

    public void SetSwitchObj(int id, GameObject go)
    {
        if (go == null)
        {
            Debug.Log(string.Format("GameSwitchMgr.SetSwitchObj go is nil {0}", id));
            return;
        }

        // Only hides the object when the feature is closed; it never reactivates it.
        if (!IsFunctionOpen(id))
        {
            go.SetActive(false);
        }
    }
}
