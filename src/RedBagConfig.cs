/*
 * RedBagConfig rows kept in info and indexed by Id into dicInfo when AddDic runs; dicInfo is null
 * before that call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class RedBagConfigs
{
    public List<RedBagConfig> info;
    public Dictionary<long, RedBagConfig> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, RedBagConfig>();
        for(int i = 0; i < info.Count; i++)
        {
            // Add, not the indexer, so a repeated Id throws.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class RedBagConfig
{
    public long Id;
    public string desc;
    public JsonData complete_condition;
    public int award;
    public int jump;
    public int close_jump;
    public int open;
}
