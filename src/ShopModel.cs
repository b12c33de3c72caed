/*
 * Keeps the mall goods list pushed by the server and runs purchasing: request_purchase, then, on
 * one specific error code, req_payment_order with the returned extra as the trade number, then
 * either the in-game PayPanel or the native pay call. PayCallBack turns the native pay result JSON
 * into tips.
 */
using UnityEngine;
using LitJson;

//商店
public class ShopModel : Singleton<ShopModel>
{
    /// <summary>
    /// Holds the whole last mall_list push, which mall_list later replaces or merges into.
    /// </summary>
    public S2CSprotoType.mall_list.request s2cReq; 
    public C2SSprotoType.req_mall_info.request reqMailInfo;
    

    /// <summary>
    /// MallList and ShopList read the same field; only MallList logs and has a setter.
    /// </summary>
    public S2CSprotoType.mall_list.request MallList
    {
        get {
            UnityEngine.Debug.Log("----get MallList------");
            return s2cReq;
        }
        set { 
            UnityEngine.Debug.Log("----set MallList------");
            s2cReq = value; 
        }
    }

    public S2CSprotoType.mall_list.request ShopList
    {
        get { return s2cReq; }
    }

    public override void Init()
    {
        NetReceiver.AddHandler<S2CProtocol.mall_list>(mall_list);
    }

    Sproto.SprotoTypeBase mall_list(Sproto.SprotoTypeBase protoType)
    {
        var rsp = protoType as S2CSprotoType.mall_list.request;
        // Action 0 replaces the whole list; action 1 merges by goods_id, overwriting every
        // matching entry or appending when none matches; other values change nothing. Action 1
        // reads MallList.list, so an earlier action 0 must have set it.
        if (rsp.action == 0)
        {
            MallList = rsp;
        }
        else if (rsp.action == 1)
        {
            for (int i = 0; i < rsp.list.Count; i++)
            {
                bool isUpdata = false;
                for (int j = 0; j < MallList.list.Count; j++)
                {
                    if (MallList.list[j].goods_id == rsp.list[i].goods_id)
                    {
                        MallList.list[j] = rsp.list[i];
                        isUpdata = true;
                    }
                }
                if (!isUpdata)
                {
                    MallList.list.Add(rsp.list[i]);
                }
            }
        }
        UnityEngine.Debug.Log(" mall_list " + MallList.list.Count);
        return null;
    }

    /// <summary>
    /// 商城信息
    /// </summary>
    public void Send()
    {
        // Sent with no callback, so nothing here handles the reply.
        NetSender.Send<C2SProtocol.req_mall_info>(reqMailInfo, null);
    }

    //商店
    public void BuyShop(int id, string name, int price, int count = 1)
    {   
        NetSender.Send<C2SProtocol.request_purchase>(new C2SSprotoType.request_purchase.request() { goods_id = id, count = count }, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.request_purchase.response;
            // Only this code leads to payment, with rsp.extra becoming the order's out_trade_no;
            // every other code, ok included, is shown as an error tip.
            if (rsp.error_code == (long)ErrorCode.order_path_goods_purchase_limit)
            {
                ReqPaymentOrder(rsp.extra, name, price);
            }
            else
            {
                string message = Singleton<ErrorCodeModel>.Instance.ErrorMessage(rsp.error_code);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(message));
            }
        } );
    }

    public void ReqPaymentOrder(string order, string name, int price)
    {
        C2SSprotoType.req_payment_order.request req = new C2SSprotoType.req_payment_order.request();
        req.pay_sdk_type = 27;
        if (AppConst.ChannelCode == "QKBQD10000")
        {
            req.pay_sdk_type = 30;
        }
        UnityEngine.Debug.Log("req_payment_order.pay_sdk_type " + req.pay_sdk_type);
        req.pay_mode = 2; //充值物品
        req.out_trade_no = order;

        NetSender.Send<C2SProtocol.req_payment_order>(req, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.req_payment_order.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                // The default path opens PayPanel with the name, price and order_info; otherwise
                // order_info goes to the native bridge.
                if (GameManager.IsDefault())//默认支付
                {
                    ShopInfo shopInfo = new ShopInfo(name, price, rsp.order_info);
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.PayPanel, shopInfo);
                }
                else
                {
                    GameManager._Instance.NativeBridge.Pay("QuicksdkPay", rsp.order_info);
                }
    }
            else
            {
                string message = Singleton<ErrorCodeModel>.Instance.ErrorMessage(rsp.error_code);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.TipPanel, new Tip(message));
            }
        } );
    }

    public class PayExtra
    {

    }

    public void PayCallBack(string result)
    {
        Debug.Log(" PayCallBack：  " + result);
        var jsonResult = JsonMapper.ToObject(result);
        // Both keys are checked on their own, so a result holding both success and errmsg shows
        // two tips.
        if (jsonResult.ContainsKey("success"))
        {
            Singleton<UIManager>.Instance.ShowTips(jsonResult["success"].ToString());
        }
        if (jsonResult.ContainsKey("errmsg"))
        {
            Singleton<UIManager>.Instance.ShowTips(jsonResult["errmsg"].ToString());
        }
    }
}
