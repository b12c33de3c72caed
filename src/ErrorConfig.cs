/*
 * ErrorConfig rows keyed by Id: AddDic copies info into a new dicInfo, so it must be called again
 * whenever info changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ErrorConfigs
{
    public List<ErrorConfig> info;
    public Dictionary<long, ErrorConfig> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, ErrorConfig>();
        for(int i = 0; i < info.Count; i++)
        {
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class ErrorConfig
{
    public long Id;
    public string name;
    public string msg;
}
