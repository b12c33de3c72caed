/*
 * Lists reward task records in a scroll view. On start it asks RewardTaskModel for the records and
 * subscribes to the UPDATE_REWARD_RECORD message. When that message arrives, InitView reads the
 * model's record list and fills one row per record, reusing existing children of the content
 * before cloning the hidden template. OnDestroy removes the subscription.
 */
using System.Collections.Generic;
using S2CSprotoType;
using Sproto;
using UnityEngine;
using UnityEngine.UI;

public class ChangeRecordHandle : BaseUI
{ 
    private GameObject goItem;
    private Transform content; 

    public override EnumUIType GetUIType() {
        return EnumUIType.ChangeRecordPanel;
    }

    protected override void OnAwake() {
        base.OnAwake();
        content = transform.Find("scroll/Viewport/Content");
        goItem = content.Find("item").gameObject;
    }

    protected override void OnStart()
    {
        base.OnStart();
        //请求记录
        Singleton<RewardTaskModel>.Instance.ReqRewardRecord();
        Debug.Log("OnStart");
        goItem.SetActive(false);
        Singleton<MessageCenter>.Instance.AddListener("UPDATE_REWARD_RECORD", InitView);
    }
    public void InitView(Message mess)
    {
        List<offer_reward_task_record> records = Singleton<RewardTaskModel>.Instance.offer_reward_task_record;

        // Row i reuses content's child i when there is one. The template goItem is itself a child
        // of content, so it is among the reused rows. Children beyond the record count are left
        // unchanged.
        for (int i = 0; i < records.Count; i++) {
            if (content.childCount >= i+1) {
                CreateItem(i, records[i], content.GetChild(i).gameObject);
            }
            else {
                CreateItem(i, records[i]);
            }
        }

    }
    private void CreateItem(int index, offer_reward_task_record record,GameObject go = null)
    {
        GameObject item;
        if (go)
        {
            item = go;
        }
        else
        {
            item = GameObject.Instantiate(goItem);
        }
        item.transform.SetParent(content);
        var txtName = item.transform.Find("name").GetComponent<Text>();
        var txtChangeTime = item.transform.Find("changeTime").GetComponent<Text>();
        var txtState = item.transform.Find("txtState").GetComponent<Text>();

        // Only finish equal to 1 counts as done; every other value shows the not-done text.
        if (record.finish==1)
        {
            txtState.text = "已完成";
        }
        else
        {
            txtState.text = "未完成";
        }

        txtName.text = GetRewardName(record.rewards);
        txtChangeTime.text = Singleton<UITool>.Instance.TimestampToTime(record.time);

        // SetParent keeps world scale by default, which can alter a clone's localScale, so it is
        // reset here.
        item.transform.localScale = Vector3.one;
        item.SetActive(true);
    }
    /// <summary>
    /// Each pass overwrites name, so the result is the item name of the last reward; an empty list
    /// yields an empty string.
    /// </summary>
    private string GetRewardName(List<prop> rewards)
    {
        string name = "";
        for (int i = 0; i < rewards.Count; i++)
        {
            name = ConfigManager.ItemConfg.dicInfo[rewards[i].id].name;
        }
        return name;
    }

    public void OnDestroy()
    {
        Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_REWARD_RECORD", InitView);
    }   
}
