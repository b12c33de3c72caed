/*
 * Holds FristRecharge rows, with reward fields kept as untyped JsonData, and AddDic builds dicInfo
 * so rows can be fetched by Id instead of scanning info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class FristRecharges
{
    public List<FristRecharge> info;
    public Dictionary<long, FristRecharge> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, FristRecharge>();
        for(int i = 0; i < info.Count; i++)
        {
            // Each call starts a fresh dictionary; a duplicate Id throws.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class FristRecharge
{
    public long Id;
    public string name;
    public int discount;
    public int price;
    public int bargain;
    public int order;
    public JsonData rewards;
    public JsonData rewards2;
    public JsonData rewards_dec;
    public string product_id;
    public int pay_point_id;
    public int waresid;
}
