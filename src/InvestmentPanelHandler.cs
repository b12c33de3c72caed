/*
 * Investment activity panel. On awake it finds its widgets, subscribes to three message-center
 * events and asks the server for the activity state; the replies then drive the UI. RefreshUI sets
 * the buy button, the two reward slots and the item list. BuyInvestmentRsp handles the purchase
 * result and re-arms the items, and RefreshAwardItemRsp handles one claimed item and can update
 * the entry icon once nothing is left to claim. Item status 1 is claimable and 2 claimed, and
 * isReadyBuy, set by RefreshBuyBtn, picks the text shown on status-0 items. OnDestroy removes the
 * same three listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class InvestmentPanelHandler : BaseUI
{
	Button buySeven;
	GameObject readyBuy;
	Transform rewards;
	Transform items;

	/// <summary>
	/// True when the server reports can_buy == 0; then the buy button is hidden and the readyBuy
	/// object shown.
	/// </summary>
	bool isReadyBuy = false;

	GamePlayModule gamePlayModule;

	/// <summary>
	/// Callback taken from the first SetUI parameter, run on OnBtnRelease and then cleared.
	/// </summary>
	private Action ac;

	public override EnumUIType GetUIType ()
	{
		return EnumUIType.InvestmentPanel;
	}

	protected override void OnAwake ()
	{
		base.OnAwake ();
		this.buySeven = this.Find ("panel/buyBtn/buySeven").GetComponent<Button> ();
		this.readyBuy = this.Find ("panel/buyBtn/readyBuy").gameObject;

		this.rewards = UnityHelper.FindTheChild (gameObject, "rewards");
		this.items = UnityHelper.FindTheChild (gameObject, "items");

		gamePlayModule = ModuleManager.Instance.Get<GamePlayModule> ();
		// Listeners are added before the request goes out, so the handlers are in place when the
		// replies are dispatched.
		Singleton<MessageCenter>.Instance.AddListener ("REQ_INVESTMENT_ACTIVITY", RefreshUI);
		Singleton<MessageCenter>.Instance.AddListener ("REQ_INVESTMENT_AWARD", RefreshAwardItemRsp);
		Singleton<MessageCenter>.Instance.AddListener ("REQ_INVESTMENT_BUY", BuyInvestmentRsp);
		//创建 消息
		gamePlayModule.SendOpenInvestmenPanel ();
	}

	private void OnDestroy ()
	{
		Singleton<MessageCenter>.Instance.RemoveListener ("REQ_INVESTMENT_ACTIVITY", RefreshUI);
		Singleton<MessageCenter>.Instance.RemoveListener ("REQ_INVESTMENT_AWARD", RefreshAwardItemRsp);
		Singleton<MessageCenter>.Instance.RemoveListener ("REQ_INVESTMENT_BUY", BuyInvestmentRsp);
	}


	void BuyPlane ()
	{
		gamePlayModule.SendInvestmenBuyReq ();
	}

	void InitAwardUI (List<C2SSprotoType.prop> props)
	{
		// Fills exactly two reward slots from props[0] and props[1], so a shorter list throws;
		// names come from the item config keyed by prop id.
		for (int i = 0; i < 2; i++) {
			rewards.GetChild (i).Find ("txtNum").GetComponent<Text> ().text = string.Format ("x{0}", props [i].quantity);
			rewards.GetChild (i).Find ("name").GetComponent<Text> ().text = ConfigManager.ItemConfg.dicInfo [props [i].id].name;
		}
	}

	//请求活动
	private void RefreshUI (Message msg)
	{
		C2SSprotoType.req_investment_activity.response data = msg ["msg"] as C2SSprotoType.req_investment_activity.response;
		// Only error code 100000 takes the success path; any other code opens a tip with the
		// message mapped from that code.
		if (data.error_code == 100000) {
			// can_buy == 0 becomes true here, which hides the buy button; the same value is
			// mirrored into AppConst.isBuyInvest.
			RefreshBuyBtn (data.can_buy == 0 ? true : false);
            AppConst.isBuyInvest = (data.can_buy == 0 ? true : false);

            InitAwardUI (data.award1);
			RefreshItem (data.award2, data.status);
		} else {
			Singleton<UIManager>.Instance.OpenUI (EnumUIType.TipPanel, new Tip (Singleton<ErrorCodeModel>.Instance.ErrorMessage (data.error_code)));
		}
	}

	void RefreshBuyBtn (bool can_buy)
	{
		isReadyBuy = can_buy;
		this.buySeven.gameObject.SetActive (!can_buy);
		this.readyBuy.SetActive (can_buy);
		// Listeners are cleared before adding BuyPlane, so repeated refreshes do not stack
		// purchase requests.
		if (!can_buy) {
			this.buySeven.onClick.RemoveAllListeners ();
			this.buySeven.onClick.AddListener (BuyPlane);
		}
	}

	void RefreshItem (List<C2SSprotoType.prop> props, List<long> status)
	{
		for (int i = 0; i < props.Count; i++) {
			// Ids sent to the server are 1-based: child 0 claims id 1. The local copy is captured
			// by the lambda, so each button keeps its own id rather than the loop's final value.
			int id = i + 1;
			// Every item is cleared first and only status 1 gets a claim listener, so handlers
			// from an earlier refresh are dropped.
			items.GetChild (i).GetComponent<Button> ().onClick.RemoveAllListeners ();
			if (status [i] == 1) {
				items.GetChild (i).GetComponent<Button> ().onClick.AddListener (() => { this.gamePlayModule.SendGetAwardReq (id); });
			}
			//显示数量
			items.GetChild (i).Find ("propImg/count").GetComponent<Text> ().text = string.Format ("x{0}", props [i].quantity);
			//显示状态
			RefreshItemStatu (items.GetChild (i), status [i]);
		}
	}

	void BuyInvestmentRsp (Message msg)
	{
		S2CSprotoType.push_investment_result.request data = msg ["msg"] as S2CSprotoType.push_investment_result.request;
		if (data.error_code == 100000) {
			AppConst.isBuyInvest = (data.can_buy == 0 ? true : false);
			RefreshBuyBtn (data.can_buy == 0 ? true : false);
			Singleton<UIManager>.Instance.OpenUI (EnumUIType.ShowAwardPanel, data.award, EnumAwardType.s2c);
			Singleton<PlayerModel>.Instance.Crystal = int.Parse (data.total_crystal);
			Singleton<PlayerModel>.Instance.Gold = int.Parse (data.total_gold);
			Singleton<PlayerModel>.Instance.Energy = int.Parse (data.total_energy);

			// Same re-arming as RefreshItem, but counts are not rewritten; only listeners and
			// status visuals change.
			for (int i = 0; i < data.status.Count; i++) {
				int id = i + 1;
				items.GetChild (i).GetComponent<Button> ().onClick.RemoveAllListeners ();
				if (data.status [i] == 1) {
					items.GetChild (i).GetComponent<Button> ().onClick.AddListener (() => { this.gamePlayModule.SendGetAwardReq (id); });
				}
				RefreshItemStatu (items.GetChild (i), data.status [i]);
			}
		} else {
			Singleton<UIManager>.Instance.OpenUI (EnumUIType.TipPanel, new Tip (Singleton<ErrorCodeModel>.Instance.ErrorMessage (data.error_code)));
		}
	}

	//刷新单个按钮
	void RefreshAwardItemRsp (Message msg)
	{
		C2SSprotoType.req_investment_award.response data = msg ["msg"] as C2SSprotoType.req_investment_award.response;
		if (data.error_code == 100000) {
			List<C2SSprotoType.prop> propsList = new List<C2SSprotoType.prop> ();
			propsList.Add (data.award);
			Singleton<UIManager>.Instance.OpenUI (EnumUIType.ShowAwardPanel, propsList, EnumAwardType.c2s);
			Singleton<PlayerModel>.Instance.Crystal = int.Parse (data.total_crystal);
			Singleton<PlayerModel>.Instance.Gold = int.Parse (data.total_gold);
			Singleton<PlayerModel>.Instance.Energy = int.Parse (data.total_energy);
			// isHide stays true only if no status is 0 or 1: for statuses [2,2,1] it turns false
			// at index 2, while for [2,2,2] it stays true and the entry icon is updated with 1.
			bool isHide = true;
			for (int i = 0; i < data.status.Count; i++) {
				RefreshItemStatu (items.GetChild (i), data.status [i]);
				if (isHide) {
					if (data.status [i] == 0 || data.status [i] == 1) {
						isHide = false;
					}
				}
			}
			//普通页面上按钮是否隐藏
			if (isHide) {
				gamePlayModule.UpdateTaskIconView ("investBtn", 1);
			}
		} else {
			Singleton<UIManager>.Instance.OpenUI (EnumUIType.TipPanel, new Tip (Singleton<ErrorCodeModel>.Instance.ErrorMessage (data.error_code)));
		}
	}

	void RefreshItemStatu (Transform item, long statu)
	{
		// Non-claimable items lose their listeners here as well, so RefreshAwardItemRsp, which
		// does not touch listeners itself, disables the item just claimed.
		if (statu != 1) {
			item.GetComponent<Button> ().onClick.RemoveAllListeners ();
		}
		// Image shows only for status 1; statetip shows for every other status, with Txt for 0 and
		// ok for 2, so any other value shows statetip with neither child.
		item.Find ("Image").gameObject.SetActive (statu == 1 ? true : false);
		//显示状态
		item.Find ("statetip").gameObject.SetActive (statu == 1 ? false : true);
		item.Find ("statetip/Txt").gameObject.SetActive (statu == 0);
		item.Find ("statetip/ok").gameObject.SetActive (statu == 2);
		//0        1待领取   2已领取
		if (statu == 0) {
			string str = "";
			// Status-0 text depends on the last buy state given to RefreshBuyBtn.
			if (isReadyBuy) {
				str = "未开启";
			} else {
				str = "投资开启";
			}
			item.Find ("statetip/Txt").GetComponent<Text> ().text = str;
		}
	}

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // Only the first parameter is read; a value that is not an Action leaves ac null through
        // the as cast.
        if(uiParams.Length > 0)
        {
            ac = uiParams[0] as Action;
        }
    }
    protected override void OnBtnRelease()
    {
        base.OnBtnRelease();
		// ac is cleared after the call, so it runs at most once per SetUI.
		if (ac != null)
		{
			ac();
		}
		ac = null;
	}
}
