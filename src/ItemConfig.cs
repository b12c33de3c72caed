/*
 * ItemConfig rows with an Id-keyed lookup: AddDic walks info in order and adds each row to a newly
 * created dicInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ItemConfigs
{
    public List<ItemConfig> info;
    public Dictionary<long, ItemConfig> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, ItemConfig>();
        for(int i = 0; i < info.Count; i++)
        {
            // A repeated Id throws ArgumentException and stops the indexing midway.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class ItemConfig
{
    public long Id;
    public string name;
    public int type;
    public string icon;
    public int isRetrieve;
    public JsonData extra_params;
    public int expire_type;
    public string start_time;
    public string end_time;
    public JsonData reco_rewards;
    public int item_time;
}
