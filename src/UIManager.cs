/*
 * Opens and closes UI panels by EnumUIType. OpenUI queues a UIInfoData for each type not yet open,
 * and AsyncLoadData pops the queue and loads each prefab through ResManager. OnResLoaded then
 * instantiates the prefab, ensures a BaseUI, Canvas and GraphicRaycaster, lifts its sorting orders
 * above the panels already open and records it. dicOpenUIs holds the live panels, dicUIState holds
 * the load state of each type, and listSortOrder holds the top order of each open panel. CloseUI
 * removes that order and calls Release, and the panel's entry leaves dicOpenUIs once it reports
 * Closing. Init must run first, because it creates all four collections.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIManager : Singleton<UIManager>
{
	#region class
	/// <summary>
	/// One queued request: the prefab path and script type come from UIPathDefines, looked up by
	/// type and component name, and the parameters are later passed to SetUIWhenOpening.
	/// </summary>
	private class UIInfoData
	{
		public EnumUIState UIState { get; private set; }
		public EnumUIType UIType { get; private set; }
		public string Path { get; private set; }
		public Type ScriptType { get; private set; }
		public int Order { get; private set; }
		public object[] UIparams { get; private set; }

		public void GetUIInfoData(EnumUIType uiType, string componentType, params object[] uiParams)
		{
			UIType = uiType;
			Path = UIPathDefines.GetPrefabPathByType(uiType, componentType);
			UIparams = uiParams;
			ScriptType = UIPathDefines.GetUIScriptByType(uiType, componentType);
		}
	}

	#endregion


	//所有打开的UIwei
	private Dictionary<EnumUIType, GameObject> dicOpenUIs;
	//ui说明数据的栈 待加载
	private Stack<UIInfoData> stackOpenUIs;

	//排序值，记录目前所有打开的界面详细，思路是当新打开窗口时，请求一个最新的值
	private List<int> listSortOrder;

	//UI状态
	private Dictionary<EnumUIType, EnumUIState> dicUIState;


	//测试添加的接口
	public void ChangePanel(string name)
	{
	}

	#region Init

	public override void Init()
	{
		//所有界面实例缓存
		dicOpenUIs = new Dictionary<EnumUIType, GameObject>();
		stackOpenUIs = new Stack<UIInfoData>();
		dicUIState = new Dictionary<EnumUIType, EnumUIState>();
		listSortOrder = new List<int>();
	}

	#endregion

	#region GetUI

	/// <summary>
	/// Returns null when the type is not open and also when the open object has no T component.
	/// Only the first case logs an error.
	/// </summary>
	public T GetUI<T>(EnumUIType uiType) where T : BaseUI
	{
		GameObject goUI = GetUIObject(uiType);
		if (null != goUI)
			return goUI.GetComponent<T>();
		return null;
	}

	public GameObject GetUIObject(EnumUIType uiType)
	{
		GameObject uiObj = null;

		// A missing type logs an error and yields null. FindUIByUIType checks the same dictionary
		// without logging.
		if (!dicOpenUIs.TryGetValue(uiType, out uiObj))
		{
			Debug.LogError(string.Format("dicOpenUIs TryGetValue Failure! uiType :{0}", uiType));
		}

		return uiObj;
	}

	#endregion

	#region Preload

	/// <summary>
	/// Logs an error and returns when the two arrays differ in length.
	/// </summary>
	public void PreloadUI(EnumUIType[] uiTypes, string[] componentType)
	{
		int uiTypeCount = uiTypes.Length;
		if (uiTypeCount != componentType.Length)
		{
			Debug.LogErrorFormat(string.Format("uiTypes Length != componentType Length.uiTypes Length{0},componentType Length{1}",
				uiTypeCount, componentType.Length));
			return;
		}


		for (int i = 0; i < uiTypeCount; i++)
		{

		}
	}

	#endregion

	#region OpenUI
	/// <summary>
	/// These overloads all forward to the four-argument OpenUI. The OpenUICloseOthers variants pass
	/// true, and the overloads without a component name pass string.Empty.
	/// </summary>
	public void OpenUI(EnumUIType[] uITypes)
	{
		OpenUI(false, uITypes, string.Empty, null);
	}

	public void OpenUI(EnumUIType uiType, params object[] uiParams)
	{
		EnumUIType[] types = new EnumUIType[] { uiType };
		OpenUI(false, types, string.Empty, uiParams);
	}

	public void OpenUI(EnumUIType uiType, string componentType, params object[] uiParams)
	{
		EnumUIType[] types = new EnumUIType[] { uiType };
		OpenUI(false, types, componentType, uiParams);
	}

	public void OpenUICloseOthers(EnumUIType[] uiTypes)
	{
		OpenUI(true, uiTypes, string.Empty, null);
	}

	public void OpenUICloseOthers(EnumUIType uiType, params object[] uiParams)
	{
		EnumUIType[] types = new EnumUIType[] { uiType };
		OpenUI(true, types, string.Empty, uiParams);
	}

	public void OpenUICloseOthers(EnumUIType uiType, string componentType, params object[] uiParams)
	{
		EnumUIType[] types = new EnumUIType[] { uiType };
		OpenUI(true, types, componentType, uiParams);
	}

	public void OpenUI(bool isCloseOthers, EnumUIType[] uiTypes, string componentType, params object[] uiParams)
	{
		// Closing runs before the loop, and CloseUIAll clears dicOpenUIs, so a type that was open
		// is queued again and gets a fresh instance.
		if (isCloseOthers)
		{
			//关闭所有当前界面
			CloseUIAll();
		}

		int uiTypeCount = uiTypes.Length;
		for (int i = 0; i < uiTypeCount; i++)
		{
			var uiType = uiTypes[i];
			// Types already in dicOpenUIs are skipped. Example: {A, B} with neither open pushes A
			// and then B. B is popped first and gets the lower sort order, so A is drawn above B.
			if (!dicOpenUIs.ContainsKey(uiType))
			{
				UIInfoData uiInfoData = new UIInfoData();
				uiInfoData.GetUIInfoData(uiType, componentType, uiParams);
				stackOpenUIs.Push(uiInfoData);
			}
		}

		if (stackOpenUIs.Count > 0)
		{
			AsyncLoadData(new System.Action<GameObject, UIInfoData>(OnResLoaded));
		}
	}

	/// <summary>
	/// Pops every queued request and loads its prefab with ResManager.LoadPrefab inside the loop,
	/// so cb has run for each request before this method returns. Loading is set just before that
	/// call and Loaded just after it.
	/// </summary>
	void AsyncLoadData(System.Action<GameObject, UIInfoData> cb)
	{
		UIInfoData info;
		UnityEngine.Object prefab = null;
		if (stackOpenUIs != null && stackOpenUIs.Count > 0)
		{
			do
			{
				info = stackOpenUIs.Pop();

				if (dicUIState.ContainsKey(info.UIType))
				{
					if (EnumUIState.Loaded == dicUIState[info.UIType] && dicOpenUIs.ContainsKey(info.UIType))
					{
						if (cb != null)
							cb(dicOpenUIs[info.UIType], info);
					}
					else if (EnumUIState.Loading == dicUIState[info.UIType])
					{
						// Returning here leaves the rest of the requests on the stack, and they
						// are only popped by a later call that reaches this method.
						return;   //确保对一个界面正在加载时不会再次加载，有风险的地方，可能是bug的来源
					}
				}

				dicUIState[info.UIType] = EnumUIState.Loading;
				prefab = Singleton<ResManager>.Instance.LoadPrefab(info.Path);
				dicUIState[info.UIType] = EnumUIState.Loaded;        //将UIType标注为资源已经加载

				if (cb != null)
					cb((GameObject)prefab, info);
			} while (stackOpenUIs.Count > 0);
		}
	}

	/// <summary>
	/// A null prefab does nothing here, so that type stays marked Loaded in dicUIState but gets no
	/// entry in dicOpenUIs.
	/// </summary>
	void OnResLoaded(GameObject o, UIInfoData info)
	{
		GameObject g = o;
		if (g != null)
		{
			GameObject go = GameObject.Instantiate(g);   //实例化UI界面

			// A prefab without a BaseUI gets the handler chosen by AddComponent. A type with no
			// case there gives null, and the panel stops here with the logged error.
			BaseUI baseUI = go.GetComponent<BaseUI>();
			if (null == baseUI)
			{
				baseUI = AddComponent(go, info.UIType) as BaseUI;
			}

			if (null == baseUI)
			{
				Debug.LogError("add code in UIManager.AddComponent,uiInfoData.ScriptType:" + info.UIType + ", info.Path：" + info.Path);
				return;
			}

			Canvas canvas = baseUI.GetOrAddComponent<Canvas>();
			baseUI.GetOrAddComponent<GraphicRaycaster>();
			// overrideSorting makes this canvas use its own sortingOrder instead of the parent
			// canvas's order, and the shifting below depends on that.
			canvas.overrideSorting = true;
			Canvas[] canvasArr = baseUI.GetComponentsInChildren<Canvas>();
			Renderer[] rendererArr = baseUI.GetComponentsInChildren<Renderer>();
			// Each new panel goes one above the last recorded order, starting from 3300.
			// Example: with nothing open the order is 3301, so a root canvas at 0 and a child
			// canvas at 5 are both shifted by 3301, to 3301 and 3306.
			int tempOrder = listSortOrder.Count > 0 ? listSortOrder[listSortOrder.Count - 1] : 3300;
			tempOrder += 1;
			int changeSortOrder = tempOrder;
			// The shift is measured from the root canvas, so child canvases and renderers keep
			// their offsets relative to it.
			changeSortOrder -= canvas.sortingOrder;
			for (int i = 0; i < canvasArr.Length; i++)
			{
				canvasArr[i].sortingOrder += changeSortOrder;
				tempOrder = tempOrder < canvasArr[i].sortingOrder ? canvasArr[i].sortingOrder : tempOrder;
			}
			for (int i = 0; i < rendererArr.Length; i++)
			{
				rendererArr[i].sortingOrder += changeSortOrder;
				tempOrder = tempOrder < rendererArr[i].sortingOrder ? rendererArr[i].sortingOrder : tempOrder;
			}
			// The highest order used by the panel is recorded, and CloseUI removes that same value.
			listSortOrder.Add(tempOrder);
			baseUI.SetUIWhenOpening(info.UIparams);
			dicOpenUIs[info.UIType] = go; //记录打开的界面
		}
	}

	/// <summary>
	/// Maps a type to the handler component added when the prefab has no BaseUI, and returns null
	/// for any type without a case.
	/// </summary>
	Component AddComponent(GameObject gameObject, EnumUIType enumUIType)
	{
		Component component = null;

		switch (enumUIType)
		{
			default:
				break;
			case EnumUIType.HallPanel:
				component = gameObject.AddComponent<HallPanelHandler>();
				break;
			case EnumUIType.SetPanel:
				component = gameObject.AddComponent<SetPanelHandler>();
				break;
			case EnumUIType.Loading:
				component = gameObject.AddComponent<LoadingHandler>();
				break;
			case EnumUIType.PersonalInfoPanel:
				component = gameObject.AddComponent<PersonalInfoHandler>();
				break;
			case EnumUIType.BindPhonePanel:
				component = gameObject.AddComponent<BindPhoneHandler>();
				break;
			case EnumUIType.GuideActivityPanel:
				component = gameObject.AddComponent<GuideActivityPanelHandler>();
				break;
			case EnumUIType.PlayMainPanel:
				component = gameObject.AddComponent<PlayMainPanelHandler>();
				break;
			case EnumUIType.NoviceGiftPanel:
				component = gameObject.AddComponent<NoviceGiftPanelHandler>();
				break;
			case EnumUIType.LoginPanel:
				component = gameObject.AddComponent<LoginPanelHandle>();
				break;
			case EnumUIType.ChangeRecordPanel:
				component = gameObject.AddComponent<ChangeRecordHandle>();
				break;
			case EnumUIType.RewardTaskPanel:
				component = gameObject.AddComponent<RewardTaskHandler>();
				break;
			case EnumUIType.ActiveRulePanel:
				component = gameObject.AddComponent<ActiveRuleHandle>();
				break;
			case EnumUIType.ShopPanel:
				component = gameObject.AddComponent<ShopPanelHandle>();
				break;
			case EnumUIType.InviteFriendPanel:
				component = gameObject.AddComponent<InviteFriendHandle>();
				break;
			case EnumUIType.InviteListPanel:
				component = gameObject.AddComponent<InviteListHandle>();
				break;
			case EnumUIType.InputCodePanel:
				component = gameObject.AddComponent<InputCodeHandle>();
				break;
			case EnumUIType.MailCenterPanel:
				component = gameObject.AddComponent<MailCenterPanelHandler>();
				break;
			case EnumUIType.MailDetailsPanel:
				component = gameObject.AddComponent<MailDetailsPanelHandler>();
				break;
			case EnumUIType.CustomerPanel:
				component = gameObject.AddComponent<CustomerPanelHandle>();
				break;
			case EnumUIType.EveryDayTaskPanel:
				component = gameObject.AddComponent<EveryDayTaskHandler>();
				break;
			case EnumUIType.FristRechargePanel:
				component = gameObject.AddComponent<FristRechargeHandler>();
				break;
			case EnumUIType.TurntablePanel:
				component = gameObject.AddComponent<TurntablePanelHandler>();
				break;
			case EnumUIType.RealNamePanel:
				component = gameObject.AddComponent<RealNamePanelHandle>();
				break;
			case EnumUIType.TipPanel:
				component = gameObject.AddComponent<TipPanelHandle>();
				break;
			case EnumUIType.TaskGridPanel:
				component = gameObject.AddComponent<TaskGridHandle>();
				break;
			case EnumUIType.InvestmentPanel:
				component = gameObject.AddComponent<InvestmentPanelHandler>();
				break;
			case EnumUIType.ShowAwardPanel:
				component = gameObject.AddComponent<ShowAwardPanelHandler>();
				break;
			case EnumUIType.Tips:
				component = gameObject.AddComponent<TipsHandle>();
				break;
			case EnumUIType.PayPanel:
				component = gameObject.AddComponent<PayHandle>();
				break;
			case EnumUIType.ShowEnergyAwardPanel:
				component = gameObject.AddComponent<ShowEnergyAwardPanelHandler>();
				break;
			case EnumUIType.AuthPanel:
				component = gameObject.AddComponent<AuthPanelHandle>();
				break;
			case EnumUIType.GMPanel:
				component = gameObject.AddComponent<GmHandle>();
				break;
			case EnumUIType.NormalMainPanel:
				component = gameObject.AddComponent<NormalMainHandle>();
				break;
			case EnumUIType.AgreementPanel:
				component = gameObject.AddComponent<AgreementHandle>();
				break;
			case EnumUIType.LinePanel:
				component = gameObject.AddComponent<LineHandle>();
				break;
			case EnumUIType.ShowBoxPanel:
				component = gameObject.AddComponent<ShowBoxPanel>();
				break;
		}

		return component;
	}

	#endregion

	#region closeUI

	/// <summary>
	/// 关闭打开的所有界面
	/// </summary>
	public void CloseUIAll()
	{
		// The keys are copied first because CloseUI and CloseUIHandle remove entries from
		// dicOpenUIs, and changing a Dictionary while enumerating its keys throws.
		List<EnumUIType> tempDicOpenUIs = new List<EnumUIType>(dicOpenUIs.Keys); //必须在循环外创建
		for (int i = 0; i < tempDicOpenUIs.Count; i++)
		{
			CloseUI(tempDicOpenUIs[i]);
		}

		// This also drops any panel that has not yet reported Closing. CloseUIHandle's later
		// Remove then finds no key, which Dictionary.Remove ignores.
		dicOpenUIs.Clear();
	}

	/// <summary>
	/// 关闭某些界面
	/// </summary>
	public void CloseUI(EnumUIType[] uiTypes)
	{
		int uiTypeCount = uiTypes.Length;
		for (int i = 0; i < uiTypeCount; i++)
		{
			CloseUI(uiTypes[i]);
		}
	}

	public void CloseUI(EnumUIType uiType)
	{
		if (!dicOpenUIs.ContainsKey(uiType)) { return; }

		GameObject goUI = GetUIObject(uiType);
		if (null == goUI)
		{
			dicOpenUIs.Remove(uiType); //金融移除此条记录，以免无限等待 
			return;
		}

		BaseUI baseUI = goUI.GetComponent<BaseUI>();
		// Without a BaseUI there is no StateChanged event to wait for, so the object is destroyed
		// and its record removed at once.
		if (null == baseUI)
		{
			GameObject.Destroy(goUI);
			dicOpenUIs.Remove(uiType);
			return;
		}

		Canvas canvas = baseUI.GetOrAddComponent<Canvas>();
		// The highest order found on the root canvas, child canvases and renderers, with inactive
		// ones included, is the value removed. In the opening example this is 3306, the same value
		// added then. List.Remove drops only the first equal entry and does nothing when the value
		// is not found.
		int maxOrder = canvas.sortingOrder;
		foreach (Canvas c in baseUI.GetComponentsInChildren<Canvas>(true))
			maxOrder = Mathf.Max(maxOrder, c.sortingOrder);
		foreach (Renderer r in baseUI.GetComponentsInChildren<Renderer>(true))
			maxOrder = Mathf.Max(maxOrder, r.sortingOrder);

		listSortOrder.Remove(maxOrder);

		// The entry stays in dicOpenUIs until Release makes the panel report Closing. Subscribing
		// before Release also catches a state change raised during that call.
		baseUI.StateChanged += CloseUIHandle;

		baseUI.Release();
	}

	public void CloseUIHandle(object sender, EnumObjectState newState, EnumObjectState oldState)
	{
		// Other states are ignored, so the handler stays subscribed until Closing arrives and then
		// unsubscribes itself.
		if (newState == EnumObjectState.Closing)           //修复先关闭UIManager记录的打开界面列表，在从界面列表里面移除
		{
			BaseUI baseUI = sender as BaseUI;
			dicOpenUIs.Remove(baseUI.GetUIType());
			baseUI.StateChanged -= CloseUIHandle;
		}
	}

	#endregion

	#region 雨

	public Dictionary<EnumUIType, GameObject> GetDicOpenUIs()
	{
		return this.dicOpenUIs;
	}

	public EnumUIType GetCurrentUI()
	{
		EnumUIType type = EnumUIType.None;


		if (dicOpenUIs.Count > 0)
		{
			// Returns whichever key the dictionary enumerates last, or EnumUIType.None when
			// nothing is open.
			type = dicOpenUIs.Last().Key;
		}

		return type;
	}

	public bool FindUIByUIType(EnumUIType uiType)
	{
		return dicOpenUIs.ContainsKey(uiType);
	}

	public void ShowTips(string text, EnumTipType enumTip = EnumTipType.None)
	{
		// If the open Tips panel already shows the same tip type, the call returns and the text is
		// not shown. Otherwise the text and tip type reach that panel through the ADD_TIPS
		// message. When no Tips panel is open, one is opened with the text and tip type as its
		// parameters.
		if (FindUIByUIType(EnumUIType.Tips))
		{
			TipsHandle tipsHandle = GetUIObject(EnumUIType.Tips).GetComponent<TipsHandle>();
			if (tipsHandle != null && tipsHandle.tipType == enumTip)
			{
				return;
			}
			//野提示已存在,立刻显示
			Singleton<MessageCenter>.Instance.SendMessage("ADD_TIPS", this, null, new object[] { new Dictionary<string, object>
				{
					{"msg", text },
					{"tiptype", enumTip }
				} });
		}
		else
		{
			OpenUI(EnumUIType.Tips, string.Empty, new object[] { text, enumTip });
		}
	}

	#endregion

}
