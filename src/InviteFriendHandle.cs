/*
 * Main invite-friends panel. On start it subscribes to UPDATE_INVITE_TASK and asks
 * InviteFriendModel for task info. UpdateView then reads what the model stored: it fills the task
 * rows, shows the total of their awards, refreshes the claimable reward, and shows the input-code
 * button only while canBind is 1. The other buttons open sub-panels, copy the player ID or the
 * download link, share that link, or show the QR overlay. Claiming is forwarded to the model only
 * when the claimable quantity is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteFriendHandle : BaseUI
{
    Button btnInputCode,btnCopy,btnChat,btnLink,btnQRCode,btnGet,btnRecord;
    Button btnClose;
    Text txtAllcrystalNum, txtMyCode,txtCanGetReward;

    GameObject goQR;
    /// <summary>
    /// TaskList is a struct, so the Awake loop sets its fields in place through the array element.
    /// Entries 0 to 2 map to ctrlTask/task_1 to task_3.
    /// </summary>
    TaskList[] tasklists = new TaskList[3];

    public override EnumUIType GetUIType()
    {
        return EnumUIType.InviteFriendPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        btnInputCode = transform.Find("btnInputCode").GetComponent<Button>();
        btnCopy = transform.Find("txtMy/btnCopy").GetComponent<Button>();
        btnChat = transform.Find("btnChat").GetComponent<Button>();
        btnLink= transform.Find("btnLink").GetComponent<Button>();
        btnQRCode = transform.Find("btnQRCode").GetComponent<Button>();
        btnGet = transform.Find("btnGet").GetComponent<Button>();
        btnRecord = transform.Find("btnRecord").GetComponent<Button>();

        txtAllcrystalNum = transform.Find("txtAllcrystalNum").GetComponent<Text>();
        txtMyCode = transform.Find("txtMy/txtCode").GetComponent<Text>();
        txtCanGetReward = transform.Find("Reward/txtNum").GetComponent<Text>();

        goQR = transform.Find("QR").gameObject;
        btnClose = goQR.transform.Find("btnClose").GetComponent<Button>();

        for (int i = 0; i < 3; i++)
        {
            Transform G = transform.Find("ctrlTask/task_" + (i + 1).ToString()); 
            tasklists[i].name = G.Find("txtInfo").GetComponent<Text>();
            tasklists[i].icon = G.Find("icon").GetComponent<Image>();
            tasklists[i].num= G.Find("txtNum").GetComponent<Text>();
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        Initialize();
        MessageCenter.Instance.AddListener("UPDATE_INVITE_TASK",UpdateView);
        InviteFriendModel.Instance.ReqTaskInfo();
    }

    void Initialize()
    {
        //输入邀请码
        btnInputCode.onClick.AddListener(()=> {
            UIManager.Instance.OpenUI(EnumUIType.InputCodePanel);
        });
        //邀请记录
        btnRecord.onClick.AddListener(() => {
            UIManager.Instance.OpenUI(EnumUIType.InviteListPanel);
        });
        //关闭
        btnClose.onClick.AddListener(() => {
            goQR.SetActive(false);
        });
        // The QR overlay starts hidden. ScanQRCode shows it and its close button hides it again.
        goQR.SetActive(false);

        btnCopy.onClick.AddListener(CopyMyCode);
        btnChat.onClick.AddListener(OpenChat);
        btnLink.onClick.AddListener(CopyLink);
        btnQRCode.onClick.AddListener(ScanQRCode);
        btnGet.onClick.AddListener(GetReward);
        // The code displayed and copied is the player's own ID as text.
        txtMyCode.text = PlayerModel.Instance.ID.ToString();
    }

    public void UpdateView(Message msg)
    {        
        txtAllcrystalNum.text = InitTaskList().ToString();
        UpdateMyReward();
        btnInputCode.gameObject.SetActive(InviteFriendModel.Instance.canBind == 1);

    }
  

    /// <summary>
    /// Returns the sum of award quantities across all tasks, so tasks worth 10, 20 and 30 show 60.
    /// Rows are matched to the model list by index, so this relies on at most three tasks. Icons
    /// are not set here.
    /// </summary>
    int InitTaskList()
    {
        int reward = 0;
        C2SSprotoType.popularize_task _task = new C2SSprotoType.popularize_task();
        C2SSprotoType.prop _prop = new C2SSprotoType.prop();
        for (int i = 0; i < InviteFriendModel.Instance.popularize_tasks.Count; i++)
        {
            _task = InviteFriendModel.Instance.popularize_tasks[i];
            _prop = _task.award;
            tasklists[i].name.text = _task.name;
            tasklists[i].num.text = _prop.quantity.ToString();
            reward += int.Parse (_prop.quantity.ToString());
        }
        return reward;
    }

    void UpdateMyReward()
    {
        // A positive claimable quantity restores the button's normal look, and zero or less grays
        // it. GetReward repeats the same check, so a grayed button does nothing.
        if (int.Parse(InviteFriendModel.Instance.canGetReward.quantity.ToString()) > 0)
        {
            UITool.Instance.DisableAllGrays(btnGet.gameObject);
        }
        else
        {
            UITool.Instance.GrayGraphics(btnGet.gameObject);
        }
        txtCanGetReward.text = InviteFriendModel.Instance.canGetReward.quantity.ToString();
    }

    #region 分享
    void CopyMyCode()
    {
        GameManager._Instance.NativeBridge.CopyTextToClipboard(PlayerModel.Instance.ID.ToString(),true);
    }
    void OpenChat()
    {
        GameManager._Instance.NativeBridge.ShareWebPage(0, InviteFriendModel.Instance.copyLink, "天天爱消泡无敌版", "无敌", "icon_72px");
    }
    void CopyLink()
    {
        GameManager._Instance.NativeBridge.CopyTextToClipboard(InviteFriendModel.Instance.copyLink,true);
    }
    void ScanQRCode()
    {
        goQR.SetActive(true);
    }
    #endregion

    void GetReward()
    {
        if (int.Parse(InviteFriendModel.Instance.canGetReward.quantity.ToString()) > 0)
        {
            InviteFriendModel.Instance.ReqGetReward();
        }
    }

    public void OnDestroy()
    {
        MessageCenter.Instance.RemoveListener("UPDATE_INVITE_TASK", UpdateView);
    }
}
struct TaskList
{
    public Text name;
    public Image icon;
    public Text num;
}
