/*
 * Links game code, the server and the UI message bus. Request methods send a protocol message
 * through NetSender and, in the reply callback, either forward the raw reply to MessageCenter
 * under a named event or act on it first by changing PlayerModel or starting a ShopModel payment.
 * Other methods only post UI events and make no network call. OnLoad registers three server push
 * handlers that relay each push as an event, and OnRelease removes them, so both must bracket the
 * module's active period.
 */
using System.Collections.Generic;
using PriveLio;


/// <summary>
/// Game主System
/// </summary>
public class GamePlayModule : BaseModule
{
    public GamePlayModule()
    {
        AutoRegister = true;
    }


    /// <summary>
    /// Each handler below relays its push under its own event name and returns null.
    /// </summary>
    protected override void OnLoad()
    {
        NetReceiver.AddHandler<S2CProtocol.push_investment_result>(PushInvestmentResult);
        NetReceiver.AddHandler<S2CProtocol.send_ever_mode_score_draw>(EverModeScoreDraw);
        NetReceiver.AddHandler<S2CProtocol.send_ever_mode_refresh>(EverModeRefresh);
    }

    /// <summary>
    /// Removes by message type the same three handlers OnLoad adds, so the two lists must stay in
    /// step when a push is added.
    /// </summary>
    protected override void OnRelease()
    {
        NetReceiver.RemoveHandler<S2CProtocol.push_investment_result>();
        NetReceiver.RemoveHandler<S2CProtocol.send_ever_mode_score_draw>();
        NetReceiver.RemoveHandler<S2CProtocol.send_ever_mode_refresh>();
    }

    /// <summary>
    /// A null reply is dropped. Local energy changes only when error_code equals 100000L, the value
    /// every reply check in this class compares against.
    /// </summary>
    public void UseItem(int id)
    {
        NetSender.Send<C2SProtocol.req_use_bomb>(new C2SSprotoType.req_use_bomb.request { id = id }, msg =>
        {
            if (msg == null)
                return;

            var rsp = msg as C2SSprotoType.req_use_bomb.@response;

            if (rsp.error_code == 100000L)
            {
                // Energy is reduced locally by the configured cost of item id. For example, energy
                // 50 and cost 10 leaves 40. The event then carries the id and the server's
                // add_energy value.
                Singleton<PlayerModel>.Instance.Energy = Singleton<PlayerModel>.Instance.Energy - (int)ConfigManager.endlessBomb.dicInfo[id].cost;
                Singleton<MessageCenter>.Instance.SendMessage("GAME_USE_ITEM_ACK", this, null, new Dictionary<string, object>
                {
                    { "item_id", id},
                    { "energy", rsp.add_energy },
                });
            }
        });
    }

    /// <summary>
    /// Makes no network call and posts the score straight to listeners under key "score".
    /// </summary>
    public void GetScore(int Score)
    {
        Singleton<MessageCenter>.Instance.SendMessage("GAME_GET_SCORE",this,null,new Dictionary<string, object>
        {
            { "score", Score}
        });
    }

    /// <summary>
    /// Sends the score with the removed bubble count, which defaults to 0. The reply is posted
    /// under the same GAME_GET_SCORE event as GetScore but under key "msg", so listeners must check
    /// which key is present.
    /// </summary>
    public void SendEndlessScore(int type, int score, int count = 0)
    {
        NetSender.Send<C2SProtocol.req_score_change>(new C2SSprotoType.req_score_change.request 
        {
            type = type,
            score = score,
            rm_bubble_count = count
        }, msg =>
        {
            // No null check here, unlike the lottery and investment requests, so a null reply is
            // forwarded as is.
            Singleton<MessageCenter>.Instance.SendMessage("GAME_GET_SCORE", this, null, new Dictionary<string, object>
            {
                { "msg", msg }
            });
        });
    }

    /// <summary>
    /// The request carries no fields, and the reply goes to GAME_BUBBLE_FIRE without a null check.
    /// </summary>
    public void SendShooterReq()
    {
        NetSender.Send<C2SProtocol.req_bubble_fire>(new C2SSprotoType.req_bubble_fire.request { }, msg =>
        {
            Singleton<MessageCenter>.Instance.SendMessage("GAME_BUBBLE_FIRE", this, null, new Dictionary<string, object>
            {
                { "msg", msg }
            });
        });
    }

    /// <summary>
    /// Same pattern as SendShooterReq: an empty request, with the unchecked reply posted as
    /// GAME_EVE_MODE_INFO.
    /// </summary>
    public void SendEveModeInfoReq()
    {
        NetSender.Send<C2SProtocol.req_ever_mode_info>(new C2SSprotoType.req_ever_mode_info.request { }, msg =>
         {
             Singleton<MessageCenter>.Instance.SendMessage("GAME_EVE_MODE_INFO", this, null, new Dictionary<string, object>
             {
                 { "msg", msg }
             });
         });
    }

    public void SendChangeItem()
    {
        // Posts with no payload dictionary at all, while the invite, record and mail updates pass
        // an empty one.
        Singleton<MessageCenter>.Instance.SendMessage("GAME_CHANGE_ITEM_GRID", this, null);
    }

    public void UpdateInviteView()
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_INVITE_TASK", this, null, new Dictionary<string, object>
        {
        });
    }

    /// <summary>
    /// Forwards the error code under "error" for the invite-code view to read.
    /// </summary>
    public void UpdateInviteCodeView(long error)
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_INVITE_CODE_VIEW", this, null, new Dictionary<string, object>
        {
            { "error", error }
        });
    }

    public void UpdateInviteListView()
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_INVITE_LIST_VIEW", this, null, new Dictionary<string, object>
        {
        });
    }

    /// <summary>
    /// The time argument is sent as the request's count field. The ack is posted only when a reply
    /// exists.
    /// </summary>
    public void SendLotteryReq(int time)
    {
        NetSender.Send<C2SProtocol.req_accum_recharge_roulette_award>(
            new C2SSprotoType.req_accum_recharge_roulette_award.request { count = time }, msg =>
            {
                if (msg != null)
                {
                    Singleton<MessageCenter>.Instance.SendMessage("REQ_ACCUM_RECHARGE_ROULETTE_AWARD_ACK", this, null,
                        new Dictionary<string, object>
                        {
                            { "msg", msg }
                        });
                }
            });
    }

    /// <summary>
    /// An empty request for roulette info, forwarded only when the reply is not null.
    /// </summary>
    public void SendTurnTableReq()
    {
        NetSender.Send<C2SProtocol.req_accum_recharge_roulette_info>(
            new C2SSprotoType.req_accum_recharge_roulette_info.request { }, msg =>
            {
                if (msg != null)
                {
                    Singleton<MessageCenter>.Instance.SendMessage("REQ_ACCUM_RECHARGE_ROULETTE_INFO_ACK", this, null,
                        new Dictionary<string, object>
                        {
                            { "msg", msg }
                        });
                }
            });
    }

    /// <summary>
    /// isClose is passed as an int, not a bool, so listeners must read it as an int.
    /// </summary>
    public void UpdateTaskIconView(string btnName, int isClose)
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_TASK_ICON_VIEW", this, null, new Dictionary<string, object>
        {
            { "btnName", btnName }, { "isClose", isClose }
        });
    }

    public void UpdateRedDot(int redID, bool isShow)
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_RED_DOT", this, null, new Dictionary<string, object>
        {
            { "redID", redID }, { "isShow", isShow }
        });
    }

    /// <summary>
    /// Sends i as the investment award id and forwards non-null replies as REQ_INVESTMENT_AWARD.
    /// </summary>
    public void SendGetAwardReq(int i)
    {
        NetSender.Send<C2SProtocol.req_investment_award>(new C2SSprotoType.req_investment_award.request() {id = i},
            msg =>
            {
                if (msg != null)
                {
                    Singleton<MessageCenter>.Instance.SendMessage("REQ_INVESTMENT_AWARD", this, null,
                        new Dictionary<string, object>
                        {
                            { "msg", msg }
                        });
                }
            });
    }

    /// <summary>
    /// Always asks for investment activity id 1. This matches the config entry 1 that
    /// SendInvestmenBuyReq pays for.
    /// </summary>
    public void SendOpenInvestmenPanel()
    {
        NetSender.Send<C2SProtocol.req_investment_activity>(
            new C2SSprotoType.req_investment_activity.request() {id = 1}, msg =>
            {
                if (msg != null)
                {
                    Singleton<MessageCenter>.Instance.SendMessage("REQ_INVESTMENT_ACTIVITY", this, null,
                        new Dictionary<string, object>
                        {
                            { "msg", msg }
                        });
                }
            });
    }

    /// <summary>
    /// When the reply is accepted, a payment order starts with the server's trade number and the
    /// name and price of investment config entry 1. REQ_INVESTMENT_BUY is posted only by
    /// PushInvestmentResult, not here.
    /// </summary>
    public void SendInvestmenBuyReq()
    {
        NetSender.Send<C2SProtocol.req_investment_buy>(new C2SSprotoType.req_investment_buy.request(), msg =>
        {
            if (msg != null)
            {
                var rsp = msg as C2SSprotoType.req_investment_buy.response;

                if (rsp.error_code == 100000L)
                {
                    Singleton<ShopModel>.Instance.ReqPaymentOrder(rsp.out_trade_no,
                        ConfigManager.investments.dicInfo[1].payment_name, ConfigManager.investments.dicInfo[1].price);
                }
            }
        });
    }

    public void UpdateRecordView()
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_REWARD_RECORD", this, null, new Dictionary<string, object>
        {
        });
    }

    public void UpdateMailView()
    {
        Singleton<MessageCenter>.Instance.SendMessage("UPDATE_MAIL_VIEW", this, null, new Dictionary<string, object>
        {
        });
    }

    /// <summary>
    /// An empty request; non-null replies are forwarded as GET_GUIDE_PROGRESS for listeners to
    /// read.
    /// </summary>
    public void GetGuidProgress()
    {
        NetSender.Send<C2SProtocol.get_newbie_guide_progress>(
            new C2SSprotoType.get_newbie_guide_progress.request
            {
            }, msg =>
            {
                if (msg != null)
                {
                    Singleton<MessageCenter>.Instance.SendMessage("GET_GUIDE_PROGRESS", this, null,
                        new Dictionary<string, object>
                        {
                            { "msg", msg }
                        });
                }
            }
        );
    }

    /// <summary>
    /// Credits the guide gift locally instead of forwarding the reply, and posts no event from
    /// here.
    /// </summary>
    public void GetGuidGift()
    {
        NetSender.Send<C2SProtocol.get_newbie_guide_gift>(
            new C2SSprotoType.get_newbie_guide_gift.request
            {
            }, msg =>
            {
                if (msg != null)
                {
                    var rsp = msg as C2SSprotoType.get_newbie_guide_gift.response;

                    if (rsp.error_code == 100000L)
                    {
                        for (int i = 0; i < rsp.award.Count; i++)
                        {
                            // Award id 1 adds gold, 2 adds energy and 3 adds crystal; any other id
                            // is ignored. For example, awards {1,100} and {3,5} give gold +100 and
                            // crystal +5. Quantities are cast to int.
                            switch (rsp.award[i].id)
                            {
                                case 1:
                                {
                                    Singleton<PlayerModel>.Instance.Gold += (int) rsp.award[i].quantity;
                                    break;
                                }

                                case 2:
                                {
                                    Singleton<PlayerModel>.Instance.Energy += (int) rsp.award[i].quantity;
                                    break;
                                }

                                case 3:
                                {
                                    Singleton<PlayerModel>.Instance.Crystal += (int) rsp.award[i].quantity;
                                    break;
                                }
                            }
                        }

                        // Runs once after all awards are applied, and only for an accepted reply.
                        Singleton<PlayerModel>.Instance.SendBagData();
                    }
                }
            });
    }

    /// <summary>
    /// The step goes in the count field, and the request id is always 0. An accepted reply triggers
    /// nothing, and nothing is posted.
    /// </summary>
    public void SetGuidStep(int id)
    {
        NetSender.Send<C2SProtocol.set_newbie_guide_step>(
            new C2SSprotoType.set_newbie_guide_step.request {id = 0, count = id}, msg =>
            {
                if (msg != null)
                {
                    var rsp = msg as C2SSprotoType.set_newbie_guide_step.response;

                    if (rsp.error_code == 100000L)
                    {
                    }
                }
            }
        );
    }

    /// <summary>
    /// Server push, not a reply. It is posted as REQ_INVESTMENT_BUY, the event listeners get after
    /// SendInvestmenBuyReq.
    /// </summary>
    private Sproto.SprotoTypeBase PushInvestmentResult(Sproto.SprotoTypeBase msg)
    {
        Singleton<MessageCenter>.Instance.SendMessage("REQ_INVESTMENT_BUY", this, null, new Dictionary<string, object>
        {
            { "msg", msg }
        });

        return null;
    }

    /// <summary>
    /// Relays the score-draw push unchanged as GAME_EVER_MODE_SCORE_DRAW.
    /// </summary>
    private Sproto.SprotoTypeBase EverModeScoreDraw(Sproto.SprotoTypeBase msg)
    {
        Singleton<MessageCenter>.Instance.SendMessage("GAME_EVER_MODE_SCORE_DRAW", this, null,
            new Dictionary<string, object>
            {
                { "msg", msg }
            });

        return null;
    }

    /// <summary>
    /// Relays the refresh push unchanged as GAME_EVER_MODE_REFRESH.
    /// </summary>
    private Sproto.SprotoTypeBase EverModeRefresh(Sproto.SprotoTypeBase msg)
    {
        Singleton<MessageCenter>.Instance.SendMessage("GAME_EVER_MODE_REFRESH", this, null,
            new Dictionary<string, object>
            {
                { "msg", msg }
            });

        return null;
    }
}
