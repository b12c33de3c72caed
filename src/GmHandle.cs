/*
 * Debug console panel. Send forwards the input text as a gm command and logs the sent line, the
 * response and any help text above earlier output. UnLock builds a pass-level request from a level
 * count typed into the same field. Both go through NetSender with callbacks that cast the response
 * to the matching type.
 */
using C2SSprotoType;
using UnityEngine;
using UnityEngine.UI;

public class GmHandle : BaseUI
{
    public override EnumUIType GetUIType()
    {
        return EnumUIType.GMPanel;
    }

    InputField Input;
    Button okBtn;

    Button unLockBtn;

    Text content;
    protected override void OnAwake()
    {
        base.OnAwake();
        Input = transform.Find("InputField").GetComponent<InputField>();
        okBtn = transform.Find("okBtn").GetComponent<Button>();

        unLockBtn = transform.Find("unLockBtn").GetComponent<Button>();
        content = transform.Find("Scroll View/Viewport/Content/Text").GetComponent<Text>();
    }
    protected override void OnStart()
    {
        base.OnStart();

        okBtn.onClick.AddListener(Send);
        unLockBtn.onClick.AddListener(UnLock);
    }

    void Send()
    {
        C2SSprotoType.gm.request req = new C2SSprotoType.gm.request();
        req.cmd = Input.text;
        // Lines are prepended, so the newest entry stays at the top of the scroll text.
        content.text="send: "+Input.text +"\n" +content.text;

        NetSender.Send<C2SProtocol.gm>(req, (response) =>
        {
            var data = response as C2SSprotoType.gm.response;

            // Only code 100000 takes the success branch; any other code is shown through
            // ErrorCodeModel's message.
            if (data.error_code == 100000)
            {

                UIManager.Instance.ShowTips("请求成功", EnumTipType.GM_ReqSuccess);
                content.text="rsp: "+Input.text +"\n" +content.text;
                if (data.help != null)
                {
                    content.text="help: "+ data.help +"\n" +content.text;
                }
            }
            else
            {
                UIManager.Instance.ShowTips(ErrorCodeModel.Instance.ErrorMessage(data.error_code));
            }
        });


    }

    public void UnLock()
    {
        int max;
        // A failed parse leaves max at 0, so text like abc falls back to 350, as does 500, while
        // 20 keeps 20.
        int.TryParse(Input.text, out max);
        if (max <= 0 || max >= 350)
        {
            max = 350;
        }

        C2SSprotoType.req_pass_user_info.request request = new C2SSprotoType.req_pass_user_info.request();
        var levels = new System.Collections.Generic.List<C2SSprotoType.user_info_level>();
        // Builds levels 0 through max-1, each with 3 stars; max 20 gives entries 0 to 19.
        for (int i = 0; i < max; i++)
        {
            var _level = new C2SSprotoType.user_info_level();
            _level.normal_level = i;
            _level.normal_star = 3;
            levels.Add(_level);
             
        }

        request.level = levels;
      

        NetSender.Send<C2SProtocol.req_pass_user_info>(request, (rsp) =>
        {
            var data = rsp as C2SSprotoType.req_pass_user_info.response;

            if (data.error_code == 100000)
            {
                Debug.Log("成功  重登游戏 ");
            }
        });
    }
}
