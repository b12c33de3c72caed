/*
 * Client-side mailbox cache. The server pushes mail batches to push_mail_list, registered in Init,
 * which turns each entry into a Mail, replaces any cached mail with the same guid or appends it,
 * then re-sorts MailList by state rank. The Req methods send one request each through NetSender
 * and, on an ok error code, update MailList, the PlayerModel currency totals and the mail view. In
 * this code, state 1 is written when a mail is opened and 2 when its reward is taken through the
 * take-all request; IsHaveCanGet treats 2 as nothing left to claim.
 */
using System.Collections.Generic; 

//邮件类
public class MailModel : Singleton<MailModel>
{ 
    public bool isOpened;

    /// <summary>
    /// Linear scan that returns the first mail whose guid matches, or null when none does or the
    /// list is empty.
    /// </summary>
    public Mail GetMailByGuid(string guid)
    {
        if (MailList.Count > 0)
        {
            for (int i = 0; i < MailList.Count; i++)
            {
                if (MailList[i].guid == guid)
                {
                    return MailList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as GetMailByGuid but yields the index, or -1 when absent; IsInMail does the same
    /// work.
    /// </summary>
    public int GetMailIndexByGuid(string guid)
    {
        if (MailList.Count > 0)
        {
            for (int i = 0; i < MailList.Count; i++)
            {
                if (MailList[i].guid == guid)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Removes entries whose guid matches; a guid that is not in the list leaves it unchanged.
    /// </summary>
    public void DeleteMail(string guid)
    {
        if (MailList.Count > 0)
        {
            for (int i = 0; i < MailList.Count; i++)
            {
                if (MailList[i].guid == guid)
                {
                    MailList.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Does nothing when no mail has this guid; state defaults to 1, the value ReqOpenMail also
    /// writes.
    /// </summary>
    public void SetMailState(string guid, long state = 1)
    {
        Mail mail = GetMailByGuid(guid);
        if (mail != null)
        {
            mail.state = state;
        }
    }

    #region Data

    /// <summary>
    /// One request object per message type is kept and reused; the methods below only overwrite its
    /// guid before each send.
    /// </summary>
    C2SSprotoType.get_mail_list.request req_get_mail_list = new C2SSprotoType.get_mail_list.request();
    C2SSprotoType.delete_mail.request req_delete_mail = new C2SSprotoType.delete_mail.request();
    C2SSprotoType.delete_all_mail.request req_delete_all_mail = new C2SSprotoType.delete_all_mail.request();
    C2SSprotoType.open_mail.request req_open_mail = new C2SSprotoType.open_mail.request();
    C2SSprotoType.take_mail_reward.request req_take_mail_reward = new C2SSprotoType.take_mail_reward.request();
    C2SSprotoType.take_all_mail_reward.request req_take_all_mail_reward = new C2SSprotoType.take_all_mail_reward.request();

    /// <summary>
    /// Public and changed in place by the push handler, the delete methods and MailSort, so callers
    /// holding it see every change.
    /// </summary>
    public List<Mail> MailList = new List<Mail>(); 

    #endregion

    /// <summary>
    /// Resolved once, when the MailModel instance is built, rather than on each use.
    /// </summary>
    GamePlayModule gamePlayModule = ModuleManager.Instance.Get<GamePlayModule>();

    public override void Init()
    { 
        // Within this class, push_mail_list is the only path that adds mails, so it must be
        // registered before pushes arrive.
        NetReceiver.AddHandler<S2CProtocol.mail_list>(push_mail_list);
    }

    Sproto.SprotoTypeBase push_mail_list(Sproto.SprotoTypeBase protoType)
    {
        var rsp = protoType as S2CSprotoType.mail_list.request;
        UnityEngine.Debug.Log("-----收到了邮件-------"+ rsp.mails.Count);
        for (int i = 0; i < rsp.mails.Count; i++)
        {
            // Upsert by guid: with A and B cached, a push of B and C overwrites B at index 1 and
            // appends C, giving A, B, C before the sort.
            var index = IsInMail(rsp.mails[i].guid);
            AddMail(rsp.mails[i],index);
        }
        MailSort();
        return null;
    }

    int IsInMail(string guid)
    {
        for(int i=0;i< MailList.Count; i++)
        {
            if (MailList[i].guid == guid)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Builds a fresh Mail instead of editing the cached one, so every field of a replaced entry,
    /// state included, comes from the server copy.
    /// </summary>
    void AddMail(S2CSprotoType.mail mail,int index)
    {
        Mail updateMail = new Mail();
        updateMail.id = mail.id;
        updateMail.guid = mail.guid;
        updateMail.type = mail.type;
        updateMail.title = mail.title;
        updateMail.content = mail.content;
        updateMail.create_time = mail.create_time;
        updateMail.state = mail.state;
        updateMail.expire_time = mail.expire_time;
        updateMail.from_account_id = mail.from_account_id;
        updateMail.jump_text = mail.jump_text;
        updateMail.jump_url = mail.jump_url;
        updateMail.content_id = mail.content_id;
        updateMail.from_vip = mail.from_vip;
        updateMail.from_nickname = mail.from_nickname;
        // rewards is always a list, empty when the server sent none, which lets IsHaveCanGet read
        // Count without a null check.
        updateMail.rewards = new List<Prop>();
        if (mail.reward.Count > 0)
        {
            for (int i = 0; i < mail.reward.Count; i++)
            {
                Prop prop = new Prop(); 
                prop.id = mail.reward[i].id;
                prop.quantity = mail.reward[i].quantity;
                prop.add_time = mail.reward[i].add_time;

                updateMail.rewards.Add(prop);
            }
        }

        // index comes from IsInMail: -1 appends, any other value overwrites that slot.
        if (index != -1)
        {
            MailList[index] = updateMail;
        }
        else
        {
            MailList.Add(updateMail);
        }
        
    }



    public void ReqGetMailList()
    { 
        // The callback only logs; MailList is filled by push_mail_list, not by this response.
        NetSender.Send<C2SProtocol.get_mail_list>(req_get_mail_list, (rp)=> 
        {
            var rsp = rp as C2SSprotoType.get_mail_list.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            { 
                UnityEngine.Debug.Log("请求邮件列表成功");
            }
        } );
    }

    //删除一封邮件
    public void ReqDeleteMail(string guid)
    { 
        req_delete_mail.guid = guid;
        NetSender.Send<C2SProtocol.delete_mail>(req_delete_mail, (rp) => 
        {
            var rsp = rp as C2SSprotoType.delete_mail.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            { 
                // Uses the guid echoed in the response rather than the argument, and skips the
                // removal if that mail is already gone.
                if(GetMailByGuid(rsp.guid)!=null)
                DeleteMail(rsp.guid);
            }
        } );
    }

    //删除所有已读邮件
    public void ReqDeleteAllMail(System.Action callBack= null)
    {
        NetSender.Send<C2SProtocol.delete_all_mail>(req_delete_all_mail, (rp) => 
        {
            var rsp = rp as C2SSprotoType.delete_all_mail.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            { 
                // callBack runs only when the server returned at least one guid, but the tip below
                // shows on every ok reply, even an empty one.
                if (rsp.guid.Count > 0)
                {
                    for(int i = 0; i < rsp.guid.Count; i++)
                    {
                        if (GetMailByGuid(rsp.guid[i]) != null)
                        DeleteMail(rsp.guid[i]);
                    }

                    if (callBack != null)
                        callBack();
                }

                Singleton<UIManager>.Instance.ShowTips("已读邮件已全部删除", EnumTipType.Mail_AllDelete);
            }
        } );
    }

    //打开一封邮件
    public void ReqOpenMail(string guid, System.Action callBack)
    {
        req_open_mail.guid = guid;
        NetSender.Send<C2SProtocol.open_mail>(req_open_mail, (rp) => 
        {
            var rsp = rp as C2SSprotoType.open_mail.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                var newMail = GetMailByGuid(rsp.guid);
                // state is a long and is turned into an int through its string form; a mail
                // already at 2 keeps that state, any other becomes 1.
                if (newMail != null && int.Parse(newMail.state.ToString()) != 2)
                {
                    newMail.state = 1;
                }
                // callBack runs before MailSort, so it sees the list in its old order.
                if (callBack != null)
                    callBack();

                MailSort();

                gamePlayModule.UpdateMailView();
            }
        } );
    }

    //领取一封邮件奖励
    public void ReqTakeMailReward(string guid, System.Action callBack = null)
    {
        req_take_mail_reward.guid = guid;
        NetSender.Send<C2SProtocol.take_mail_reward>(req_take_mail_reward, (rp) => 
        {
            var rsp = rp as C2SSprotoType.take_mail_reward.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                // The award panel opens only when something was granted; the currency totals below
                // are applied either way.
                if (rsp.reward.Count > 0)
                {
                    Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShowAwardPanel, rsp.reward,EnumAwardType.c2s);
                }
                
                if (callBack != null)
                    callBack();

                MailSort();
                
                // Currencies are replaced by the server totals, not added to, and each assignment
                // goes through a PlayerModel setter that broadcasts a refresh message; total_gold
                // is parsed directly as a string, the other two through ToString.
                Singleton<PlayerModel>.Instance.Gold = int.Parse(rsp.total_gold);
                Singleton<PlayerModel>.Instance.Crystal = int.Parse(rsp.total_crystal.ToString());
                Singleton<PlayerModel>.Instance.Energy = int.Parse(rsp.total_energy.ToString());

                gamePlayModule.UpdateMailView();
            }
        } );
    }

    //领取所有邮件奖励
    public void ReqTakeAllMailReward(System.Action callback=null)
    {
        NetSender.Send<C2SProtocol.take_all_mail_reward>(req_take_all_mail_reward, (rp) => 
        {
            var rsp = rp as C2SSprotoType.take_all_mail_reward.response;
            if (rsp.error_code == (long)ErrorCode.ok)
            {
                // Each returned guid that is still cached is set to 2; callback fires only when
                // that list is non-empty, while the totals and award panel below are applied on
                // every ok reply.
                if (rsp.guid.Count > 0)
                {
                    for(int i = 0; i < rsp.guid.Count; i++)
                    {
                      Mail mail= GetMailByGuid(rsp.guid[i]);
                        if(mail != null)
                        {
                            mail.state = 2; 
                        }
                    }

                    if (callback != null)
                        callback();
                }


                Singleton<PlayerModel>.Instance.Gold = int.Parse(rsp.total_gold);
                Singleton<PlayerModel>.Instance.Crystal = int.Parse(rsp.total_crystal.ToString());
                Singleton<PlayerModel>.Instance.Energy = int.Parse(rsp.total_energy.ToString());
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShowAwardPanel, rsp.reward,EnumAwardType.c2s);
                UnityEngine.Debug.Log("领取所有邮件奖励成功");
            }
        } );
    }

    #region RedPoint
    public void ShowRedDot()
    {
        // Only clears the mail red point, and only once the box has been opened and no mail has an
        // unclaimed reward; it never turns the point on.
        if (isOpened && !IsHaveCanGet())
        { 
            Singleton<MessageManager>.Instance.SetRedPointState(Enum_RedPoint.EmailRed, Enum_RedPointState.None);
        }
    }

    /// <summary>
    /// True when any mail has at least one reward and a state other than 2.
    /// </summary>
    public bool IsHaveCanGet()
    {
        for(int i = 0;i< MailList.Count; i++)
        {
            if (MailList[i].rewards.Count > 0&& int.Parse(MailList[i].state.ToString()) != 2)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Utils
    public void MailSort()
    {
        // List.Sort is unstable, so mails with the same rank may change their relative order
        // between sorts.
        MailList.Sort((x, y) =>
        {
            // state is narrowed to int before the enum cast; a value matching none of unread, read
            // or taken falls to rank 0.
            int xx = SortByState((MailState)(int)x.state);
            int yy = SortByState((MailState)(int)y.state); 

            // Descending by rank: unread (3) first, then read (2), taken (1), anything else (0).
            return xx > yy ? -1 : (xx < yy ? 1 : 0);
        });
    }

    public int SortByState(MailState state)
    {
        if (state == MailState.unread)
        {
            return 3;
        }
        else if (state == MailState.read)
        {
            return 2;
        }
        else if (state == MailState.taken)
        {
            return 1;
        }
        else return 0;
    }

    #endregion   

    /// <summary>
    /// Clear also resets isOpened, while ClearData only empties MailList.
    /// </summary>
    public void Clear()
    {
        isOpened = false;
        ClearData();
    }

    public void ClearData()
    {
        MailList.Clear(); 
    }
}

/// <summary>
/// Plain holder for one mail, filled field by field from the server message in AddMail.
/// </summary>
public class Mail
{
    public long id;
    public string guid;
    public long type;
    public string title;
    public string content;
    public List<Prop> rewards;
    public long create_time;
    public long state;
    public long expire_time;
    public long from_account_id;
    public string jump_text;
    public string jump_url;
    public long content_id;
    public long from_vip;
    public string from_nickname;
}

/// <summary>
/// One reward line of a mail, copied from the server reward in AddMail.
/// </summary>
public class Prop
{
    public long id;
    public long quantity;
    public long add_time;
}
