/*
 * Personal info panel: OnAwake caches the name, ID, avatar, currency texts and change-account
 * button by child path, and OnStart runs Initialize, which wires the button, writes amounts and
 * player data from PlayerModel and hands the crystal display to GameSwitchMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonalInfoHandler : BaseUI
{
	private Button bindBtn;

	private Button changeAccount;

	private Text txtBind;

	private Text name;

	private Text id;

	private Text txtTelephoneNum;

	private Text txtGold;

	private Text txtDiamon;

	private Text txtCrystal;

	private GameObject goTip;

	private Image icon;

	public override EnumUIType GetUIType()
	{
		return EnumUIType.PersonalInfoPanel;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		name = base.transform.Find("Personal/name").GetComponent<Text>();
		id = base.transform.Find("Personal/ID/Idcard").GetComponent<Text>();
		id = base.transform.Find("Personal/ID/Idcard").GetComponent<Text>();
		icon = base.transform.Find("Personal/icon").GetComponent<Image>();
		txtGold = base.transform.Find("ctrlGold/GodlCoinBtn/txtnum").GetComponent<Text>();
		txtDiamon = base.transform.Find("ctrlGold/DiamonBtn/txtnum").GetComponent<Text>();
		txtCrystal = base.transform.Find("ctrlGold/CrystalBtn/txtnum").GetComponent<Text>();
		changeAccount = base.transform.Find("btnChangeAccount").GetComponent<Button>();
	}

	protected override void OnStart()
	{
		base.OnStart();
		Initialize();
	}

	private void Initialize()
	{
		changeAccount.onClick.AddListener(OnChangeAccount);
		UpdateGold();
		UpdatePlayInfo();
		// The crystal amount's visibility follows the Currency_cryst switch, as it does in the
		// lobby.
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Currency_cryst, Find("ctrlGold/CrystalBtn").gameObject);
	}

	/// <summary>
	/// Opens the bind phone panel only when IsBinded reports no bound phone.
	/// </summary>
	public void OnBindPhone()
	{
		if (!IsBinded())
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.BindPhonePanel);
		}
	}

	private void UpdatePlayInfo()
	{
		name.text = Singleton<PlayerModel>.Instance.Name;
		// Shows the bare ID, while the lobby prefixes it with "ID:".
		id.text = Singleton<PlayerModel>.Instance.ID.ToString();
		// The avatar loads in a coroutine on this panel, so it stops if the panel goes inactive
		// first.
		StartCoroutine(UIUtil.LoadImage(icon, Singleton<PlayerModel>.Instance.ImgURL));
	}

	private void UpdateBindState()
	{
		bool flag = IsBinded();
		txtTelephoneNum.gameObject.SetActive(flag);
		goTip.SetActive(!flag);
		if (flag)
		{
			txtBind.text = "已绑定手机";
			txtTelephoneNum.text = GetMyTelephoneNum();
		}
		else
		{
			txtBind.text = "去绑定手机";
		}
	}

	private string GetMyTelephoneNum()
	{
		return "123***7894";
	}

	private bool IsBinded()
	{
		return false;
	}

	public void OnChangeAccount()
	{
		// Switching account is left entirely to PlayerModel.LogOut; the panel changes no state of
		// its own.
		Singleton<PlayerModel>.Instance.LogOut();
	}

	private void UpdateGold()
	{
		txtGold.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Gold);
		// The diamond text is filled from PlayerModel.Energy.
		txtDiamon.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Energy);
		txtCrystal.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Crystal);
	}
}
