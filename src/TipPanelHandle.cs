/*
 * General confirm dialog driven by a Tip passed to SetUI. It fills the message and button labels,
 * decides whether the cancel button shows, and wires both buttons to close the panel and then run
 * the tip's callbacks. While it is open, the play collider is off and the UI event system is on;
 * OnDestroy turns the collider back on.
 */
using UnityEngine;
using UnityEngine.UI;

//
// 通用提示框
//
public class TipPanelHandle : BaseUI
{
	public override EnumUIType GetUIType ()
	{
		return EnumUIType.TipPanel;
	}
	private Text contentText;
	private Text cancelTxt;
	private Button cancelBtn;
	private Text okText;
	private Button okBtn;

	protected override int UIOrder {
		get {
			return 0;
		}
	}

    protected override EnumAnimationType AnimType
    {
        get
        {
            return EnumAnimationType.None;
        }
    }

    private void Init()
	{
		contentText = this.transform.Find("Content").GetComponent<Text>();

		cancelBtn = this.transform.Find("btn/cancelBtn").GetComponent<Button>();
		cancelTxt = this.transform.Find("btn/cancelBtn/Text").GetComponent<Text>();
		okBtn = this.transform.Find("btn/okBtn").GetComponent<Button>();
		okText = this.transform.Find("btn/okBtn/Text").GetComponent<Text>();
	}

	protected override void OnAwake()
    {
        base.OnAwake();
		Init();
	}

	protected override void OnStart()
	{
        UIUtil.ActiveUIEventSystem(true);
        Debug.Log("TipPanelHandle");
        GameManager._Instance.SetPlayCollider(false);
	}

	protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        Tip tip = (Tip)uiParams[0];
		contentText.text = tip.text;
		if (string.IsNullOrEmpty (contentText.text)) {
			contentText.text = "未知信息";
		}
		// Empty label texts leave whatever the button showed before, so a repeated SetUI can keep
		// the previous tip's labels.
		if (!string.IsNullOrEmpty (tip.okText)) {
			okText.text = tip.okText;
		}

		if (!string.IsNullOrEmpty (tip.cancelText)) {
			cancelTxt.text = tip.cancelText;
		}

		okAction = tip.okAction;
		cancelAction = tip.cancelAction;

		cancelBtn.gameObject.SetActive (cancelAction != null || tip.showCanelBtn); 

		// Listeners are cleared so that repeated SetUI calls do not stack them. CloseUI is added
		// before the callback, so it runs first.
		okBtn.onClick.RemoveAllListeners ();
		cancelBtn.onClick.RemoveAllListeners ();

		// 关闭页面
		okBtn.onClick.AddListener (CloseUI);
		cancelBtn.onClick.AddListener (CloseUI);

		// 处理回调
		if (okAction != null) {
			okBtn.onClick.AddListener (okAction);
		}

		if (cancelAction != null) {
			cancelBtn.onClick.AddListener (cancelAction);
		}
	}

	private UnityEngine.Events.UnityAction cancelAction;
	private UnityEngine.Events.UnityAction okAction;

    protected void OnDestroy()
	{
        GameManager._Instance.SetPlayCollider(true);
	}
}
