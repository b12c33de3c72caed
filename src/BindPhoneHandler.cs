/*
 * Phone-binding panel: OnAwake finds the number and code fields and the two buttons by child path,
 * and OnStart then wires the buttons to OnGetCode and OnBindPhone.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class BindPhoneHandler : BaseUI
{
	private InputField num;

	private InputField code;

	private Button getCode;

	private Button sure;

	public override EnumUIType GetUIType()
	{
		return EnumUIType.BindPhonePanel;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		num = base.transform.Find("inputNum").GetComponent<InputField>();
		code = base.transform.Find("inputCode").GetComponent<InputField>();
		getCode = base.transform.Find("btnGetCode").GetComponent<Button>();
		sure = base.transform.Find("btnSure").GetComponent<Button>();
	}

	protected override void OnStart()
	{
		base.OnStart();
		// Wiring waits for OnStart so the button fields found in OnAwake are already set.
		Initialize();
	}

	private void Initialize()
	{
		getCode.onClick.AddListener(OnGetCode);
		sure.onClick.AddListener(OnBindPhone);
	}

	public void OnGetCode()
	{
	}

	public void OnBindPhone()
	{
	}
}
