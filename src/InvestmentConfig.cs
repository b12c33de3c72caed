/*
 * Investment rows as loaded into info, plus AddDic to index them by Id in dicInfo; award fields
 * stay as JsonData for callers to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class Investments
{
    public List<Investment> info;
    public Dictionary<long, Investment> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, Investment>();
        for(int i = 0; i < info.Count; i++)
        {
            // Index and list share the same row objects, so edits show in both.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class Investment
{
    public long Id;
    public JsonData award1;
    public JsonData award2;
    public int open;
    public int can_buy;
    public int product_id;
    public int pay_point_id;
    public int waresid;
    public string payment_name;
    public string payment_desc;
    public int price;
}
