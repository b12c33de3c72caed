/*
 * Collects a name and ID-card number, rejects empty fields locally, and sends
 * req_auth_idcard_verify. A response code of 100000 closes the panel, shows a success tip and
 * switches to the Main scene. Any other code shows the matching error text, and confirming that
 * tip logs the player out.
 */
using UnityEngine;
using UnityEngine.UI;
using RO;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RealNamePanelHandle : BaseUI {

	private InputField inputName;

	private InputField inputID;

	private Button btn;

	public override EnumUIType GetUIType()
	{
		return EnumUIType.RealNamePanel;
	}

	protected override int UIOrder
	{
		get { return 0; }
	}

	protected override EnumAnimationType AnimType
	{
		get { return EnumAnimationType.None; }
	}
	void Init()
	{
		inputName = transform.Find("InputName").GetComponent<InputField>();
		inputID = transform.Find("InputID").GetComponent<InputField>();
		btn = transform.Find("Btn").GetComponent<Button>();
	}
	protected override void OnStart()
	{
		Init();
		btn.onClick.AddListener(RealName);
	}

	void RealName()
	{
		C2SSprotoType.req_auth_idcard_verify.request rt = new C2SSprotoType.req_auth_idcard_verify.request();
		rt.name = inputName.text;
		rt.idcard = inputID.text;
		rt.appId = "APP_ID_PLACEHOLDER";
		// The app id depends on the build: GameManager.IsDefault() selects the second value.
		if (GameManager.IsDefault())
		{
			rt.appId = "DEFAULT_APP_ID_PLACEHOLDER";
		}
		

		// The click is reported before validation, so empty submissions are counted too.
		Singleton<MessageManager>.Instance.ReqClickEvent((int)WebPost.Platform.kTrueName);
		// Only emptiness is checked here, and any other validation is left to the server's error
		// code.
		if (string.IsNullOrEmpty(rt.name)||string.IsNullOrEmpty(rt.idcard))
		{
			Tip tip = new Tip();
			tip.text = "请输入正确信息";
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
			return;
		}
        NetSender.Send<C2SProtocol.req_auth_idcard_verify>(rt, delegate (Sproto.SprotoTypeBase response) {
			// The response is cast with as, so a response of another type would leave req null.
			var req = response as C2SSprotoType.req_auth_idcard_verify.response;
			if (req.error_code==100000)
			{
				CloseUI();
				Singleton<UIManager>.Instance.ShowTips("认证成功", EnumTipType.Name_Success);
				GameManager._Instance.ChangeScene(EnumSceneType.Main);
			}
			else
			{
				Tip tip = new Tip();
				tip.text = Singleton<ErrorCodeModel>.Instance.ErrorMessage(req.error_code);
				tip.okAction = () =>
				{
					Singleton<PlayerModel>.Instance.LogOut();
				};
				Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, tip);
			}
		});
	}
}
