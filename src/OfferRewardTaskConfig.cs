/*
 * OfferRewardTask rows in info, with conditions and rewards left as JsonData; AddDic must run
 * after info is filled before dicInfo can serve Id lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class OfferRewardTasks
{
    public List<OfferRewardTask> info;
    public Dictionary<long, OfferRewardTask> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, OfferRewardTask>();
        for(int i = 0; i < info.Count; i++)
        {
            // Duplicate Ids throw instead of overwriting.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class OfferRewardTask
{
    public long Id;
    public int premise;
    public int cost;
    public string desc;
    public JsonData complete_condition;
    public int limit;
    public JsonData rewards;
    public int award_type;
    public int reset;
    public string premise_info;
    public int open;
}
