/*
 * Drives the hall's panels through GameHost against the in-process game server and checks each
 * outcome in three places: the UI's texts and active objects, the client's PlayerModel, and the
 * server's account. Each Fact runs its static scenario through Isolated.Run, so every scenario
 * starts from the server's seed and from fresh game statics. A typical scenario logs in, presses
 * buttons by their path from a panel's root, and waits with Until for panels to open or close.
 * Reads of the server's accounts take the server's Gate lock, because the server serves requests
 * while frames run.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The hall's buttons, part 1: mail, shop and payment, first-recharge gift, investment, recharge roulette, the red
    // dots and the feature switches, each from the hall against the stand-in server.
    public class HallTests
    {
        /// <summary>
        /// Returns the seeded account of the given user (qa1 unless told otherwise), looked up
        /// under the server's Gate lock; a user missing from the seed makes the dictionary throw.
        /// </summary>
        static GameServer.Account Account(GameHost host, string user = "qa1") { lock (host.Server.Gate) return host.Server.Accounts[user]; }
        /// <summary>
        /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden; a path
        /// that isn't there makes Find throw instead of returning false.
        /// </summary>
        static bool Shown(string path) => GameHost.Find(path).activeInHierarchy;
        static bool Award(GameHost host) => host.Until(() => GameHost.Open<ShowAwardPanelHandler>() != null);
        /// <summary>
        /// The award panel's labels in child order, one per reward; a mail's 50 crystals reads as {
        /// "x50" }.
        /// </summary>
        static string[] Awarded() => GameHost.Find("ShowAwardPanel/grid").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
        /// <summary>
        /// The &amp;&amp; keeps Find from running before the tip panel exists, since Find throws on
        /// a missing path and would end the wait early.
        /// </summary>
        static bool Tips(GameHost host, string text) => host.Until(() => GameHost.Open<TipsHandle>() != null && host.Text("Tips/Content/Text") == text);

        // Opens the goods' row of the shop and the payment panel it leads to, with the agreement ticked.
        static void ToPayment(GameHost host, int row)
        {
            host.Press("HallPanel/MidActive/shopBtn");
            // The row is tapped by child index rather than by a named path; no frame runs here, so
            // the Until below drives the frames that open the payment panel.
            UnityEngine.EventSystems.EventSystem.Tap(GameHost.Find("ShopPanel/Layer_UI/Content").transform.GetChild(row).gameObject);
            // The agreement is ticked only after the payment panel exists, because Press looks the
            // toggle up by path.
            Assert.True(host.Until(() => GameHost.Open<PayHandle>() != null));
            host.Press("PayPanel/content/agree");
        }

        /// <summary>
        /// nameof keeps the Fact tied to its scenario, which must stay public and static for
        /// Isolated to find and invoke it by reflection.
        /// </summary>
        [Fact] public void Mail() => Isolated.Run(typeof(HallTests), nameof(MailScenario));
        public static void MailScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                // The seed's unread mail lights the hall's dot only after the login's mail data
                // arrives, hence the wait.
                Assert.True(host.Until(() => Shown("HallPanel/TopActive/mailBtn/redDot")));
                host.Press("HallPanel/TopActive/mailBtn");
                // The list item is named by the mail's id, m-qa1-1.
                Assert.Equal("补偿", host.Text("MailCenterPanel/Layer_UI/haveMail/ScrollView/Viewport/Content/m-qa1-1/titleTxt"));
                Assert.True(Shown("MailCenterPanel/Layer_UI/haveMail/ScrollView/Viewport/Content/m-qa1-1/unreadImg"));
                host.Press("MailCenterPanel/Layer_UI/haveMail/ScrollView/Viewport/Content/m-qa1-1/readBtn");
                Assert.True(host.Until(() => GameHost.Open<MailDetailsPanelHandler>() != null && host.Text("MailDetailsPanel/Layer_UI/contentTxt") == "维护补偿"));
                Assert.True(Shown("MailCenterPanel/Layer_UI/haveMail/ScrollView/Viewport/Content/m-qa1-1/readImg"));
                host.Press("MailDetailsPanel/Layer_UI/rewardPanel/getBtn");
                Assert.True(Award(host));
                Assert.Equal(new[] { "x50" }, Awarded());
                Assert.True(Shown("MailDetailsPanel/Layer_UI/rewardPanel/haveget"));
                // 250 is the account's 200 crystals plus the mail's 50.
                Assert.Equal(250, Singleton<PlayerModel>.Instance.Crystal);
                host.Press("MailDetailsPanel/Layer_UI/closeBtn");
                // Waiting for the award panel to close means the next Award call sees the panel
                // that take-all opens, not this one.
                host.Until(() => GameHost.Open<ShowAwardPanelHandler>() == null);
                // Take all: the other mail's 300 gold; then nothing is left to take and the red dot goes.
                host.Press("MailCenterPanel/Layer_UI/haveMail/btnGet");
                Assert.True(Award(host));
                Assert.Equal(new[] { "x300" }, Awarded());
                // 5300 is the starting 5000 gold plus the other mail's 300, shown in UIUtil's
                // amount format.
                Assert.Equal(UIUtil.FormatAmout(5300), host.Text("HallPanel/PersonInfo/GodlCoinBtn/Text"));
                Assert.True(host.Until(() => !Shown("HallPanel/TopActive/mailBtn/redDot")));
                host.Press("MailCenterPanel/Layer_UI/haveMail/btnDelete");
                // Delete asks for confirmation first; the account's mails are empty only after OK.
                host.Press("TipPanel/btn/okBtn");
                Assert.True(host.Until(() => Shown("MailCenterPanel/Layer_UI/noMail")));
                Assert.Empty(Account(host).Mails);
                Assert.Equal(5300, Account(host).Gold);
            }
        }

        // A paid order (the test's own answer of the phone's payment, and the server's notice of it) grants the goods.
        [Fact] public void ShopPaid() => Isolated.Run(typeof(HallTests), nameof(ShopScenario));
        public static void ShopScenario()
        {
            using (var host = new GameHost())
            {
                // Registered before login, so it is in place when ZFBBtn calls the phone's HfPay.
                // a[0] is a JSON string whose "order" field is itself a JSON string, hence the two
                // parses. The order is marked paid on the server before the success callback
                // reaches Game-SDK.
                AndroidPhone.Answers["HfPay"] = a =>
                {
                    host.Server.Pay((string)JObject.Parse((string)JObject.Parse((string)a[0])["order"])["out_trade_no"]);
                    AndroidPhone.UnitySendMessage("Game-SDK", "OnPayCallBack", "{\"success\":\"支付成功\"}");
                    return null;
                };
                host.LogIn();
                ToPayment(host, 2);
                Assert.Equal("金币x5000", host.Text("PayPanel/content/ShopName"));
                Assert.Equal("￥12", host.Text("PayPanel/content/ShopPrice"));
                host.Press("PayPanel/content/ZFBBtn");
                Assert.True(Award(host));
                Assert.Equal(new[] { "x5000" }, Awarded());
                // 10000 is the starting 5000 gold plus the 5000 bought.
                Assert.Equal(UIUtil.FormatAmout(10000), host.Text("ShopPanel/Layer_UI/PersonInfo/GodlCoinBtn/Text"));
                Assert.Equal(10000, Account(host).Gold);
            }
        }

        // The phone's payment answers unpaid: the code's tip, and nothing is granted.
        [Fact] public void UnpaidPurchase() => Isolated.Run(typeof(HallTests), nameof(UnpaidScenario));
        public static void UnpaidScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                ToPayment(host, 0);
                Assert.Equal("钻石x60", host.Text("PayPanel/content/ShopName"));
                // No HfPay answer is registered in this scenario; the client's tip text is
                // asserted next.
                host.Press("PayPanel/content/WXBtn");
                Assert.True(Tips(host, "unpaid"));
                // Thirty frames give a late award the chance to appear before the test asserts
                // there is none.
                host.Frames(30);
                Assert.Null(GameHost.Open<ShowAwardPanelHandler>());
                Assert.Equal(200, Account(host).Crystal);
                Assert.Equal(200, Singleton<PlayerModel>.Instance.Crystal);
                // Single requires that exactly one order was created; its value must not contain
                // "paid".
                Assert.DoesNotContain("paid", Account(host).Orders.Values.Single());
            }
        }

        // qa2 is in the guide and has not bought the gift: it opens after login, and again from the hall's button.
        [Fact] public void FirstRecharge() => Isolated.Run(typeof(HallTests), nameof(FirstRechargeScenario));
        public static void FirstRechargeScenario()
        {
            // qa2 is the seed's user who has not bought the first-recharge gift.
            using (var host = new GameHost(phoneUser: "qa2"))
            {
                host.LogIn();
                Assert.True(host.Until(() => GameHost.Open<FristRechargeHandler>() != null && host.Text("FristRechargePanel/txtTitle") == "首充礼包"));
                Assert.Equal("6", host.Text("FristRechargePanel/btnBuy/discount/num"));
                Assert.Equal("6000", host.Text("FristRechargePanel/ctrlReward/1/txtNum"));
                host.Press("FristRechargePanel/closeBtn");
                // One more frame between closing the gift panel and reopening it from the hall's
                // button.
                host.Frames(1);
                host.Press("HallPanel/MidActive/firstRechargeBtn");
                host.Press("FristRechargePanel/btnBuy");
                Assert.True(host.Until(() => GameHost.Open<PayHandle>() != null));
                Assert.Equal("首充礼包", host.Text("PayPanel/content/ShopName"));
                Assert.Equal("￥6", host.Text("PayPanel/content/ShopPrice"));
            }
        }

        /// <summary>
        /// Both scenarios run in turn, each in its own context, so the purchase starts from the
        /// seed and not from the claim's state.
        /// </summary>
        [Fact]
        public void Investment()
        {
            Isolated.Run(typeof(HallTests), nameof(InvestmentClaimScenario));
            Isolated.Run(typeof(HallTests), nameof(InvestmentBuyScenario));
        }
        // qa1 has bought it; day 2 can be claimed, once, also when the panel opens before the hall's own request is answered.
        public static void InvestmentClaimScenario()
        {
            using (var host = new GameHost())
            {
                // Presses login directly instead of calling LogIn, which waits two frames after
                // the hall opens. The single frame lets the investment panel open before the
                // hall's own request is answered.
                host.Press("LoginPanel/loginBtn");
                Assert.True(host.Until(() => GameHost.Open<HallPanelHandler>() != null));
                host.Frames(1);
                host.Press("HallPanel/MidActive/investBtn");
                Assert.True(host.Until(() => Shown("InvestmentPanel/panel/items/2/Image")));
                // The frames let the hall's late answer arrive; the checks after them show it did
                // not undo the panel's state.
                host.Frames(30);
                Assert.True(Shown("InvestmentPanel/panel/buyBtn/readyBuy"));
                Assert.True(Shown("HallPanel/MidActive/investBtn/redDot"));
                host.Press("InvestmentPanel/panel/items/2");
                Assert.True(Award(host));
                Assert.Equal(new[] { "x50" }, Awarded());
                Assert.True(Shown("InvestmentPanel/panel/items/2/statetip/ok"));
                Assert.True(host.Until(() => !Shown("HallPanel/MidActive/investBtn/redDot")));
                host.Frames(30);
                // No tip panel means the second answer did not lead to a second claim or an error.
                Assert.Null(GameHost.Open<TipPanelHandle>());
                // Day 2's entry joins day 1's value of 2 after the claim; the other five days stay
                // 0.
                Assert.Equal(new long[] { 2, 2, 0, 0, 0, 0, 0 }, Account(host).InvestStatus);
                Assert.Equal(250, Singleton<PlayerModel>.Instance.Crystal);
            }
        }
        public static void InvestmentBuyScenario()
        {
            using (var host = new GameHost(phoneUser: "qa2"))
            {
                host.LogIn();
                // The gift panel opens for qa2 after login and is closed before the investment
                // button is pressed.
                host.Until(() => GameHost.Open<FristRechargeHandler>() != null);
                host.Press("FristRechargePanel/closeBtn");
                host.Press("HallPanel/MidActive/investBtn");
                Assert.True(host.Until(() => host.Text("InvestmentPanel/panel/items/1/statetip/Txt") == "投资开启"));
                host.Press("InvestmentPanel/panel/buyBtn/buySeven");
                Assert.True(host.Until(() => GameHost.Open<PayHandle>() != null));
                Assert.Equal("七日投资", host.Text("PayPanel/content/ShopName"));
                // Opening the payment panel alone creates one order on qa2's account.
                Assert.Single(Account(host, "qa2").Orders);
            }
        }

        // Eleven spins: one turning the wheel, ten shown at once, then none left.
        [Fact] public void Roulette() => Isolated.Run(typeof(HallTests), nameof(RouletteScenario));
        /// <summary>
        /// The seed gives qa1 eleven spins: one single spin, then ten, and then none are left.
        /// </summary>
        public static void RouletteScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                Assert.True(Shown("HallPanel/MidActive/turntableBtn/redDot"));
                host.Press("HallPanel/MidActive/turntableBtn");
                Assert.True(host.Until(() => host.Text("TurntablePanel/panel/times") == "11"));
                Assert.Equal("x500", host.Text("TurntablePanel/panel/turntable/turntablegrid/1/count"));
                host.Press("TurntablePanel/panel/turntable/oneBtn");
                // Twenty seconds, because the single spin shows its award only after the wheel has
                // turned.
                Assert.True(host.Until(() => GameHost.Open<ShowAwardPanelHandler>() != null, 20));
                Assert.Single(Awarded());
                Assert.Equal("10", host.Text("TurntablePanel/panel/times"));
                Assert.True(host.Until(() => GameHost.Open<ShowAwardPanelHandler>() == null));
                // The toggle is switched before the ten-spin, so its award appears within Award's
                // default ten seconds.
                host.Press("TurntablePanel/panel/Toggle");
                host.Press("TurntablePanel/panel/turntable/tenBtn");
                Assert.True(Award(host));
                Assert.Equal(10, Awarded().Length);
                Assert.Equal("0", host.Text("TurntablePanel/panel/times"));
                Assert.True(host.Until(() => !Shown("HallPanel/MidActive/turntableBtn/redDot")));
                GameServer.Account qa1 = Account(host);
                Assert.Equal(0, qa1.Spins);
                // After the spins the client's gold and crystals match the server's account
                // exactly.
                Assert.Equal(qa1.Gold, Singleton<PlayerModel>.Instance.Gold);
                Assert.Equal(qa1.Crystal, Singleton<PlayerModel>.Instance.Crystal);
                host.Press("TurntablePanel/panel/turntable/oneBtn");
                // With zero spins left the single spin only raises this tip.
                Assert.True(Tips(host, "抽奖次数不足..."));
                host.Press("TurntablePanel/panel/jumpShop");
                // jumpShop both opens the shop and closes the turntable.
                Assert.True(host.Until(() => GameHost.Open<ShopPanelHandle>() != null && GameHost.Open<TurntablePanelHandler>() == null));
            }
        }

        // The panels that play opens (LinePanel's gift, TaskGrid's roulette, its shop) give the board its touch back on closing.
        [Fact] public void PanelsInPlay() => Isolated.Run(typeof(HallTests), nameof(InPlayScenario));
        public static void InPlayScenario()
        {
            using (var host = new GameHost())
            {
                // Starts a level in play; the panels below are opened from the play scene, not the
                // hall.
                PuzzleCtrl puzzle = PlayTests.Start(host, "Level1");
                host.Press("LinePanel/Image");
                Assert.True(host.Until(() => GameHost.Open<FristRechargeHandler>() != null));
                host.Press("FristRechargePanel/closeBtn");
                // The task grid's preference task opens the turntable, whose jumpShop leads to the
                // shop.
                host.Press("TaskGridPanel/PreferenceTask");
                host.Press("TurntablePanel/panel/jumpShop");
                Assert.True(host.Until(() => GameHost.Open<ShopPanelHandle>() != null));
                host.Press("ShopPanel/Layer_UI/closeBtn");
                host.Frames(2);
                // A shot that clears the board shows that the board takes touches again after the
                // panels have closed.
                PlayTests.Shoot(host, puzzle, 0, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear popup");
            }
        }

        // The switches come from the server's web part; the seed switches the crystal figure off for the game's channel,
        // and the investment off for another channel only.
        [Fact] public void FeatureSwitchesAndStats() => Isolated.Run(typeof(HallTests), nameof(SwitchScenario));
        public static void SwitchScenario()
        {
            using (var host = new GameHost())
            {
                // The log is attached before login so the server records the login_before stats
                // request.
                var log = new System.IO.StringWriter();
                host.Server.Log = log;
                // The switches are fetched before login, so the crystal switch is checked while
                // the login panel shows.
                Assert.True(host.Until(() => GameSwitchMgr._instance.getFunctionSwitch));
                Assert.False(GameSwitchMgr._instance.IsFunctionOpen((int)EnumSwitchType.Currency_cryst));
                host.LogIn();
                Assert.False(Shown("HallPanel/PersonInfo/CrystalBtn"));
                // The investment button stays visible, since the seed turns it off only for
                // another channel.
                Assert.True(Shown("HallPanel/MidActive/investBtn"));
                Assert.True(host.Until(() => log.ToString().Contains("stats cmd=login_before")));
            }
        }
    }
}
