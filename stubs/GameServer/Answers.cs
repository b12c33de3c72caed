// Stand-in game server: the answer to each request, computed from the account's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sproto;
using C = C2SSprotoType;
using P = C2SProtocol;
using S = S2CSprotoType;

namespace GameServer
{
    public partial class Server
    {
        public const long Ok = (long)ErrorCode.ok;
        public const long OrderCreated = (long)ErrorCode.order_path_goods_purchase_limit;
        public const long BadRequest = 100002, NotLoggedIn = 100003, NotEnough = 100004;
        public const long Banned = 101018; // the client shows error_msg for this code
        public const long OwnCode = 101029, NoSuchCode = 101030, NotEnoughCrystal = 101050; // ErrorConfig's codes
        // Reward prop ids that are currencies; any other id goes into the backpack.
        public const long GoldId = 1, EnergyId = 2, CrystalId = 3;
        // The requests after which the hall's red dots are pushed again.
        private static readonly int[] RedPointTags = { P.login.Tag, P.open_mail.Tag, P.take_mail_reward.Tag, P.take_all_mail_reward.Tag,
            P.delete_all_mail.Tag, P.req_investment_award.Tag, P.req_accum_recharge_roulette_award.Tag };
        private static List<Turntable> wheel;
        private static readonly Random Dice = new Random();

        // The response (null for a tag without a response type); pushes go to outbox.
        private SprotoTypeBase Answer(Conn c, int tag, SprotoTypeBase req, List<byte[]> outbox)
        {
            Type type = C2SProtocol.Instance.Protocol[tag]?.Response.Key;
            SprotoTypeBase rsp = type == null ? null : (SprotoTypeBase)Activator.CreateInstance(type);
            PropertyInfo error = type?.GetProperty("error_code");
            if (error != null) error.SetValue(rsp, Ok);
            Account a = c.Account;
            if (a == null && tag != P.login.Tag)
            {
                if (error != null) error.SetValue(rsp, NotLoggedIn);
                return Seed.Complete(rsp);
            }
            switch (tag)
            {
                case P.login.Tag: {
                    var q = (C.login.request)req; var r = (C.login.response)rsp;
                    Account found = FindOrCreate(q.openid, q.token);
                    if (found == null) { r.error_code = BadRequest; r.error_msg = "no openid"; break; }
                    if (found.Banned) { r.error_code = Banned; r.error_msg = "该账号已被封停"; break; }
                    c.Account = a = found;
                    a.Token = Guid.NewGuid().ToString("N");
                    r.token = a.Token;
                    r.user_info = new JObject {
                        ["uid"] = a.Uid, ["nickname"] = a.Nickname, ["account_id"] = a.AccountId, ["gold"] = a.Gold,
                        ["energy"] = a.Energy, ["crystal"] = a.Crystal, ["img_url"] = a.ImgUrl,
                        ["authentication"] = a.Authentication, ["alipay_user_id"] = a.AlipayUserId }.ToString(Formatting.None);
                    // The hall's red dots (event 1 shows one, 2 none): claimable daily and offer-reward tasks.
                    outbox.Add(Push<S2CProtocol.push_red_point_tips>(new S.push_red_point_tips.request { red_point_list = new List<S.red_point_item> {
                        new S.red_point_item { biz_id = 70, event_id = a.Tasks.Exists(t => t.status == (long)TaskState.WaitReward) ? 1 : 2 },
                        new S.red_point_item { biz_id = 73, event_id = a.OfferTasks.Exists(t => t.status == (long)TaskState.WaitReward) ? 1 : 2 } } }));
                    break;
                }
                case P.req_backpack_data.Tag: ((C.req_backpack_data.response)rsp).props = a.Props; break;
                case P.req_get_user_info.Tag: ((C.req_get_user_info.response)rsp).level = a.Levels; break;
                case P.req_server_time.Tag: {
                    var q = (C.req_server_time.request)req; var r = (C.req_server_time.response)rsp;
                    r.client_time = q.client_time;
                    r.client_time_s = q.client_time_s ?? "";
                    r.server_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    r.sys_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                }
                case P.req_auth_idcard_verify.Tag: {
                    var q = (C.req_auth_idcard_verify.request)req; var r = (C.req_auth_idcard_verify.response)rsp;
                    if (string.IsNullOrWhiteSpace(q.name) || string.IsNullOrWhiteSpace(q.idcard)) { r.error_code = BadRequest; break; }
                    if (a.Authentication != 1) r.rewards = Grant(a, seed.RealNameRewards);
                    a.Authentication = 1; a.RealName = q.name; a.IdCard = q.idcard;
                    break;
                }
                case P.get_newbie_guide_progress.Tag: ((C.get_newbie_guide_progress.response)rsp).progress = a.Guide; break;
                case P.get_newbie_guide_gift.Tag: {
                    var r = (C.get_newbie_guide_gift.response)rsp;
                    if (a.Guide.Count > 0) r.error_code = BadRequest;
                    else r.award = Grant(a, a.GuideGift);
                    break;
                }
                case P.set_newbie_guide_step.Tag: {
                    var q = (C.set_newbie_guide_step.request)req;
                    C.newbie_guide_step step = a.Guide.Find(s => s.id == q.id);
                    if (step == null) a.Guide.Add(step = new C.newbie_guide_step { id = q.id });
                    step.count = q.count;
                    break;
                }
                case P.get_mail_list.Tag:
                    outbox.Add(Push<S2CProtocol.mail_list>(new S.mail_list.request { mails = a.Mails, is_end = true }));
                    break;
                case P.open_mail.Tag: {
                    var r = (C.open_mail.response)rsp;
                    S.mail m = a.Mails.Find(x => x.guid == ((C.open_mail.request)req).guid);
                    if (m == null) { r.error_code = BadRequest; break; }
                    if (m.state == 0) m.state = 1;
                    r.guid = m.guid;
                    break;
                }
                case P.take_mail_reward.Tag: {
                    var r = (C.take_mail_reward.response)rsp;
                    S.mail m = a.Mails.Find(x => x.guid == ((C.take_mail_reward.request)req).guid);
                    if (m == null || m.state == 2) { r.error_code = BadRequest; break; }
                    r.guid = m.guid;
                    r.reward = TakeMail(a, m);
                    break;
                }
                case P.take_all_mail_reward.Tag: {
                    var r = (C.take_all_mail_reward.response)rsp;
                    r.guid = new List<string>(); r.reward = new List<C.prop>();
                    foreach (S.mail m in a.Mails)
                        if (m.state != 2 && m.reward.Count > 0) { r.guid.Add(m.guid); r.reward.AddRange(TakeMail(a, m)); }
                    break;
                }
                case P.delete_mail.Tag: {
                    var r = (C.delete_mail.response)rsp;
                    S.mail m = a.Mails.Find(x => x.guid == ((C.delete_mail.request)req).guid);
                    if (m == null) { r.error_code = BadRequest; break; }
                    a.Mails.Remove(m);
                    r.guid = m.guid;
                    break;
                }
                case P.delete_all_mail.Tag: {
                    var r = (C.delete_all_mail.response)rsp;
                    r.guid = new List<string>();
                    // Read mails with nothing left to take.
                    a.Mails.RemoveAll(m => (m.state == 2 || m.state == 1 && m.reward.Count == 0) && Add(r.guid, m.guid));
                    break;
                }
                case P.req_mall_info.Tag: {
                    var q = (C.req_mall_info.request)req;
                    List<S.goods_info> goods = q != null && q.HasMall_type ? a.Goods.FindAll(g => g.mall_type == q.mall_type) : a.Goods;
                    outbox.Add(Push<S2CProtocol.mall_list>(new S.mall_list.request { list = goods, action = 0 }));
                    break;
                }
                case P.request_purchase.Tag: {
                    var q = (C.request_purchase.request)req; var r = (C.request_purchase.response)rsp;
                    long count = q.HasCount ? q.count : 1;
                    r.mall_id = q.mall_id; r.goods_id = q.goods_id; r.count = count;
                    S.goods_info g = a.Goods.Find(x => x.goods_id == q.goods_id);
                    if (g == null || count <= 0) { r.error_code = BadRequest; break; }
                    r.error_code = OrderCreated;
                    r.extra = NewOrder(a, "goods " + g.goods_id + " " + g.goods_name + " x" + count, g.price * count, g.goods_id, count);
                    break;
                }
                case P.req_payment_order.Tag: {
                    var q = (C.req_payment_order.request)req; var r = (C.req_payment_order.response)rsp;
                    string info;
                    if (q.out_trade_no == null || !a.Orders.TryGetValue(q.out_trade_no, out info)) r.error_code = BadRequest;
                    else r.order_info = info;
                    break;
                }
                case P.req_first_gift.Tag: {
                    var q = (C.req_first_gift.request)req; var r = (C.req_first_gift.response)rsp;
                    r.id = q.HasId ? q.id : a.FirstGiftId;
                    r.is_buy = a.FirstGiftBought;
                    r.popup_count = ++a.FirstGiftPopups;
                    break;
                }
                case P.req_first_gift_buy.Tag: {
                    var q = (C.req_first_gift_buy.request)req; var r = (C.req_first_gift_buy.response)rsp;
                    r.id = q.id;
                    if (a.FirstGiftBought != 0) r.error_code = BadRequest;
                    else r.out_trade_no = NewOrder(a, "first gift " + q.id, 0);
                    break;
                }
                case P.req_investment_activity.Tag: {
                    var r = (C.req_investment_activity.response)rsp;
                    r.award1 = a.InvestAward1; r.award2 = a.InvestAward2; r.status = a.InvestStatus; r.can_buy = a.InvestCanBuy;
                    break;
                }
                case P.req_investment_buy.Tag: {
                    var r = (C.req_investment_buy.response)rsp;
                    if (a.InvestCanBuy == 0) r.error_code = BadRequest;
                    else r.out_trade_no = NewOrder(a, "investment", 0);
                    break;
                }
                case P.req_investment_award.Tag: {
                    var r = (C.req_investment_award.response)rsp;
                    int day = (int)((C.req_investment_award.request)req).id - 1;
                    if (day < 0 || day >= a.InvestStatus.Count || a.InvestStatus[day] != 1) { r.error_code = BadRequest; break; }
                    a.InvestStatus[day] = 2;
                    r.award = Grant(a, a.InvestAward2.GetRange(day, 1))[0];
                    r.status = a.InvestStatus; r.can_buy = a.InvestCanBuy;
                    break;
                }
                case P.req_accum_recharge_roulette_info.Tag: ((C.req_accum_recharge_roulette_info.response)rsp).total_count = a.Spins; break;
                case P.req_accum_recharge_roulette_award.Tag: {
                    var r = (C.req_accum_recharge_roulette_award.response)rsp;
                    long n = ((C.req_accum_recharge_roulette_award.request)req).count;
                    if (n <= 0 || n > a.Spins) { r.error_code = NotEnough; break; }
                    a.Spins -= n;
                    r.count = n; r.total_count = a.Spins;
                    r.rewards = Grant(a, Draw(n));
                    break;
                }
                case P.req_click_event.Tag: {
                    long evt = ((C.req_click_event.request)req).event_type;
                    long n;
                    a.Clicks.TryGetValue(evt, out n);
                    a.Clicks[evt] = n + 1;
                    break;
                }
                case P.req_daily_red_packet_task_info.Tag: ((C.req_daily_red_packet_task_info.response)rsp).task_info = a.Tasks; break;
                case P.req_daily_red_packet_task_award.Tag: {
                    var q = (C.req_daily_red_packet_task_award.request)req; var r = (C.req_daily_red_packet_task_award.response)rsp;
                    C.new_task_info t = a.Tasks.Find(x => x.task_id == q.id);
                    r.id = q.id;
                    if (t == null || t.status != (long)TaskState.WaitReward) r.error_code = BadRequest;
                    else
                    {
                        t.status = (long)TaskState.AlreadyReward;
                        Grant(a, new List<C.prop> { new C.prop { id = CrystalId, quantity = (long)Config("RedBagConfig", q.id)["award"] } });
                    }
                    break;
                }
                case P.req_offer_reward_task_info.Tag: ((C.req_offer_reward_task_info.response)rsp).task_info = a.OfferTasks; break;
                case P.req_offer_reward_task_accept.Tag: {
                    var q = (C.req_offer_reward_task_accept.request)req; var r = (C.req_offer_reward_task_accept.response)rsp;
                    C.offer_reward_task t = a.OfferTasks.Find(x => x.id == q.id);
                    r.id = q.id;
                    if (t == null || t.status != (long)TaskState.unaccep) r.error_code = BadRequest;
                    else if (a.Crystal < (long)Config("OfferRewardTask", q.id)["cost"]) r.error_code = NotEnoughCrystal;
                    else { a.Crystal -= (long)Config("OfferRewardTask", q.id)["cost"]; t.status = (long)TaskState.WaitComplete; t.progress = 0; }
                    break;
                }
                case P.req_offer_reward_task_award.Tag: {
                    var q = (C.req_offer_reward_task_award.request)req; var r = (C.req_offer_reward_task_award.response)rsp;
                    C.offer_reward_task t = a.OfferTasks.Find(x => x.id == q.id);
                    r.id = q.id;
                    if (t == null || t.status != (long)TaskState.WaitReward) { r.error_code = BadRequest; break; }
                    t.status = (long)TaskState.AlreadyReward;
                    // Award type 1 is paid to the player's Alipay account, the others into the game.
                    JToken row = Config("OfferRewardTask", q.id);
                    List<C.prop> given = row["rewards"].ToObject<List<C.prop>>();
                    if ((long)row["award_type"] != 1) Grant(a, given);
                    a.OfferRecords.Add(new S.offer_reward_task_record { time = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), finish = 1,
                        rewards = given.ConvertAll(p => new S.prop { id = p.id, quantity = p.quantity }) });
                    // The tasks that had this one as their premise can be accepted now.
                    foreach (C.offer_reward_task x in a.OfferTasks)
                        if (x.status == (long)TaskState.Locked && (long)Config("OfferRewardTask", x.id)["premise"] == q.id) x.status = (long)TaskState.unaccep;
                    break;
                }
                case P.req_offer_reward_task_record.Tag:
                    outbox.Add(Push<S2CProtocol.send_offer_reward_task_record>(new S.send_offer_reward_task_record.request { data = a.OfferRecords }));
                    break;
                case P.req_alipay_auth.Tag: {
                    // The auth code stands for the Alipay user who granted it.
                    string code = ((C.req_alipay_auth.request)req).auth_code;
                    if (string.IsNullOrEmpty(code)) { ((C.req_alipay_auth.response)rsp).error_code = BadRequest; break; }
                    a.AlipayUserId = "alipay-" + code;
                    outbox.Add(Push<S2CProtocol.notify_alipay_auth>(new S.notify_alipay_auth.request { error_code = Ok }));
                    break;
                }
                case P.req_popularize.Tag: {
                    var r = (C.req_popularize.response)rsp;
                    r.can_bind = string.IsNullOrEmpty(a.BoundTo) ? 1 : 0;
                    r.tasks = a.InviteTasks; r.max_friend = a.MaxFriend;
                    r.award = new C.prop { id = CrystalId, quantity = InviteEarned(a) - a.InviteAwarded };
                    break;
                }
                case P.req_popularize_award.Tag: {
                    long due = InviteEarned(a) - a.InviteAwarded;
                    if (due <= 0) { ((C.req_popularize_award.response)rsp).error_code = BadRequest; break; }
                    Grant(a, new List<C.prop> { new C.prop { id = CrystalId, quantity = due } });
                    a.InviteAwarded += due;
                    break;
                }
                case P.req_popularize_friends.Tag: ((C.req_popularize_friends.response)rsp).friends = a.Invites; break;
                case P.req_popularize_bind.Tag: {
                    var q = (C.req_popularize_bind.request)req; var r = (C.req_popularize_bind.response)rsp;
                    long id;
                    Account inviter = null;
                    if (long.TryParse(q.id, out id)) foreach (Account x in Accounts.Values) if (x.AccountId == id) inviter = x;
                    if (inviter == null || inviter == a) { r.error_code = inviter == null ? NoSuchCode : OwnCode; break; }
                    if (!string.IsNullOrEmpty(a.BoundTo)) { r.error_code = BadRequest; break; }
                    a.BoundTo = q.id;
                    // Binding the code is the friend's first invite task.
                    inviter.Invites.Add(new C.popularize_item { account_id = a.AccountId, name = a.Nickname, icon = a.ImgUrl, task_state = new List<long> { 1, 0, 0 } });
                    break;
                }
                case P.req_pass_user_info.Tag:
                    foreach (C.user_info_level l in ((C.req_pass_user_info.request)req).level ?? new List<C.user_info_level>())
                    {
                        C.user_info_level held = a.Levels.Find(x => x.normal_level == l.normal_level);
                        if (held == null) a.Levels.Add(new C.user_info_level { normal_level = l.normal_level, normal_star = l.normal_star, state = 0 });
                        else held.normal_star = Math.Max(held.normal_star, l.normal_star);
                    }
                    break;
                case P.req_report_gold.Tag: {
                    var q = (C.req_report_gold.request)req; var r = (C.req_report_gold.response)rsp;
                    long delta;
                    if (!long.TryParse(q.gold, out delta)) r.error_code = BadRequest;
                    else if (a.Gold + delta < 0) r.error_code = NotEnough;
                    else a.Gold += delta;
                    break;
                }
                case P.gm.Tag: {
                    // "add <prop id> <count>" gives the account a currency (1 gold, 2 energy, 3 crystal) or a prop, told
                    // to the client as a prop change; "help" lists the commands.
                    var r = (C.gm.response)rsp;
                    string[] w = (((C.gm.request)req).cmd ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    long id, n;
                    if (w.Length == 1 && w[0] == "help") r.help = "add <prop id> <count>";
                    else if (w.Length == 3 && w[0] == "add" && long.TryParse(w[1], out id) && long.TryParse(w[2], out n))
                    {
                        Grant(a, new List<C.prop> { new C.prop { id = id, quantity = n } });
                        outbox.Add(Push<S2CProtocol.push_prop_change>(new S.push_prop_change.request { action = 1, items = new List<S.prop> { new S.prop { id = id, quantity = n } } }));
                    }
                    else r.error_code = BadRequest;
                    break;
                }
                case P.req_pass_level_gift.Tag: {
                    var q = (C.req_pass_level_gift.request)req;
                    C.user_info_level held = a.Levels.Find(x => x.normal_level == q.level);
                    if (held == null) ((C.req_pass_level_gift.response)rsp).error_code = BadRequest;
                    else held.state = q.state;
                    break;
                }
                case P.req_ever_mode_info.Tag: {
                    var r = (C.req_ever_mode_info.response)rsp;
                    EndlessToday(a);
                    r.score = a.EndlessScore; r.daily_bubble_count = seed.EverMode.DailyBubbles; r.use_bubble_count = a.EndlessUsed;
                    break;
                }
                case P.req_bubble_fire.Tag: {
                    var r = (C.req_bubble_fire.response)rsp;
                    EndlessToday(a);
                    if (a.EndlessUsed >= seed.EverMode.DailyBubbles) r.error_code = NotEnough;
                    else a.EndlessUsed++;
                    r.daily_bubble_count = seed.EverMode.DailyBubbles; r.use_bubble_count = a.EndlessUsed;
                    break;
                }
                case P.req_score_change.Tag: {
                    var q = (C.req_score_change.request)req; var r = (C.req_score_change.response)rsp;
                    if (q.type < 1 || q.type > 4 || q.score < 0) r.error_code = BadRequest;
                    else a.EndlessScore += q.score;
                    // Reaching the draw score opens a box, which costs that score.
                    long cost = seed.EverMode.DrawScore;
                    if (cost > 0 && a.EndlessScore >= cost)
                    {
                        a.EndlessScore -= cost;
                        List<S.prop> rewards = Grant(a, seed.EverMode.DrawRewards).ConvertAll(p => new S.prop { id = p.id, quantity = p.quantity });
                        outbox.Add(Push<S2CProtocol.send_ever_mode_score_draw>(new S.send_ever_mode_score_draw.request { cost_score = cost, score = a.EndlessScore, rewards = rewards }));
                    }
                    r.score = a.EndlessScore;
                    break;
                }
                case P.req_use_bomb.Tag: {
                    var q = (C.req_use_bomb.request)req; var r = (C.req_use_bomb.response)rsp;
                    EverMode.Bomb bomb = seed.EverMode.Bombs.Find(b => b.Id == q.id);
                    if (bomb == null) r.error_code = BadRequest;
                    else if (a.Energy < bomb.Cost) r.error_code = NotEnough;
                    else { r.add_energy = bomb.GiveBack[Pick(bomb.Weights)]; a.Energy += r.add_energy - bomb.Cost; }
                    r.energy = a.Energy;
                    break;
                }
            }
            if (rsp != null && a != null) SetTotals(rsp, a);
            if (a != null && Array.IndexOf(RedPointTags, tag) >= 0) outbox.Add(RedPoints(a));
            return Seed.Complete(rsp);
        }

        // The payment service's notice that an order was paid. Only a test calls it (the phone's payment answers unpaid):
        // the goods go to the account, and purchase_notify to its connections.
        public void Pay(string orderNo)
        {
            lock (Gate)
                foreach (Account a in Accounts.Values)
                {
                    string info;
                    if (!a.Orders.TryGetValue(orderNo, out info)) continue;
                    JObject order = JObject.Parse(info);
                    S.goods_info g = a.Goods.Find(x => x.goods_id == (long)order["goods_id"]);
                    if (g == null || order["paid"] != null) return;
                    order["paid"] = true;
                    a.Orders[orderNo] = order.ToString(Formatting.None);
                    List<C.prop> items = new List<C.prop>();
                    for (long i = 0; i < (long)order["count"]; i++) items.AddRange(g.rewards.ConvertAll(p => new C.prop { id = p.id, quantity = p.quantity }));
                    Grant(a, items);
                    Push<S2CProtocol.purchase_notify>(a.OpenId, new S.purchase_notify.request {
                        items = items.ConvertAll(p => new S.prop { id = p.id, quantity = p.quantity }), total_gold = a.Gold.ToString(), total_diamond = a.Crystal });
                }
        }

        // The hall's red dots (RedDotType): a mail unread or with its reward untaken, an investment day to claim, roulette spins left.
        private static byte[] RedPoints(Account a)
        {
            return Push<S2CProtocol.push_red_point_tips>(new S.push_red_point_tips.request { red_point_list = new List<S.red_point_item> {
                Dot(RedDotType.Mail, a.Mails.Exists(m => m.state == 0 || m.state != 2 && m.reward.Count > 0)),
                Dot(RedDotType.Investment, a.InvestStatus.Contains(1)),
                Dot(RedDotType.Turntable, a.Spins > 0) } });
        }

        private static S.red_point_item Dot(RedDotType type, bool on) => new S.red_point_item { biz_id = (long)type, event_id = on ? 1 : 0 };

        // Roulette cells drawn by the Turntable config's weights.
        private static List<C.prop> Draw(long count)
        {
            if (wheel == null)
                wheel = Table("Turntable").ToObject<List<Turntable>>();
            long[] weights = wheel.ConvertAll(t => (long)t.weight).ToArray();
            List<C.prop> drawn = new List<C.prop>();
            for (long i = 0; i < count; i++)
            {
                Turntable cell = wheel[Pick(weights)];
                drawn.Add(new C.prop { id = cell.item_id, quantity = cell.quantity });
            }
            return drawn;
        }

        private Account FindOrCreate(string openid, string token)
        {
            Account a;
            if (string.IsNullOrEmpty(openid))
            {
                if (!string.IsNullOrEmpty(token)) foreach (Account x in Accounts.Values) if (x.Token == token) return x;
                return null;
            }
            if (Accounts.TryGetValue(openid, out a)) return a;
            long uid = 0, id = 0;
            foreach (Account x in Accounts.Values) { uid = Math.Max(uid, x.Uid); id = Math.Max(id, x.AccountId); }
            a = seed.Make(new JObject { ["openId"] = openid, ["uid"] = uid + 1, ["accountId"] = id + 1 });
            if (a.Nickname == "") a.Nickname = "player" + a.AccountId;
            Accounts[openid] = a;
            Write("new account " + openid + " uid " + a.Uid);
            return a;
        }

        // Adds currencies to the totals and other props to the backpack; returns what was given.
        private static List<C.prop> Grant(Account a, List<C.prop> items)
        {
            List<C.prop> given = new List<C.prop>();
            foreach (C.prop p in items)
            {
                given.Add(new C.prop { id = p.id, quantity = p.quantity });
                if (p.id == GoldId) a.Gold += p.quantity;
                else if (p.id == EnergyId) a.Energy += p.quantity;
                else if (p.id == CrystalId) a.Crystal += p.quantity;
                else
                {
                    C.prop held = a.Props.Find(x => x.id == p.id);
                    if (held == null) a.Props.Add(held = new C.prop { id = p.id, quantity = 0, expire_t = 0 });
                    held.quantity += p.quantity;
                }
            }
            return given;
        }

        // What the friends' done invite tasks earn in all.
        private static long InviteEarned(Account a)
        {
            long n = 0;
            foreach (C.popularize_item f in a.Invites)
                for (int i = 0; i < f.task_state.Count && i < a.InviteTasks.Count; i++) if (f.task_state[i] == 1) n += a.InviteTasks[i].award.quantity;
            return n;
        }

        // A row of one of the game's config tables, which the server shares with the client (Assets/Resources/Json).
        private static JToken Config(string table, long id)
        {
            foreach (JToken row in Table(table)) if ((long)row["Id"] == id) return row;
            return null;
        }

        // The rows ("info") of one of those tables.
        private static JToken Table(string table)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.dataPath, "Resources", "Json", table + ".txt")))["info"];
        }

        private static List<C.prop> TakeMail(Account a, S.mail m)
        {
            m.state = 2;
            return Grant(a, m.reward.ConvertAll(p => new C.prop { id = p.id, quantity = p.quantity }));
        }

        private static string NewOrder(Account a, string subject, long price, long goodsId = 0, long count = 0)
        {
            string no = "ORD" + a.AccountId + "-" + (a.Orders.Count + 1);
            a.Orders[no] = new JObject { ["out_trade_no"] = no, ["subject"] = subject, ["price"] = price, ["goods_id"] = goodsId, ["count"] = count }.ToString(Formatting.None);
            return no;
        }

        // The free endless bubbles are counted per day.
        private static void EndlessToday(Account a)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (a.EndlessDay != today) { a.EndlessDay = today; a.EndlessUsed = 0; }
        }

        // An index drawn with each as likely as its weight.
        private static int Pick(long[] weights)
        {
            long total = 0;
            foreach (long w in weights) total += w;
            long roll = (long)(Dice.NextDouble() * total);
            for (int i = 0; i < weights.Length; i++)
                if ((roll -= weights[i]) < 0) return i;
            return weights.Length - 1;
        }

        private static bool Add(List<string> list, string s)
        {
            list.Add(s);
            return true;
        }

        // Fields named total_* carry the account's totals after the request (as text or number, per the field's type).
        private static void SetTotals(SprotoTypeBase rsp, Account a)
        {
            foreach (PropertyInfo p in rsp.GetType().GetProperties())
            {
                long v;
                if (p.Name == "total_gold") v = a.Gold;
                else if (p.Name == "total_energy") v = a.Energy;
                else if (p.Name == "total_crystal" || p.Name == "total_diamond") v = a.Crystal;
                else continue;
                p.SetValue(rsp, p.PropertyType == typeof(string) ? (object)v.ToString() : v);
            }
        }
    }
}
