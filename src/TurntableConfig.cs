/*
 * Turntable rows (item, quantity, weight) in info, indexed by Id in dicInfo once AddDic is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class Turntables
{
    public List<Turntable> info;
    public Dictionary<long, Turntable> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, Turntable>();
        for(int i = 0; i < info.Count; i++)
        {
            // A repeated Id throws ArgumentException.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class Turntable
{
    public long Id;
    public int item_id;
    public int quantity;
    public int weight;
}
