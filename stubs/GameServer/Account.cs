// Stand-in game server: the state kept per account, seeded from seed.json (the "default" entry under each account).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sproto;
using C = C2SSprotoType;
using S = S2CSprotoType;

namespace GameServer
{
    public class Account
    {
        public string OpenId, Nickname, ImgUrl, AlipayUserId, Token, RealName, IdCard, BoundTo;
        public long Uid, AccountId, Gold, Energy, Crystal, Authentication;
        public bool Banned;
        public List<C.prop> Props;
        public List<C.user_info_level> Levels;
        public List<C.newbie_guide_step> Guide;
        public List<S.mail> Mails;
        public List<S.goods_info> Goods;
        public List<C.new_task_info> Tasks;
        public List<C.popularize_item> Invites;
        // The invite tasks (one a column of a friend's task_state, 1 when done) and the crystal their claims have paid.
        public List<C.popularize_task> InviteTasks;
        public long MaxFriend, InviteAwarded;
        public List<C.offer_reward_task> OfferTasks;
        public List<S.offer_reward_task_record> OfferRecords;
        // What get_newbie_guide_gift gives an account that has no guide progress yet.
        public List<C.prop> GuideGift;
        public long FirstGiftId, FirstGiftBought, FirstGiftPopups, InvestCanBuy;
        // Recharge roulette spins left.
        public long Spins;
        public List<C.prop> InvestAward1, InvestAward2;
        public List<long> InvestStatus;
        public Dictionary<long, long> Clicks;
        // Order number -> order info (JSON) of the purchases started; none is ever paid here.
        public Dictionary<string, string> Orders;
        // Endless mode: the score kept between sessions, and the free bubbles used on EndlessDay (yyyy-MM-dd).
        public long EndlessScore, EndlessUsed;
        public string EndlessDay;
    }

    // Endless mode's rules on the server: the free bubbles a day, the score a box costs and what it holds, the bombs.
    public class EverMode
    {
        public class Bomb { public long Id, Cost; public long[] GiveBack, Weights; }
        public long DailyBubbles, DrawScore;
        public List<C.prop> DrawRewards = new List<C.prop>();
        public List<Bomb> Bombs = new List<Bomb>();
    }

    public class Seed
    {
        private static readonly JsonSerializer Json = JsonSerializer.Create(new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        private readonly JObject defaults;
        public readonly List<C.prop> RealNameRewards;
        // The feature switches the web part answers: {functional, channel_id} a feature switched off for that channel.
        public readonly JArray Switches;
        public readonly EverMode EverMode;
        public readonly List<Account> Accounts = new List<Account>();

        public Seed(string path)
        {
            JObject seed = JObject.Parse(File.ReadAllText(path));
            defaults = (JObject)seed["default"] ?? new JObject();
            RealNameRewards = (seed["realNameRewards"] ?? new JArray()).ToObject<List<C.prop>>(Json);
            Switches = (JArray)seed["switches"] ?? new JArray();
            EverMode = (seed["everMode"] ?? new JObject()).ToObject<EverMode>(Json);
            foreach (JObject o in (JArray)seed["accounts"] ?? new JArray()) Accounts.Add(Make(o));
        }

        public Account Make(JObject own)
        {
            JObject merged = (JObject)defaults.DeepClone();
            merged.Merge(own, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
            Account a = merged.ToObject<Account>(Json);
            foreach (FieldInfo f in typeof(Account).GetFields())
            {
                if (f.FieldType == typeof(string) && f.GetValue(a) == null && f.Name != "Token" && f.Name != "BoundTo") f.SetValue(a, "");
                if (!f.FieldType.IsGenericType) continue;
                if (f.GetValue(a) == null) f.SetValue(a, Activator.CreateInstance(f.FieldType));
                if (f.GetValue(a) is IList list) foreach (object o in list) Complete(o as SprotoTypeBase);
            }
            return a;
        }

        // Gives every unset list an empty list and every unset struct an empty struct, so the client reads no nulls.
        public static SprotoTypeBase Complete(SprotoTypeBase obj)
        {
            if (obj == null) return null;
            foreach (PropertyInfo p in obj.GetType().GetProperties())
            {
                if (!p.CanWrite) continue;
                Type t = p.PropertyType;
                object v = p.GetValue(obj);
                if (v == null && (t.IsGenericType || typeof(SprotoTypeBase).IsAssignableFrom(t))) p.SetValue(obj, v = Activator.CreateInstance(t));
                if (v is SprotoTypeBase sub) Complete(sub);
                else if (v is IList list) foreach (object o in list) Complete(o as SprotoTypeBase);
            }
            return obj;
        }
    }
}
