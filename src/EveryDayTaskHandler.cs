/*
 * Shows the daily red-packet task panel built on EveryDayModel. OnStart marks the model as opened,
 * turns off the play collider and requests task info, with UpdateView as the callback that fills
 * the crystal total and one row per task. Each row's button either jumps to the task's target view
 * or claims its reward, after which the rows are rebuilt from the re-sorted list. OnDestroy
 * restores the collider and clears the model, so the next opening starts from a fresh request.
 */
using C2SSprotoType;
using S2CSprotoType;
using Sproto;
using UnityEngine;
using UnityEngine.UI;

public class EveryDayTaskHandler : BaseUI
{
    private Text txtAllCrystalNum;
    private Button btnQues;
    private GameObject goItem;
    private Transform content;

    public override EnumUIType GetUIType() => EnumUIType.EveryDayTaskPanel;

    protected override void OnAwake()
    {
        base.OnAwake();
        txtAllCrystalNum = transform.Find("Reward/num").GetComponent<Text>();
        btnQues = transform.Find("btnQues").GetComponent<Button>();
        goItem = transform.Find("Scroll View/Viewport/Content/item").gameObject;
        content = transform.Find("Scroll View/Viewport/Content");
    }

    protected override void OnStart()
    {
        base.OnStart();
        Initialize();
        Singleton<EveryDayModel>.Instance.ReqTaskInfo(UpdateView);
    }
    void Initialize()
    {
        GameManager._Instance.SetPlayCollider(false);
        goItem.SetActive(false);
        // Set before the request so that the ShowRedDot call in the reply is not skipped.
        Singleton<EveryDayModel>.Instance.isOpened = true;
        btnQues.onClick.AddListener(OpenRuleView);
    }
    private void OpenRuleView()
    {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ActiveRulePanel, RuleType.EverydayRed);
    }

    public void UpdateView()
    {
        txtAllCrystalNum.text = Singleton<EveryDayModel>.Instance.GetAllCrystalNum().ToString();
        UpdateTask();
    }

    //更新任务
    void UpdateTask()
    {
        for (int i = 0; i < Singleton<EveryDayModel>.Instance.redTasks.Count; i++)
        {
            // Rows reuse content's existing children by position, and the template goItem is one
            // of them; children past the task count keep their old contents.
            if (content.childCount >= i + 1)
            {
                CreateItem(i, content.GetChild(i).gameObject);
            }
            else
            {
                CreateItem(i);
            }
        }
    }

    void CreateItem(int index, GameObject go = null)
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
        RedTask redTask=Singleton<EveryDayModel>.Instance.redTasks[index];

        var imgReward = item.transform.Find("imgReward/txtNum").GetComponent<Text>();
        var txtName= item.transform.Find("taskName").GetComponent<Text>();
        var txtPropress = item.transform.Find("sliderPro/txtPrograss").GetComponent<Text>();
        var sliderPro = item.transform.Find("sliderPro").GetComponent<Slider>();
        var imgHad= item.transform.Find("imgHad").gameObject;
        Button btnGo = item.transform.Find("btnGo").GetComponent<Button>();
        var txtBtn = item.transform.Find("btnGo/Text").GetComponent<Text>();
        var btnBg = item.transform.Find("btnGo").GetComponent<Image>();

        string[] btnInfo=new string[2];
        btnInfo = BtnInfo(redTask.status);

        txtBtn.text = btnInfo[0];
        // The sprite is loaded from Resources under the name BtnInfo picked.
        btnBg.sprite = Resources.Load<Sprite>("UI/Btn/"+ btnInfo[1]); 

        imgReward.text = "x" + redTask.award.quantity;
        txtName.text = redTask.name;
        txtPropress.text =string.Format("{0}/{1}", redTask.completed_num, redTask.needNum);

        sliderPro.minValue = 0f;
        // needNum is the slider maximum and completed_num its value, so 3 of 5 fills three fifths.
        sliderPro.maxValue = redTask.needNum;
        sliderPro.value = redTask.completed_num;

        bool haveReward = redTask.status ==TaskState.AlreadyReward;
        // Claimed tasks hide the button and show the claimed mark instead.
        btnGo.gameObject.SetActive(!haveReward);
        imgHad.SetActive(haveReward);

        // Old listeners are removed because rows are reused; otherwise one click would fire the
        // handler once per rebuild.
        btnGo.onClick.RemoveAllListeners();
        // The lambda keeps only the index, and OnClickBtn looks the task up at click time, so rows
        // must be rebuilt whenever the list is re-sorted.
        btnGo.onClick.AddListener(() => { OnClickBtn(index); });
        item.transform.localScale = Vector3.one;
        item.SetActive(true);
    }

    //根据状态获取状态按钮
    string[] BtnInfo(TaskState state)
    {
        string[] info = new string[2];
        // Only the two actionable states fill the array; for any other state both entries stay
        // null.
        if (state == TaskState.WaitComplete)
        {
            info[0] = "<color=#1D396F>去完成</color>";
            info[1] = "com_btn2_blue";
        }
        else if (state == TaskState.WaitReward)
        {  
            info[0] = "<color=#ffffff>领取奖励</color>";
            info[1]= "com_btn_green";
        }
        return info;
    }
    
    //按钮操作
    void OnClickBtn(int index)
    {
        RedTask redTask = Singleton<EveryDayModel>.Instance.redTasks[index];
        if (redTask.status == TaskState.WaitComplete)
        {
            Singleton<UITool>.Instance.OpenViewByJumpType((JumpType)redTask.jumpId, EnumUIType.EveryDayTaskPanel);
        }
        else if(redTask.status == TaskState.WaitReward)
        {
            // UpdateTask runs after the claim so the rows follow the new sort order, which moves
            // the claimed task behind unclaimed ones.
            Singleton<EveryDayModel>.Instance.ReqGetReward(redTask.id, UpdateTask);
        }
    }
    public void OnDestroy()
    {
        GameManager._Instance.SetPlayCollider(true);
        Singleton<EveryDayModel>.Instance.ClearData();
    }
}
