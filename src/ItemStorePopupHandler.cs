/*
 * Purchase popup for one bubble booster: entering it takes the booster kind as its parameter and
 * fills in the name, description, price, icon and wallet key. While open it listens to Wallet item
 * changes to refresh the gold display, and leaving removes that listener, so every enter must pair
 * with a leave. Buying spends gold for three of the booster, or opens the shop panel when gold is
 * short.
 */
using PriveLio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 상점용 팝업 UI 비헤이비어.
/// </summary>
public class ItemStorePopupHandler : MonoBehaviour, IPopupWnd, IHandlerBase
{
    [SerializeField]
    private Camera cam;
    [SerializeField]
    private GameObject curtain;
    public UnityEngine.UI.Text itemName;
    public UnityEngine.UI.Text text;
    public TextMeshPro coinCount;
    public TextMeshPro price;
    public tk2dSprite icon;
    BubbleItems item;
    int itemPrice;

    public void DoDataExchange()
    {
    }
    public void OnEnterPopup(object param)
    {
        GameManager._Instance.SetTaskUIState(false);
        BMSoundHelper.Play("popup_in", false);
        // The parameter must be a boxed BubbleItems or the cast throws; kinds other than the four
        // below leave the previous price, icon and key in place.
        item = (BubbleItems)param;
        SetText();

        if (item == BubbleItems.Bomb)
        {
            itemName.text = "炸弹";
            text.text = "炸弹可以直接消除一个范围区域的泡泡";
            itemPrice = 300;
            icon.spriteName = "img_bomb";
            storeItemName = "bomb";
        }
        else if (item == BubbleItems.Rainbow)
        {
            itemName.text = "彩虹球";
            text.text = "彩虹球可以消除任意颜色的泡泡";
            itemPrice = 200;
            icon.spriteName = "img_rainbow";
            storeItemName = "rainbow";

        }
        else if (item == BubbleItems.Lightning)
        {

            itemName.text = "闪电球";
            text.text = "闪电球可以消除一行泡泡";
            itemPrice = 300;
            icon.spriteName = "img_lightning";
            storeItemName = "lightning";
        }
        else if (item == BubbleItems.Rocket)
        {

            itemName.text = "火箭";
            text.text = "火箭可以直接消除一条线上的泡泡";
            itemPrice = 400;
            icon.spriteName = "img_rocket";
            storeItemName = "rocket";
        }
        price.text = itemPrice + "";
        // Added on every enter and removed in OnLeavePopup; an enter without a leave would add a
        // second handler.
        Wallet.itemChangedCallback += OnChangedItem;
    }

    public void OnLeavePopup()
    {
        GameManager._Instance.SetTaskUIState(true);
        BMSoundHelper.Play("popup_out", false);
        Wallet.itemChangedCallback -= OnChangedItem;
    }

    private string storeItemName = "彩虹球";
    private void OnClickItem()
    {
        BMSoundHelper.Play("common_button", false);

        // When gold is short, the shop opens and this popup stays open with nothing bought.
        if (Singleton<PlayerModel>.Instance.Gold < itemPrice)
        {
            Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
            return;
        }
        else 
        {
            Singleton<PlayerModel>.Instance.req_report_gold(itemPrice, true);

            // Grants three of the booster under its wallet key, matching the count logged below.
            Wallet.Gain(storeItemName, 3, "iap");
            Wallet.Use("coin", itemPrice);
        }
        
        DWATTHelper.logEvent("Buy_Item", storeItemName, "3");

        Scene.ClosePopup("ItemStorePopup", true);

    }

    /// <summary>
    /// 종료 핸들러 : 팝업 닫기 호출
    /// </summary>
    private void OnClickClose()
    {
        BMSoundHelper.Play("common_button", false);
        Scene.ClosePopup("ItemStorePopup", false);
    }

    // 상점 보러가기.
    private void OnClickStore()
    {

        BMSoundHelper.Play("common_button", false);
        Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShopPanel);
    }

    private void OnChangedItem(InventoryItem item, int count)
    {
        SetText();
    }

    void SetText()
    {
        int gold = Singleton<PlayerModel>.Instance.Gold;

        // Formats the gold with group separators and shrinks the font for longer numbers: 12345
        // shows as 12,345 at size 4, 1500 as 1,500 at 4.7, and 999 at 5.6.
        coinCount.text = string.Format("{0:#,##0}", gold);

        if (gold >= 10000)
        {
            coinCount.fontSize = 4;
        }
        else if (gold >= 1000)
        {
            coinCount.fontSize = 4.7f;
        }
        else
        {
            coinCount.fontSize = 5.6f; ;
        }
    }

    private void OnEscape()
    {
        Scene.ClosePopup("ItemStorePopup", false);
    }
}
