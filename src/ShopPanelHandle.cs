/*
 * Runs the shop panel. On awake it binds the currency labels, the item template, the list parent
 * and the button that switches to the turntable panel. On start it fills the currency labels and
 * clones one list entry per item in the shop model's mall list. Three refresh messages all route
 * to the same currency update. OnDestroy removes those listeners and turns the play collider back
 * on, undoing what OnStart switched off. Clicking an entry buys one unit of that item through the
 * shop model.
 */
using S2CSprotoType;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商铺界面
/// </summary>
public class ShopPanelHandle : BaseUI {
    private GameObject itemPrefab;

    /// <summary>
    /// item列表父物体 
    /// </summary>
    private Transform content;

    private Text goldTxt;
    /// <summary>
    /// UpdatePersonInfo writes the player's Energy value into this label.
    /// </summary>
    private Text diamonTxt;
    private Text crystalTxt;

    /// <summary>
    /// 转盘按钮
    /// </summary>
    private Button drwaBtn;

    /// <summary>
    /// 商品列表
    /// </summary>
    private mall_list.request s2cReq;

    public override EnumUIType GetUIType() {
        return EnumUIType.ShopPanel;
    }

    protected override void OnAwake() {
        base.OnAwake();
        InitUI();
    }

    /// <summary>
    /// 初始化panel界面
    /// </summary>
    private void InitUI() {
        // These lookups run in OnAwake, so the labels exist before OnStart or any refresh message
        // writes to them.
        goldTxt = Find("Layer_UI/PersonInfo/GodlCoinBtn/Text").GetComponent<Text>();
        diamonTxt = Find("Layer_UI/PersonInfo/DiamonBtn/Text").GetComponent<Text>();
        crystalTxt = Find("Layer_UI/PersonInfo/CrystalBtn/Text").GetComponent<Text>();
        itemPrefab = Find("Layer_UI/item").gameObject;
        content = Find("Layer_UI/Content");
        drwaBtn = Find("Layer_UI/drawPanel/drawBtn").GetComponent<Button>();
        drwaBtn.onClick.AddListener(OnClickDraw);
    }

    protected override void OnStart() {
        base.OnStart();
        UpdatePersonInfo();
        UpdatePropList();
        GameSwitchMgr._instance.SetSwitchObj((int)EnumSwitchType.Currency_cryst,Find("Layer_UI/PersonInfo/CrystalBtn").gameObject);
        Singleton<MessageCenter>.Instance.AddListener("REFRESH_GOLD", UpdatePersonInfo);
        Singleton<MessageCenter>.Instance.AddListener("REFRESH_ENERGY", UpdatePersonInfo);
        Singleton<MessageCenter>.Instance.AddListener("REFRESH_CRYSTAL", UpdatePersonInfo);
        // This is switched off here and back on in OnDestroy, so the two calls must stay paired.
        GameManager._Instance.SetPlayCollider(false);
    }

    /// <summary>
    /// 生成列表
    /// </summary>
    private void UpdatePropList() {
        // The list is read only here, once, when the panel starts, so later changes to the shop
        // model are not shown by this panel instance.
        s2cReq = Singleton<ShopModel>.Instance.MallList;
        for (int i = 0; i < s2cReq.list.Count; i++) {
            CreateProp(i);
        }
    }

    /// <summary>
    /// 创建列表
    /// </summary>
    /// <param name="index">商品列表的Index</param>
    private void CreateProp(int index) {
        GameObject gObj = Instantiate(itemPrefab);
        // SetParent keeps the world transform by default, so the scale is reset to one afterwards
        // to fit the parent's layout.
        gObj.transform.SetParent(content);
        gObj.transform.localScale = Vector3.one;
        gObj.transform.Find("propTxt").GetComponent<Text>().text = s2cReq.list[index].goods_name;
        gObj.transform.Find("payTxt").GetComponent<TMPro.TextMeshProUGUI>().text = s2cReq.list[index].price.ToString();
        // The icon texture is loaded from Resources under "UI/props/" plus the item's goods_icon,
        // then turned into a sprite by the resource manager.
        gObj.transform.Find("propImg").GetComponent<Image>().sprite =
            Singleton<ResManager>.Instance.LoadSprite(Resources.Load("UI/props/" + s2cReq.list[index].goods_icon) as Texture2D);
        // The lambda captures this call's own index parameter, so each entry's button buys the
        // item it was built from.
        gObj.GetComponent<Button>().onClick.AddListener(() => OnClickBuy(index));
        // The clone is activated explicitly, so it appears even when the template object is
        // inactive.
        gObj.SetActive(true);
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="index">购买物品index</param>
    private void OnClickBuy(int index) {
        // Passes the id, name and price narrowed to int, with a quantity of 1.
        Singleton<ShopModel>.Instance.BuyShop((int)s2cReq.list[index].goods_id,s2cReq.list[index].goods_name,(int)s2cReq.list[index].price,1);
    }

    private void OnClickDraw() {
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.TurntablePanel);
        // The shop closes itself after opening the turntable, and the turntable's jump button does
        // the reverse.
        CloseUI();
    }

    /// <summary>
    /// 刷新个人信息
    /// </summary>
    private void UpdatePersonInfo(Message msg = null) {
        goldTxt.text =UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Gold);
        diamonTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Energy); ;
        crystalTxt.text = UIUtil.FormatAmout(Singleton<PlayerModel>.Instance.Crystal); ;
    }

    private void OnDestroy() {
        GameManager._Instance.SetPlayCollider(true);
        Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_GOLD", UpdatePersonInfo);
        Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_ENERGY", UpdatePersonInfo);
        Singleton<MessageCenter>.Instance.RemoveListener("REFRESH_CRYSTAL", UpdatePersonInfo);
    }
}
