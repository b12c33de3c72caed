/*
 * Holds DescriptionConfig rows in info and, via AddDic, indexes them by Id in dicInfo; info must
 * be filled first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class DescriptionConfigs
{
    public List<DescriptionConfig> info;
    public Dictionary<long, DescriptionConfig> dicInfo;
    public void AddDic()
    {
        dicInfo = new Dictionary<long, DescriptionConfig>();
        for(int i = 0; i < info.Count; i++)
        {
            // Dictionary.Add throws on a repeated Id.
            dicInfo.Add(info[i].Id, info[i]);
        }
    }
}

[System.Serializable]
public class DescriptionConfig
{
    public long Id;
    public string name;
    public string desc;
    public string desc_no_contact;
}
