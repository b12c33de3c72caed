/*
 * Displays one mail passed in by MailCenterPanel. SetUI stores the Mail and its row object, and
 * OnStart fills the title and body and builds one reward icon per Prop. State 2 means the rewards
 * were claimed: it shows the "haveget" marker and hides the claim button. Claiming sends a request
 * and, in its callback, sets the shared Mail's state to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MailDetailsPanelHandler : BaseUI
{
    private Text titleTxt;
    private Text contentTxt;
    private GameObject rewardView;
    private GameObject rewardItem;
    private Transform content;
    private Button getBtn;
    private GameObject haveGetView;
    private Mail mailData;
    private GameObject obj;
    
    public override EnumUIType GetUIType()
    {
        return EnumUIType.MailDetailsPanel;
    }

    /// <summary>
    /// Expects the Mail first and the row GameObject second. A shorter array or different types
    /// make the index or cast throw.
    /// </summary>
    protected override void SetUI(params object [] uiParams)
    {
        base.SetUI();
        mailData = (Mail)uiParams[0];
        obj = (GameObject)uiParams[1];
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        InitUI();
    }

    private void InitUI()
    {
        titleTxt = Find("Layer_UI/titleTxt").GetComponent<Text>();
        contentTxt = Find("Layer_UI/contentTxt").GetComponent<Text>();
        rewardView = Find("Layer_UI/rewardPanel").gameObject;
        rewardItem = Find("Layer_UI/rewardPanel/item").gameObject;
        content = Find("Layer_UI/rewardPanel/ScrollView/Viewport/Content");
        getBtn = Find("Layer_UI/rewardPanel/getBtn").GetComponent<Button>();
        haveGetView = Find("Layer_UI/rewardPanel/haveget").gameObject;   
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Both steps depend on SetUI having run before OnStart. If mailData is null, the texts and
        // reward view keep their prefab defaults.
        SetUIData();
        
        CreateRewardList();


        getBtn.onClick.AddListener(OnClickGet);

    }

    private void SetUIData()
    {
        if(mailData !=null)
        {
            titleTxt.text = mailData.title;
            contentTxt.text = mailData.content; 
        }
    }

    private void CreateRewardList()
    {
        if(mailData!=null)
        {
            List<Prop> rewardList = mailData.rewards;
            if (rewardList.Count>0)
            {
                for(int i=0; i< rewardList.Count; i++)
                {
                    GameObject obj = Instantiate(rewardItem);
                    obj.transform.SetParent(content);
                    // The config dictionary is indexed directly, so a reward id missing from
                    // ItemConfg throws. The icon is loaded from Resources under "UI/props/".
                    string imgName = ConfigManager.ItemConfg.dicInfo[rewardList[i].id].icon;
                    obj.transform.Find("propImg").GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/props/"+ imgName);
                    // A quantity of 5 displays as "x5".
                    obj.transform.Find("Text").GetComponent<Text>().text = "x" + rewardList[i].quantity;
                    obj.transform.localScale = Vector3.one;
                    obj.SetActive(true);
                }

                rewardView.SetActive(true);
                haveGetView.SetActive(int.Parse(mailData.state.ToString()) == 2);
                getBtn.gameObject.SetActive(!(int.Parse(mailData.state.ToString()) == 2));
            }
            else
            {
                rewardView.SetActive(false);
            }
        }
    }

    private void OnClickGet()
    {
        Singleton<MailModel>.Instance.ReqTakeMailReward(mailData.guid,()=> {
            haveGetView.SetActive(true);
            getBtn.gameObject.SetActive(false);

            // mailData is the same object the mail list row was built from, so the list shows
            // state 2 the next time it is rebuilt.
            mailData.state = 2;
        });
    }
}
