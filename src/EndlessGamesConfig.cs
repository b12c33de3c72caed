/*
 * Holds EndlessGame rows in info; AddDic replaces dicInfo with a fresh Id-keyed index of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class EndlessGames
{
    public List<EndlessGame> info;
    public Dictionary<long, EndlessGame> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, EndlessGame>();
        for(int i = 0; i < info.Count; i++)
        {
            // Null info throws before any row is added; a duplicate Id throws midway.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class EndlessGame
{
    public long Id;
    public int daily_bubble_count_;
    public JsonData cycle_level;
}
