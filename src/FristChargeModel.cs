/*
 * Holds the client-side state of the first-recharge gift and exchanges it with the server.
 * ReqFristCharge stores the gift id and purchase flag, may open the recharge panel, and updates
 * the task icon. ReqBuyFristCharge then sends that stored giftID, and passes the returned trade
 * number, the configured name and the discounted price to ShopModel to create a payment order.
 * Init must run first so the server's push_first_gift_result message reaches its handler, which
 * updates the player's totals and shows the rewards.
 */
using System.Collections.Generic;
using C2SSprotoType;
using LitJson;
using Sproto;
using UnityEngine;
using UnityEngine.UI;

public class FristChargeModel : Singleton<FristChargeModel>
    {
    //请求首充礼包
    C2SSprotoType.req_first_gift.request reqInfo = new C2SSprotoType.req_first_gift.request();
    C2SSprotoType.req_first_gift_buy.request reqBuy = new C2SSprotoType.req_first_gift_buy.request();

    FristRecharges FristRechargeConfig = ConfigManager.FristRechargeConfig;
    GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();
    /// <summary>
    /// giftID is whatever the last info reply returned, and it is what the buy request sends. isBuy
    /// holds the parsed is_buy value, and the push handler forces it to 1.
    /// </summary>
    public int giftID, isBuy;
    /// <summary>
    /// Set to true by FristRechargeHandler when the panel starts, and back to false only by Clear.
    /// </summary>
    public bool opened;
    private string out_trade_no;

    #region 请求
    //请求信息
    public void ReqFristCharge(int id)
    {
        reqInfo.id = id;
        NetSender.Send<C2SProtocol.req_first_gift>(reqInfo, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_first_gift.response _data = data as C2SSprotoType.req_first_gift.response;
            if (_data.error_code == 100000)
            {
                giftID = int.Parse(_data.id.ToString());
                isBuy = int.Parse(_data.is_buy.ToString());
                Debug.Log("=======isBuy" + isBuy); 
                // The panel opens by itself only when the gift is unbought, it has not been opened
                // since the last Clear, and GuidStep is neither 0 nor 7. The icon update below
                // runs whatever the outcome. Replies whose error_code is not 100000 change
                // nothing.
                if(isBuy == 0 && !opened && AppConst.GuidStep !=0 && AppConst.GuidStep != 7)
                {
                    UIManager.Instance.OpenUI(EnumUIType.FristRechargePanel, 0);
                }
                gamePlayModule.UpdateTaskIconView("firstRechargeBtn",isBuy);
            }
        }));
    }
    //请求购买
    public void ReqBuyFristCharge()
    {
        reqBuy.id = giftID;
        NetSender.Send<C2SProtocol.req_first_gift_buy>(reqBuy, new RpcRspHandler((data) =>
        {
            C2SSprotoType.req_first_gift_buy.response _data = data as C2SSprotoType.req_first_gift_buy.response;
            if (_data.error_code == 100000)
            {
                out_trade_no = _data.out_trade_no;
                // Index 1 of GetPriceInfo is the bargain value, so the order uses the discounted
                // price, not the original one.
                ShopModel.Instance.ReqPaymentOrder(_data.out_trade_no, GetGiftName(), GetPriceInfo()[1]);
            }
        }));
    }


    #endregion

    #region 响应
    private SprotoTypeBase push_first_gift_result(SprotoTypeBase data)
    {
        S2CSprotoType.push_first_gift_result.request _data = data as S2CSprotoType.push_first_gift_result.request;
        // The server totals replace the player's values rather than being added to them, and
        // int.Parse throws if a total is not a plain integer.
        PlayerModel.Instance.Crystal = int.Parse(_data.total_crystal);
        PlayerModel.Instance.Energy = int.Parse(_data.total_energy);
        PlayerModel.Instance.Gold = int.Parse(_data.total_gold);
        isBuy = 1;
        Debug.Log("======首充礼包返回"+ _data.total_crystal);
        OpenReward();
        gamePlayModule.UpdateTaskIconView("firstRechargeBtn", 1);
        return null;
    }
    #endregion

    public override void Init()
    {
        NetReceiver.AddHandler<S2CProtocol.push_first_gift_result>(push_first_gift_result);
    }

    /// <summary>
    /// Converts the configured rewards to props and appends the extra reward last, so three
    /// configured rewards give four props. The icon field is lost, because a prop carries only id
    /// and quantity.
    /// </summary>
    void OpenReward()
    {
        List<C2SSprotoType.prop> props = new List<C2SSprotoType.prop>();
        List<RewardProp> list = GetRewardInfo();
        for (int i = 0; i < list.Count; i++)
        {
            C2SSprotoType.prop prop = new C2SSprotoType.prop();
            prop.id = list[i].id;
            prop.quantity = list[i].quantity;
            props.Add(prop);
        }
        props.Add(GetExtraReward());
        UIManager.Instance.OpenUI(EnumUIType.ShowAwardPanel,props,EnumAwardType.c2s);
        UIManager.Instance.CloseUI(EnumUIType.FristRechargePanel);
    }
    //额外奖励
    C2SSprotoType.prop GetExtraReward()
    {
        C2SSprotoType.prop prop = new C2SSprotoType.prop();
        JsonData data = FristRechargeConfig.dicInfo[1].rewards2;
        prop.id = int.Parse(data[0]["id"].ToString());
        prop.quantity = int.Parse(data[0]["quantity"].ToString());
        return prop;
    }

    /// <summary>
    /// Returns [price, bargain]: index 0 is the original price and index 1 the discounted one.
    /// Every config lookup in this class reads the entry keyed 1.
    /// </summary>
    public List<int> GetPriceInfo()
    {
        return new List<int> { FristRechargeConfig.dicInfo[1].price, FristRechargeConfig.dicInfo[1].bargain };
    }
 
    public string GetGiftName()
    {
        return FristRechargeConfig.dicInfo[1].name;
    }
    //获得首充礼品
    public List<RewardProp> GetRewardInfo()
    {
        List<RewardProp> list = new List<RewardProp>();
        JsonData data = FristRechargeConfig.dicInfo[1].rewards;
        for (int i = 0; i < data.Count; i++)
        {
            RewardProp prop = new RewardProp();
            prop.id = int.Parse(data[i]["id"].ToString());
            prop.quantity = int.Parse(data[i]["quantity"].ToString());
            prop.icon= data[i]["icon"].ToString();
            list.Add(prop);
        }
        return list;
    }

    /// <summary>
    /// Resets only opened, so the next info reply can open the panel again. giftID and isBuy keep
    /// their values.
    /// </summary>
    public void Clear()
    {
        opened = false;
    }



}
