/*
 * Holds EndlessBomb rows, whose list-like fields stay as raw LitJson JsonData, and AddDic rebuilds
 * dicInfo from info keyed by Id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class EndlessBombs
{
    public List<EndlessBomb> info;
    public Dictionary<long, EndlessBomb> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, EndlessBomb>();
        for(int i = 0; i < info.Count; i++)
        {
            // A repeated Id throws ArgumentException, leaving dicInfo partly filled.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class EndlessBomb
{
    public long Id;
    public int cost;
    public JsonData give_back;
    public JsonData give_back_weight;
    public JsonData three_times_give_back;
    public JsonData three_times_give_back_weight;
}
