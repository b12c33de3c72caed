/*
 * Invite record list. On start it requests the friend list and subscribes to
 * UPDATE_INVITE_LIST_VIEW. Each update clones the hidden template row once per friend in the
 * model, loads the friend's head icon and marks three task states. On destroy it unsubscribes and
 * clears the model's list.
 */
using UnityEngine;
using UnityEngine.UI;
public class InviteListHandle : BaseUI
{
    public Transform content;
    public GameObject goItem;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.InviteListPanel;
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        content = transform.Find("scroll/Viewport/Content");
        goItem = transform.Find("scroll/Viewport/Content/item").gameObject;
    }

    protected override void OnStart()
    {
        base.OnStart();
        InviteFriendModel.Instance.ReqFriendList();
        Initialize();
        MessageCenter.Instance.AddListener("UPDATE_INVITE_LIST_VIEW", UpdateView);
    }

    void Initialize()
    {
        // The template row stays hidden and is only used as the source for clones.
        goItem.SetActive(false);
        
    }

    public void UpdateView(Message mess)
    {
        UpdateTaskState();
    }
    void UpdateTaskState()
    {
        // Each update appends one clone per friend and does not remove clones from earlier
        // updates.
        for (int i = 0; i < InviteFriendModel.Instance.popularizeItems.Count; i++)
        {
            CreateItem(i);
        }
    }

    void CreateItem(int index)
    {
        GameObject go = Instantiate(goItem);
        go.transform.SetParent(content);

        C2SSprotoType.popularize_item item = InviteFriendModel.Instance.popularizeItems[index];
        GameObject[] yesState = new GameObject[3];
        GameObject[] noState = new GameObject[3];
        Image icon = go.transform.Find("imgBg/head").GetComponent<Image>();
        StartCoroutine(UIUtil.LoadImage(icon,item.icon));
        for (int i = 0; i < 3; i++)
        {
            yesState[i] = go.transform.Find("ctrlState"+i.ToString() + "/imgYes").gameObject;
            noState[i] = go.transform.Find("ctrlState" + i.ToString() + "/txtNo").gameObject;
            // A state of 1 shows the yes mark and 0 the no mark, while any other value shows
            // neither. task_state needs at least three entries.
            long value = item.task_state[i];
            yesState[i].SetActive(value == 1);
            noState[i].SetActive(value == 0);        
        }
        // SetParent keeps the world transform by default, so the local scale is reset to one after
        // parenting.
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
    }

    public void OnDestroy()
    {
        MessageCenter.Instance.RemoveListener("UPDATE_INVITE_LIST_VIEW", UpdateView);
        InviteFriendModel.Instance.ClearData();
    }
}
