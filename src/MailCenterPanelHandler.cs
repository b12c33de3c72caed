/*
 * Shows MailModel's mails as copies of a hidden template row and switches between the list and an
 * empty-state view. UpdateMail rebuilds the whole list. It runs on start, on "UPDATE_MAIL_VIEW"
 * messages, and in the callbacks of the open, delete-all and claim-all requests. Tapping a row
 * sends an open request, and its callback opens MailDetailsPanel with that Mail and its row
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MailCenterPanelHandler : BaseUI
{
    private GameObject mailView;
    private GameObject noMailView;
    private Button deleteBtn;
    private Button getBtn;
    private GameObject itemPrefab;
    private Transform content;

    List<GameObject> mailObjList = new List<GameObject>();

    public override EnumUIType GetUIType()
    {
        return EnumUIType.MailCenterPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        InitUI();
    }

    private void InitUI()
    {
        mailView = Find("Layer_UI/haveMail").gameObject;
        noMailView = Find("Layer_UI/noMail").gameObject;
        deleteBtn = Find("Layer_UI/haveMail/btnDelete").GetComponent<Button>();
        getBtn = Find("Layer_UI/haveMail/btnGet").GetComponent<Button>();
        // The template sits under haveMail, not under Content, so clearing Content never destroys
        // it.
        itemPrefab = Find("Layer_UI/haveMail/item").gameObject;  
        content = Find("Layer_UI/haveMail/ScrollView/Viewport/Content");

        deleteBtn.onClick.AddListener(OnClickDeleteAllMail);
        getBtn.onClick.AddListener(OnClickGetAllMail);
    }

    protected override void OnStart()
    {
        base.OnStart();
        mailView.SetActive(true);
        noMailView.SetActive(false);
        Singleton<MessageCenter>.Instance.AddListener("UPDATE_MAIL_VIEW", UpdateMail);

        Singleton<MailModel>.Instance.isOpened = true;

        UpdateMail();

    }
    /// <summary>
    /// The parameter defaults to null so the method can be called directly and also used as a
    /// message listener.
    /// </summary>
    void UpdateMail(Message mess = null)
    {
        
        if (Singleton<MailModel>.Instance.MailList.Count > 0)
        {
            mailView.SetActive(true);
            noMailView.SetActive(false);
            if (content.childCount > 0)
            {
                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during the loop and every old row is removed. Old and new rows exist together
                // until then.
                for (int i = 0; i < content.childCount; i++)
                {
                    Destroy(content.GetChild(i).gameObject);
                }
            }

            for (int i = 0; i < Singleton<MailModel>.Instance.MailList.Count; i++)
            {
                CreateMail(Singleton<MailModel>.Instance.MailList[i]);
            }
            
        }
        else
        {
            mailView.SetActive(false);
            noMailView.SetActive(true);
        }
        // The red dot is refreshed in both branches, including when the list is empty.
        Singleton<MailModel>.Instance.ShowRedDot();

    }

    void CreateMail(Mail data)
    {
        GameObject obj = Instantiate(itemPrefab);
        // SetParent keeps the world transform, which is why localScale is reset to one further
        // down.
        obj.transform.SetParent(content);
        GameObject readObj = obj.transform.Find("readImg").gameObject;
        GameObject unreadObj = obj.transform.Find("unreadImg").gameObject;
        GameObject enclosureObj = obj.transform.Find("enclosureImg").gameObject;

        obj.transform.Find("titleTxt").GetComponent<Text>().text = data.title;
        obj.transform.Find("timeTxt").GetComponent<Text>().text = Singleton<UITool>.Instance.TimestampToTime2(data.create_time);

        // State is parsed from its string form. 0 shows the unread icon, and 1 or 2 show the read
        // icon. The attachment icon needs rewards and a state other than 2: three rewards with
        // state 1 show it, and with state 2 do not.
        readObj.SetActive(int.Parse(data.state.ToString()) == 1 || int.Parse(data.state.ToString()) == 2);
        unreadObj.SetActive(int.Parse(data.state.ToString()) == 0);

        enclosureObj.SetActive(data.rewards.Count > 0 && !(int.Parse(data.state.ToString()) == 2));

        obj.transform.Find("readBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The callback updates this row's icons, opens the detail panel, then rebuilds the
            // whole list from MailModel.
            Singleton<MailModel>.Instance.ReqOpenMail(data.guid, () =>
            {
                readObj.SetActive(true);
                unreadObj.SetActive(false);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.MailDetailsPanel,data,obj);
                UpdateMail();
                
            });
        });

        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);
        // Naming the row by guid gives each row a distinct name matching its mail.
        obj.name = data.guid;
    }

    void OnClickRead()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.MailDetailsPanel);
    }
    void OnClickDeleteAllMail()
    {
        // All mail is deleted only after the player confirms in the tip panel. The list is rebuilt
        // when the request's callback runs.
        Tip tip = new Tip();
        tip.text = "确定删除全部邮件？";
        tip.showCanelBtn = true;
        tip.okAction = () =>
        {
            Singleton<MailModel>.Instance.ReqDeleteAllMail(() =>
            {
                UpdateMail();

            });
        };
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
    }

    void OnClickGetAllMail()
    {
        Debug.Log("------> 一键领取");
        Singleton<MailModel>.Instance.ReqTakeAllMailReward(() =>
        {
            UpdateMail();
        });
    }

    public void OnDestroy()
    {
        Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_MAIL_VIEW", UpdateMail);
    }
}
