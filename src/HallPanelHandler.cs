/*
 * Lobby panel: it shows the player's name, ID, avatar and three currency amounts, routes each
 * button to a panel or scene, and reacts to MessageCenter events. OnAwake caches the currency
 * texts and asks GamePlayModule for guide progress; OnStart wires the buttons and subscribes seven
 * handlers, then InitData fires the mail, shop and gift requests and fills activeDic. Incoming
 * messages drive the rest: GuidProgress sets the guide flags in AppConst, InvestmentInfo and
 * UpdateTaskIcon show or hide buttons, UpdateRedDot marks them, and UpdateCurrency repaints
 * amounts from PlayerModel. OnDestroy drops every subscription made in OnStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HallPanelHandler : BaseUI
{
	/// <summary>
	/// Maps a button's child name to its Button so messages can name a button by string; filled
	/// once by InitIconDic and read by UpdateTaskIcon and UpdateRedDot.
	/// </summary>
	private Dictionary<string, Button> activeDic = new Dictionary<string, Button>();

	private Text goldTxt;

	private Text diamonTxt;

	private Text crystalTxt;

	private Button gBtn;

	private Button goldBtn;

	private Image icon;

	private Text idcard;

	private Text playername;

	private Button personalBtn;

	private Button setBtn;

	private Button customerBtn;

	private Button mailBtn;

	private Button firstRechargeBtn;

	private Button investBtn;

	private Button turntableBtn;

	private Button rewardTaskBtn;

	private Button redPaperBtn;

	private Button inviteBtn;

	private Button shopBtn;

	private Button generalGame;

	private Button endLessGame;

	/// <summary>
	/// Resolved from ModuleManager in the field initializer, so it is already set when OnAwake
	/// calls into it.
	/// </summary>
	private GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();

	private AsyncOperation asyncOp;

	protected override int UIOrder => 0;

	/// <summary>
	/// Each property below finds its child on first read and caches it; Transform.Find yields null
	/// for a missing path, so a renamed child makes GetComponent throw on that first read.
	/// </summary>
	public Image Icon
	{
		get
		{
			if (icon == null)
			{
				icon = base.transform.Find("Personal/head").GetComponent<Image>();
			}
			return icon;
		}
	}

	public Text Idcard
	{
		get
		{
			if (idcard == null)
			{
				idcard = base.transform.Find("Personal/ID").GetComponent<Text>();
			}
			return idcard;
		}
	}

	public Text PlayerName
	{
		get
		{
			if (playername == null)
			{
				playername = base.transform.Find("Personal/name").GetComponent<Text>();
			}
			return playername;
		}
	}

	public Button PersonalBtn
	{
		get
		{
			if (personalBtn == null)
			{
				personalBtn = base.transform.Find("Personal/bg/icon").GetComponent<Button>();
			}
			return personalBtn;
		}
	}

	public Button SetBtn
	{
		get
		{
			if (setBtn == null)
			{
				setBtn = base.transform.Find("SetBtn").GetComponent<Button>();
			}
			return setBtn;
		}
	}

	public Button CustomerBtn
	{
		get
		{
			if (customerBtn == null)
			{
				customerBtn = base.transform.Find("TopActive/customerBtn").GetComponent<Button>();
			}
			return customerBtn;
		}
	}

	public Button MailBtn
	{
		get
		{
			if (mailBtn == null)
			{
				mailBtn = base.transform.Find("TopActive/mailBtn").GetComponent<Button>();
			}
			return mailBtn;
		}
	}

	public Button FirstRechargeBtn
	{
		get
		{
			if (firstRechargeBtn == null)
			{
				firstRechargeBtn = base.transform.Find("MidActive/firstRechargeBtn").GetComponent<Button>();
			}
			return firstRechargeBtn;
		}
	}

	public Button InvestBtn
	{
		get
		{
			if (investBtn == null)
			{
				investBtn = base.transform.Find("MidActive/investBtn").GetComponent<Button>();
			}
			return investBtn;
		}
	}

	public Button TurntableBtn
	{
		get
		{
			if (turntableBtn == null)
			{
				turntableBtn = base.transform.Find("MidActive/turntableBtn").GetComponent<Button>();
			}
			return turntableBtn;
		}
	}

	public Button RewardTaskBtn
	{
		get
		{
			if (rewardTaskBtn == null)
			{
				rewardTaskBtn = base.transform.Find("MidActive/rewardTaskBtn").GetComponent<Button>();
			}
			return rewardTaskBtn;
		}
	}

	public Button RedPaperBtn
	{
		get
		{
			if (redPaperBtn == null)
			{
				redPaperBtn = base.transform.Find("MidActive/redPaperBtn").GetComponent<Button>();
			}
			return redPaperBtn;
		}
	}

	public Button InviteBtn
	{
		get
		{
			if (inviteBtn == null)
			{
				inviteBtn = base.transform.Find("MidActive/inviteBtn").GetComponent<Button>();
			}
			return inviteBtn;
		}
	}

	public Button ShopBtn
	{
		get
		{
			if (shopBtn == null)
			{
				shopBtn = base.transform.Find("MidActive/shopBtn").GetComponent<Button>();
			}
			return shopBtn;
		}
	}

	public Button GeneralGame
	{
		get
		{
			if (generalGame == null)
			{
				generalGame = base.transform.Find("GameItem/generalGame").GetComponent<Button>();
			}
			return generalGame;
		}
	}

	public Button EndLessGame
	{
		get
		{
			if (endLessGame == null)
			{
				endLessGame = base.transform.Find("GameItem/endLessGame").GetComponent<Button>();
			}
			return endLessGame;
		}
	}

	protected override EnumAnimationType AnimType => EnumAnimationType.None;

	public override EnumUIType GetUIType()
	{
		return EnumUIType.HallPanel;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		// These texts and buttons are looked up eagerly because OnStart and the currency handlers
		// use the fields directly, not through lazy properties.
		goldTxt = Find("PersonInfo/GodlCoinBtn/Text").GetComponent<Text>();
		diamonTxt = Find("PersonInfo/DiamonBtn/Text").GetComponent<Text>();
		crystalTxt = Find("PersonInfo/CrystalBtn/Text").GetComponent<Text>();
		gBtn = Find("GBtn").GetComponent<Button>();
		goldBtn = Find("PersonInfo/GodlCoinBtn").GetComponent<Button>();
		gamePlayModule.GetGuidProgress();
	}

	protected override void OnStart()
	{
		GeneralGame.onClick.AddListener(OnGeneralGame);
		EndLessGame.onClick.AddListener(OnClickEndlessGame);
		gBtn.onClick.AddListener(delegate
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.GMPanel);
		});
		SetBtn.onClick.AddListener(delegate
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.SetPanel);
		});
		PersonalBtn.onClick.AddListener(delegate
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.PersonalInfoPanel);
		});
		goldBtn.onClick.AddListener(delegate
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
		});
		// The three REFRESH_ events share UpdateCurrency, which rereads all three amounts whatever
		// the message carries.
		Singleton<MessageCenter>.Instance.AddListener("UPDATE_TASK_ICON_VIEW", UpdateTaskIcon);
		Singleton<MessageCenter>.Instance.AddListener("UPDATE_RED_DOT", UpdateRedDot);
		Singleton<MessageCenter>.Instance.AddListener("REQ_INVESTMENT_ACTIVITY", InvestmentInfo);
		Singleton<MessageCenter>.Instance.AddListener("REFRESH_GOLD", UpdateCurrency);
		Singleton<MessageCenter>.Instance.AddListener("REFRESH_ENERGY", UpdateCurrency);
		Singleton<MessageCenter>.Instance.AddListener("REFRESH_CRYSTAL", UpdateCurrency);
		Singleton<MessageCenter>.Instance.AddListener("GET_GUIDE_PROGRESS", GuidProgress);
		CustomerBtn.onClick.AddListener(OnClickCustomer);
		MailBtn.onClick.AddListener(OnClickMailBtn);
		FirstRechargeBtn.onClick.AddListener(OnClickFirstRecharge);
		InvestBtn.onClick.AddListener(OnClickInvest);
		TurntableBtn.onClick.AddListener(OnClickTurntable);
		RewardTaskBtn.onClick.AddListener(OnClickRewardTask);
		RedPaperBtn.onClick.AddListener(OnClickRedPaper);
		InviteBtn.onClick.AddListener(OnClickInvite);
		ShopBtn.onClick.AddListener(OnClickShop);
		// InitData must follow the button wiring: InitIconDic reads the mailBtn field, which is
		// filled only because the MailBtn property was read above.
		InitData();
		UpdatePersonInfo();
		// The avatar coroutine runs on this panel, so Unity stops it if the panel is deactivated
		// or destroyed before the image loads.
		StartCoroutine(UIUtil.LoadImage(Icon, Singleton<PlayerModel>.Instance.ImgURL));
		Singleton<PlayerModel>.Instance.curLevel = null;
		Singleton<PlayerModel>.Instance.curPackage = null;
		ShowEditor();
		// Each id handed to GameSwitchMgr is the function switch that controls that object's
		// visibility.
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Service, CustomerBtn.gameObject);
	}

	private void ShowEditor()
	{
		// Only the exact environment string "PRO" hides the GM button; any other value shows it.
		if (AppConst.Environment == "PRO")
		{
			base.transform.Find("GBtn").gameObject.SetActive(value: false);
		}
		else
		{
			base.transform.Find("GBtn").gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// Turns the server's guide progress into AppConst.isGuid and AppConst.GuidStep; step 7 always
	/// goes with isGuid false. Traces with error code 100000: empty progress sets isGuid true and
	/// step 0, then opens NoviceGiftPanel if the FirstGuide switch is open or else sets step 1; a
	/// first count of 3 gives isGuid true and step 3; a count of 0 gives step 1; a count of 9 gives
	/// isGuid false and step 7.
	/// </summary>
	private void GuidProgress(Message msg)
	{
		C2SSprotoType.get_newbie_guide_progress.response response = msg["msg"] as C2SSprotoType.get_newbie_guide_progress.response;
		if (response.error_code == 100000L)
		{
			if (response.progress.Count == 0)
			{
				AppConst.isGuid = true;
				AppConst.GuidStep = 0;
				if (GameSwitchMgr._instance.IsFunctionOpen((int)EnumSwitchType.FirstGuide))
				{
					Singleton<UIManager>.Instance.OpenUI(EnumUIType.NoviceGiftPanel);
				}
				else
				{
					AppConst.GuidStep = 1;
				}
			}
			// When GameManager.IsDefault() is false the guide is switched off with step 7, even
			// after the empty-progress branch above set its values or opened NoviceGiftPanel.
			if (!GameManager.IsDefault())
			{
				AppConst.isGuid = false;
				AppConst.GuidStep = 7;
				return;
			}
			if (response.progress.Count == 0)
			{
				return;
			}
			// Only the first progress entry is read, and only once the list is known to be
			// non-empty.
			if (response.progress[0].count < 7)
			{
				AppConst.isGuid = true;
			}
			else
			{
				AppConst.isGuid = false;
				AppConst.GuidStep = 7;
				return;
			}
			// A count of 0 is raised to step 1, so with non-empty progress the step here lands in
			// 1 to 6.
			if (response.progress[0].count == 0)
			{
				AppConst.GuidStep = 1;
			}
			else
			{
				AppConst.GuidStep = (int)response.progress[0].count;
			}
		}
		else
		{
			// Any other error code shows a tip with the text ErrorCodeModel gives for that code
			// and leaves the guide flags untouched.
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(Singleton<ErrorCodeModel>.Instance.ErrorMessage(response.error_code)));
		}
	}

	/// <summary>
	/// Sets isBuyInvest true when can_buy is 0, and asks GamePlayModule to update the investment
	/// icon only when no status entry is 0 or 1. For example, status [2, 2] or an empty list
	/// reaches the update call, while [2, 1] returns early.
	/// </summary>
	private void InvestmentInfo(Message msg)
	{
		C2SSprotoType.req_investment_activity.response response = msg["msg"] as C2SSprotoType.req_investment_activity.response;
		if (response.error_code == 100000)
		{
			AppConst.isBuyInvest = response.can_buy == 0;
			for (int i = 0; i < response.status.Count; i++)
			{
				if (response.status[i] == 0 || response.status[i] == 1)
				{
					return;
				}
			}
			gamePlayModule.UpdateTaskIconView("investBtn", 1);
		}
		else
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(Singleton<ErrorCodeModel>.Instance.ErrorMessage(response.error_code)));
		}
	}

	/// <summary>
	/// Called once from OnStart, which matters because InitIconDic uses Dictionary.Add and would
	/// throw on a repeated key.
	/// </summary>
	private void InitData()
	{
		Singleton<MailModel>.Instance.ReqGetMailList();
		Singleton<ShopModel>.Instance.Send();
		PriveLio.Platform.Init();
		InitIconDic();
		ReqGiftData();
		PlayerName.text = Singleton<PlayerModel>.Instance.Name;
		Idcard.text = "ID:" + Singleton<PlayerModel>.Instance.ID;
		InitRedDot();
		UpdateFuncState();
	}

	/// <summary>
	/// Hands each switchable lobby object to GameSwitchMgr with its switch id; the default null
	/// message lets InitData call it without arguments.
	/// </summary>
	private void UpdateFuncState(Message msg = null)
	{
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Investment, InvestBtn.gameObject);
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Currency_cryst, Find("PersonInfo/CrystalBtn").gameObject);
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.DailyAward, RedPaperBtn.gameObject);
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.InviteFriend, InviteBtn.gameObject);
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.TaskAward, RewardTaskBtn.gameObject);
		GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.FirstRecharge, FirstRechargeBtn.gameObject);
	}

	private void ReqGiftData()
	{
		// Each gift request is sent only when its function switch is open.
		if (GameSwitchMgr._instance.IsFunctionOpen((int)EnumSwitchType.FirstRecharge))
		{
			Singleton<FristChargeModel>.Instance.ReqFristCharge(0);
		}
		if (GameSwitchMgr._instance.IsFunctionOpen((int)EnumSwitchType.Investment))
		{
			gamePlayModule.SendOpenInvestmenPanel();
		}
	}

	private void InitIconDic()
	{
		// Keys must match the btnName strings in messages and the names UpdateRedDot looks up,
		// since both index this dictionary by them.
		activeDic.Add("firstRechargeBtn", FirstRechargeBtn);
		// Reads the backing field rather than the property; it is set by now because OnStart reads
		// MailBtn before calling InitData.
		activeDic.Add("mailBtn", mailBtn);
		activeDic.Add("redPaperBtn", RedPaperBtn);
		activeDic.Add("rewardTaskBtn", RewardTaskBtn);
		activeDic.Add("inviteBtn", InviteBtn);
		activeDic.Add("investBtn", InvestBtn);
		activeDic.Add("turntableBtn", TurntableBtn);
	}

	/// <summary>
	/// isClose of 1 hides the named button, any other integer shows it, and a name missing from
	/// activeDic is ignored; for example btnName "investBtn" with isClose 1 deactivates the
	/// investment button. int.Parse throws if isClose is not an integer string.
	/// </summary>
	private void UpdateTaskIcon(Message msg)
	{
		string key = msg["btnName"].ToString();
		if (activeDic.ContainsKey(key))
		{
			activeDic[key].gameObject.SetActive(int.Parse(msg["isClose"].ToString()) != 1);
		}
	}

	private void InitRedDot()
	{
		Singleton<MessageManager>.Instance.UpdateAllRedDot();
	}

	/// <summary>
	/// Maps a red dot id to its lobby button and sets the dot through UITool; isShow must be a
	/// boxed bool or the cast throws, and ids outside the six cases are ignored. For example an id
	/// equal to RedDotType.Mail toggles the dot on the mail button.
	/// </summary>
	private void UpdateRedDot(Message msg)
	{
		int num = int.Parse(msg["redID"].ToString());
		bool isShow = (bool)msg["isShow"];
		RedDotType redDotType = (RedDotType)num;
		Debug.Log("======红点类型" + redDotType);
		switch (redDotType)
		{
		case RedDotType.DailyRedPacketTask:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["redPaperBtn"].gameObject, isShow);
			break;
		case RedDotType.Mail:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["mailBtn"].gameObject, isShow);
			break;
		case RedDotType.OfferRewardTask:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["rewardTaskBtn"].gameObject, isShow);
			break;
		case RedDotType.Popularize:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["inviteBtn"].gameObject, isShow);
			break;
		case RedDotType.Turntable:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["turntableBtn"].gameObject, isShow);
			break;
		case RedDotType.Investment:
			Singleton<UITool>.Instance.UpdateRedDotState(activeDic["investBtn"].gameObject, isShow);
			break;
		}
	}

	private void Update()
	{
	}

	public void OnGeneralGame()
	{
		GameManager._Instance.ChangeScene(EnumSceneType.Play);
	}

	public void OnClickEndlessGame()
	{
		GameManager._Instance.ChangeScene(EnumSceneType.Endless);
	}

	/// <summary>
	/// The diamond text is filled from PlayerModel.Energy, not a separate diamond amount.
	/// </summary>
	private void UpdatePersonInfo()
	{
		goldTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Gold);
		diamonTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Energy);
		crystalTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Crystal);
	}

	/// <summary>
	/// Same writes as UpdatePersonInfo, with the Message parameter so it fits MessageCenter
	/// listeners; the message itself is not read.
	/// </summary>
	private void UpdateCurrency(Message msg)
	{
		goldTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Gold);
		diamonTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Energy);
		crystalTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Crystal);
	}

	public void OnClickCustomer()
	{
		Debug.Log("--------> 点击 客服");
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.CustomerPanel);
	}

	public void OnClickMailBtn()
	{
		Debug.Log("--------> 点击 邮件");
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.MailCenterPanel);
	}

	public void OnClickFirstRecharge()
	{
		// The click is reported with its GameDot id before the panel opens; the turntable, invite,
		// shop and customer buttons report nothing.
		Singleton<MessageManager>.Instance.ReqClickEvent((int)GameDot.FirstGift);
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.FristRechargePanel, 1);
	}

	public void OnClickInvest()
	{
		Singleton<MessageManager>.Instance.ReqClickEvent((int)GameDot.Investment);
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.InvestmentPanel);
	}

	public void OnClickTurntable()
	{
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.TurntablePanel);
	}

	public void OnClickRewardTask()
	{
		Singleton<MessageManager>.Instance.ReqClickEvent((int)GameDot.XuanShang);
		// While the guide is active and GameManager.IsDefault() is true, the reward task panel
		// stays closed and a guide tip pointing to endless mode is shown instead; the click is
		// reported either way.
		if (AppConst.isGuid && GameManager.IsDefault())
		{
			Singleton<UIManager>.Instance.ShowTips("请尽快前往无尽模式完成新手引导", EnumTipType.Guide_ToDo);
		}
		else
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.RewardTaskPanel);
		}
	}

	public void OnClickRedPaper()
	{
		Singleton<MessageManager>.Instance.ReqClickEvent((int)GameDot.EveryDay);
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.EveryDayTaskPanel);
	}

	public void OnClickInvite()
	{
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.InviteFriendPanel);
	}

	public void OnClickShop()
	{
		Debug.Log("--------> 点击 商城");
		Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
	}

	/// <summary>
	/// Removes the same seven subscriptions OnStart made, so the MessageCenter singleton stops
	/// calling handlers that write to this panel's destroyed Text components.
	/// </summary>
	public void OnDestroy()
	{
		Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_TASK_ICON_VIEW", UpdateTaskIcon);
		Singleton<MessageCenter>.Instance.RemoveListener("UPDATE_RED_DOT", UpdateRedDot);
		Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_GOLD", UpdateCurrency);
		Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_ENERGY", UpdateCurrency);
		Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_CRYSTAL", UpdateCurrency);
		Singleton<MessageCenter>.Instance.RemoveListener("REQ_INVESTMENT_ACTIVITY", InvestmentInfo);
		Singleton<MessageCenter>.Instance.RemoveListener("GET_GUIDE_PROGRESS", GuidProgress);
	}
}
