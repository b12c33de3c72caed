/*
 * Invite-code entry panel. The bind button checks the typed code locally and forwards it to
 * InviteFriendModel.ReqBindCode. A failed bind comes back through the UPDATE_INVITE_CODE_VIEW
 * message, which is subscribed on start and removed on destroy, and its error code is shown in the
 * tip.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputCodeHandle : BaseUI
{
    Button btnBind;
    GameObject goTip;
    InputField inputCode;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.InputCodePanel;
    }

    protected override void OnAwake()
    {
        btnBind = transform.Find("btnBind").GetComponent<Button>();
        inputCode = transform.Find("InputCode").GetComponent<InputField>();
        goTip = transform.Find("txtErrorTip").gameObject;
       
    }
    protected override void OnStart()
    {
        base.OnStart();
        Initialize();
        MessageCenter.Instance.AddListener("UPDATE_INVITE_CODE_VIEW", UpdateView);
    }
    void Initialize()
    {
        btnBind.onClick.AddListener(OnBindCode);
        goTip.SetActive(false);
    }

    void OnBindCode()
    {
        // Empty input shows the tip with whatever text it already has. More than 10 characters
        // also replaces the tip text. Codes of 1 to 10 characters are sent to the server.
        if (inputCode.text == "")
        {
            goTip.SetActive(true);
            return;
        }
        //为10位是目前公司生成的Id
        if (inputCode.text.Length > 10)
        {
            goTip.SetActive(true);
            goTip.GetComponent<Text>().text = "请输入正确的6位好友码";
            return;
        }
        InviteFriendModel.Instance.ReqBindCode(inputCode.text);

    }

    public void UpdateView(Message mess)
    {
        goTip.SetActive(true);
        Text txt = goTip.GetComponent<Text>();
        if (mess != null)
        {
            // Only these two codes change the text. Any other code, or a null message, shows the
            // tip with its previous text.
            if (mess["error"].ToString() == "101030")
                txt.text = "请输入正确的6位好友码";
            else if (mess["error"].ToString() == "101029")
                txt.text = "好友个数已经到达了上限";
        }
    }
    public void OnDestroy()
    {
        MessageCenter.Instance.RemoveListener("UPDATE_INVITE_CODE_VIEW", UpdateView);
    }
}
