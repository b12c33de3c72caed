/*
 * Logs in through a GameHost and presses the hall's buttons by hierarchy path, checking visible
 * texts, open panels and the server's accounts. Each Fact runs public static scenarios through
 * Isolated.Run, and each scenario builds its own host. Account values are read under
 * host.Server.Gate, and anything that arrives after a reply or a frame delay is polled with
 * host.Until. The qa1 balances (5000 gold, 30 diamonds, 200 crystals) are the baseline from which
 * the crystal checks count, and "newbie" is used for the novice gift and guide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using C = C2SSprotoType;

namespace Tests
{
    // The hall's buttons, part 2: offer-reward and daily tasks, invites, the novice gift and guide, settings, personal
    // info, customer service, the GM panel, the task grid; each logged in from scene 0 against the stand-in server.
    public class HallTasksTests
    {
        /// <summary>
        /// activeInHierarchy is false when the object or any parent is inactive, so a shown child
        /// of a hidden panel counts as hidden.
        /// </summary>
        static bool Shown(string path) => GameHost.Find(path).activeInHierarchy;
        /// <summary>
        /// Both conditions are checked together so it can be polled inside Until while the Tips
        /// panel is still opening.
        /// </summary>
        static bool Tips(string text) => GameHost.Open<TipsHandle>() != null && GameHost.Find("Tips/Content/Text").GetComponent<UnityEngine.UI.Text>().text == text;
        /// <summary>
        /// The lock covers only the lookup; later reads of the returned account take the lock
        /// again.
        /// </summary>
        static GameServer.Account Account(GameHost host, string openId) { lock (host.Server.Gate) return host.Server.Accounts[openId]; }
        /// <summary>
        /// Takes the lock for each check, so the condition is evaluated while no other Gate holder
        /// changes the account.
        /// </summary>
        static bool Server(GameHost host, System.Func<bool> condition) => host.Until(() => { lock (host.Server.Gate) return condition(); });
        /// <summary>
        /// Looks through the recorded calls to AndroidPhone for a clipboard copy with exactly this
        /// text.
        /// </summary>
        static bool Copied(string text) => AndroidPhone.Calls.Any(c => c.method == "CopyTextToClipboard" && (string)c.args[0] == text);
        // Frames until the panel is open and started (its buttons are wired in OnStart).
        static bool Opened<T>(GameHost host) where T : BaseUI { bool open = host.Until(() => GameHost.Open<T>() != null); host.Frames(2); return open; }
        /// <summary>
        /// Paths into the first row of each task list.
        /// </summary>
        const string RewardRow = "RewardTaskPanel/scroll/Viewport/Content/item/ctrlUnlock/";
        const string DailyRow = "EveryDayTaskPanel/Scroll View/Viewport/Content/item/";

        [Fact]
        public void OfferRewardTasks()
        {
            // Both scenarios run one after the other in a single Fact, each against a fresh host
            // and account.
            Isolated.Run(typeof(HallTasksTests), nameof(OfferRewardScenario));
            Isolated.Run(typeof(HallTasksTests), nameof(TooFewCrystalsScenario));
        }
        public static void OfferRewardScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                GameServer.Account qa1 = Account(host, "qa1");
                host.Press("HallPanel/MidActive/rewardTaskBtn");
                // The first row's name is the sign that the task list has arrived from the server.
                Assert.True(host.Until(() => GameHost.Find(RewardRow + "taskName").GetComponent<UnityEngine.UI.Text>().text == "完成1局无尽模式"));
                // Task 1 pays through Alipay: its claim asks for the authorisation first, which the phone gives.
                host.Press(RewardRow + "btnGo");
                Assert.True(Opened<AuthPanelHandle>(host));
                host.Press("AuthPanel/btn/okBtn");
                Assert.True(host.Until(() => Tips("授权成功")));
                Assert.True(Singleton<PlayerModel>.Instance.IsAuth());
                // The authorisation is stored on the server account as well as in PlayerModel.
                lock (host.Server.Gate) Assert.Equal("alipay-auth-qa1", qa1.AlipayUserId);
                host.Press(RewardRow + "btnGo");
                // The second press claims task 1, and a TipPanel confirms it; on the server task 1
                // is rewarded while task 2 is still not accepted.
                Assert.True(Opened<TipPanelHandle>(host));
                lock (host.Server.Gate)
                {
                    Assert.Equal((long)TaskState.AlreadyReward, qa1.OfferTasks[0].status);
                    Assert.Equal((long)TaskState.unaccep, qa1.OfferTasks[1].status);
                }
                // Its OK goes back to the hall, where the guide's last step shows (the code's own, for task 1).
                host.Press("TipPanel/btn/okBtn");
                Assert.True(host.Until(() => GameHost.Open<GuideActivityPanelHandler>() != null && Shown("GuideActivityPanel/Layer_UI/Step/7"), 20));
                host.Press("GuideActivityPanel/Layer_UI/Step/7/Click");
                host.Press("HallPanel/MidActive/rewardTaskBtn");
                // The list must be loaded before the record button has anything to show.
                Assert.True(host.Until(() => Singleton<RewardTaskModel>.Instance.consumeRewardTasks.Count > 0));
                host.Press("RewardTaskPanel/btnRecord");
                Assert.True(host.Until(() => GameHost.Open<ChangeRecordHandle>() != null && Shown("ChangeRecordPanel/scroll/Viewport/Content/item")));
                Assert.Equal("水晶", host.Text("ChangeRecordPanel/scroll/Viewport/Content/item/name"));
                Assert.Equal("已完成", host.Text("ChangeRecordPanel/scroll/Viewport/Content/item/txtState"));
                host.Press("ChangeRecordPanel/closeBtn");
                host.Press("RewardTaskPanel/btnRule");
                Assert.Equal("消耗水晶接取任务，完成后领取奖励。", host.Text("ActiveRulePanel/txtInfo"));
                host.Press("ActiveRulePanel/closeBtn");
                // Task 3 costs 20 crystals to accept; once accepted, its button goes to endless mode.
                host.Press("RewardTaskPanel/btn_2");
                Assert.Equal("消耗20水晶解锁任务", host.Text(RewardRow + "unlockTip"));
                host.Press(RewardRow + "btnGo");
                // 200 crystals − 20 = 180, shown in the hall and then checked on the server.
                Assert.True(host.Until(() => host.Text("HallPanel/PersonInfo/CrystalBtn/Text") == "180"));
                lock (host.Server.Gate) Assert.Equal(180, qa1.Crystal);
                Assert.Equal("当前进度：0/5", host.Text(RewardRow + "unlockTip"));
                host.Press(RewardRow + "btnGo");
                // Only the chosen next scene is checked, not the load itself.
                Assert.Equal((int)EnumSceneType.Endless, AppConst.NextScene);
            }
        }
        public static void TooFewCrystalsScenario()
        {
            using (var host = new GameHost())
            {
                // 10 crystals is under task 3's cost of 20.
                lock (host.Server.Gate) host.Server.Accounts["qa1"].Crystal = 10;
                host.LogIn();
                host.Press("HallPanel/MidActive/rewardTaskBtn");
                Assert.True(host.Until(() => Singleton<RewardTaskModel>.Instance.consumeRewardTasks.Count > 0));
                host.Press("RewardTaskPanel/btn_2");
                host.Press(RewardRow + "btnGo");
                Assert.True(host.Until(() => Tips("水晶不足")));
                // Index 2 is task 3, and it stays not accepted after the refused claim.
                lock (host.Server.Gate) Assert.Equal((long)TaskState.unaccep, host.Server.Accounts["qa1"].OfferTasks[2].status);
            }
        }

        [Fact] public void DailyRedPacketTasks() => Isolated.Run(typeof(HallTasksTests), nameof(DailyScenario));
        public static void DailyScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                // The red dot shows an unclaimed daily reward before the panel is opened.
                Assert.True(Shown("HallPanel/MidActive/redPaperBtn/redDot"));
                host.Press("HallPanel/MidActive/redPaperBtn");
                Assert.True(host.Until(() => host.Text("EveryDayTaskPanel/Reward/num") == "60"));
                Assert.Equal("1/1", host.Text(DailyRow + "sliderPro/txtPrograss"));
                host.Press(DailyRow + "btnGo");
                Assert.True(host.Until(() => GameHost.Open<ShowAwardPanelHandler>() != null));
                // The claim pays 10 crystals, so 200 becomes 210 on the client and the server, and
                // the dot goes out.
                Assert.Equal("x10", host.Text("ShowAwardPanel/grid/item(Clone)/count"));
                Assert.Equal("210", host.Text("HallPanel/PersonInfo/CrystalBtn/Text"));
                lock (host.Server.Gate) Assert.Equal(210, host.Server.Accounts["qa1"].Crystal);
                Assert.False(Shown("HallPanel/MidActive/redPaperBtn/redDot"));
                // The claimed task goes last; the first row now is "pass 3 levels", whose Go opens the level map.
                Assert.Equal("通过3个普通关卡", host.Text(DailyRow + "taskName"));
                host.Press(DailyRow + "btnGo");
                // The Go button of a level task loads the Play scene.
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Play", 20));
            }
        }

        [Fact] public void InviteFriends() => Isolated.Run(typeof(HallTasksTests), nameof(InviteScenario));
        public static void InviteScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/MidActive/inviteBtn");
                // The friend has done tasks 1 and 2: 10 + 20 crystals to claim.
                Assert.True(host.Until(() => host.Text("InviteFriendPanel/Reward/txtNum") == "30"));
                // The hall's crystals after the claim are 200 + 30 = 230.
                Assert.Equal("80", host.Text("InviteFriendPanel/txtAllcrystalNum"));
                Assert.Equal("100001", host.Text("InviteFriendPanel/txtMy/txtCode"));
                host.Press("InviteFriendPanel/btnGet");
                Assert.True(host.Until(() => host.Text("HallPanel/PersonInfo/CrystalBtn/Text") == "230"));
                Assert.Equal("0", host.Text("InviteFriendPanel/Reward/txtNum"));
                host.Press("InviteFriendPanel/txtMy/btnCopy");
                // The copy button copies qa1's code 100001.
                Assert.True(Copied("100001"));
                host.Press("InviteFriendPanel/btnRecord");
                // Two invited friends give two cloned rows, one showing a finished state and one
                // an unfinished one.
                Assert.True(host.Until(() => GameHost.Open<InviteListHandle>() != null && GameHost.Open<InviteListHandle>().content.childCount == 2));
                Assert.True(Shown("InviteListPanel/scroll/Viewport/Content/item(Clone)/ctrlState1/imgYes"));
                Assert.True(Shown("InviteListPanel/scroll/Viewport/Content/item(Clone)/ctrlState2/txtNo"));
                host.Press("InviteListPanel/closeBtn");
                host.Press("InviteFriendPanel/btnInputCode");
                // Each wrong code keeps InputCodePanel open with its own error text; the loop
                // types and binds each code in turn.
                foreach (var (code, error) in new[] { ("100001", "好友个数已经到达了上限"), ("999999", "请输入正确的6位好友码") })
                {
                    host.Type("InputCodePanel/InputCode", code);
                    host.Press("InputCodePanel/btnBind");
                    Assert.True(host.Until(() => Shown("InputCodePanel/txtErrorTip") && host.Text("InputCodePanel/txtErrorTip") == error));
                }
                host.Type("InputCodePanel/InputCode", "100002");
                host.Press("InputCodePanel/btnBind");
                // A good code closes the input panel and shows a tip, and the input button is
                // hidden afterwards.
                Assert.True(host.Until(() => GameHost.Open<InputCodeHandle>() == null && Tips("绑定成功")));
                Assert.False(Shown("InviteFriendPanel/btnInputCode"));
                // The bind is stored on newbie's account with qa1's id 100001 as its single
                // invite.
                lock (host.Server.Gate) Assert.Equal(100001, host.Server.Accounts["newbie"].Invites.Single().account_id);
            }
        }

        [Fact] public void NoviceGift() => Isolated.Run(typeof(HallTasksTests), nameof(NoviceGiftScenario));
        public static void NoviceGiftScenario()
        {
            // phoneUser picks the account the phone logs in as, here "newbie".
            using (var host = new GameHost(phoneUser: "newbie"))
            {
                GameServer.Account newbie = Account(host, "newbie");
                // Set before LogIn, so the login reply carries it.
                lock (host.Server.Gate) newbie.Authentication = 1;
                host.LogIn();
                Assert.True(host.Until(() => GameHost.Open<NoviceGiftPanelHandler>() != null));
                Assert.True(AppConst.isGuid);
                host.Press("NoviceGiftPanel/Layer_UI/Btn");
                // The gift gives 3000 gold, 15 energy and 50 crystals; gold is polled because it
                // arrives with the reply.
                Assert.True(host.Until(() => Singleton<PlayerModel>.Instance.Gold == 3000));
                Assert.Equal(15, Singleton<PlayerModel>.Instance.Energy);
                Assert.Equal(50, Singleton<PlayerModel>.Instance.Crystal);
                // The server records the gift's gold and starts one guide entry at count 0.
                Assert.True(Server(host, () => newbie.Gold == 3000 && newbie.Guide.Count == 1 && newbie.Guide[0].count == 0));
                // The guide goes on in endless mode.
                Assert.Equal((int)EnumSceneType.Endless, AppConst.NextScene);
                // The guide continues in endless mode, reached through the Loading scene.
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Loading"));
            }
        }

        // The guide's steps as the code advances them, in a level of the play scene: the endless HUD opens the guide,
        // step 3 pauses the play scene, the bomb of step 4 reopens it, from 5 the offer-reward tasks and their claim.
        [Fact] public void GuideSteps() => Isolated.Run(typeof(HallTasksTests), nameof(GuideScenario));
        public static void GuideScenario()
        {
            using (var host = new GameHost(phoneUser: "newbie"))
            {
                GameServer.Account newbie = Account(host, "newbie");
                // An existing guide entry at count 0 makes the client start at step 1, as checked
                // after login.
                lock (host.Server.Gate) { newbie.Authentication = 1; newbie.Guide.Add(new C.newbie_guide_step { id = 0, count = 0 }); }
                host.LogIn();
                Assert.Equal(1, AppConst.GuidStep);
                host.Press("HallPanel/GameItem/generalGame");
                Assert.True(host.Until(() => Scene.CurrentScene() != null && Scene.CurrentScene().name == "LevelScene", 20));
                host.Click("LevelScene/Levels/Level1");
                Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
                host.Click("ReadyPopup/btnPlay");
                Assert.True(host.Until(() => Scene.IsPopupOpen("TutorialPopup"), 20));
                host.Frames(10);
                host.Click("TutorialPopup/small/btn/down");
                var puzzle = Object.FindObjectOfType<PuzzleCtrl>();
                // The tutorial must close and the shooter settle before the guide is opened over
                // the play.
                Assert.True(host.Until(() => !Scene.IsPopupOpen("TutorialPopup") && puzzle.State == GAMESTATE.PLAY && puzzle.shooterState == ShooterState.Stay && puzzle.Pump == puzzle.idlePump));
                bool useItem = false;
                // Step 3 sends GUIDE_TO_USEITEM, and this flag records that it was sent.
                Singleton<MessageCenter>.Instance.AddListener("GUIDE_TO_USEITEM", m => useItem = true);
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, true, 0f);
                const string step = "GuideActivityPanel/Layer_UI/Step/";
                Assert.True(host.Until(() => Shown(step + "1")));
                host.Press(step + "1/Click");
                Assert.True(Shown(step + "2") && !Shown(step + "1"));
                host.Press(step + "2/Click");
                // Step 2 opens the settings popup, which pauses the play scene.
                Assert.True(host.Until(() => Scene.IsPopupOpen("SettingPopup")));
                host.Press(step + "3/Click");
                Assert.True(useItem && !Shown(step + "3") && !Shown(step + "4"));
                // After step 3 the server's guide count is 4.
                Assert.True(Server(host, () => newbie.Guide[0].count == 4));
                Singleton<UIManager>.Instance.CloseUI(EnumUIType.GuideActivityPanel);
                // Reopening the guide panel with the other arguments brings up step 4.
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.GuideActivityPanel, false, 0.5f);
                Assert.True(host.Until(() => GameHost.Open<GuideActivityPanelHandler>() != null && Shown(step + "4")));
                host.Press(step + "4/Click");
                // Step 4 opens the offer-reward tasks with the guide still over them, now at step
                // 5.
                Assert.True(host.Until(() => GameHost.Open<RewardTaskHandler>() != null && GameHost.Open<GuideActivityPanelHandler>() != null && Shown(step + "5")));
                host.Press(step + "5/Click");
                Assert.True(Opened<AuthPanelHandle>(host));
                host.Press("AuthPanel/btn/okBtn");
                // Step 5 asks for the authorisation; once granted, the guide goes on to step 6.
                Assert.True(host.Until(() => Singleton<PlayerModel>.Instance.IsAuth() && GameHost.Open<GuideActivityPanelHandler>() != null && Shown(step + "6")));
                host.Press(step + "6/Click");
                Assert.True(Opened<TipPanelHandle>(host));
                host.Press("TipPanel/btn/okBtn");
                // Claiming task 1 returns to the hall, where step 7 is shown.
                Assert.True(host.Until(() => GameHost.Open<HallPanelHandler>() != null && GameHost.Open<GuideActivityPanelHandler>() != null && Shown(step + "7"), 20));
                host.Press(step + "7/Click");
                Assert.False(AppConst.isGuid);
                // Step 7 ends the guide: count 7 on the server, offer task 1 rewarded, and isGuid
                // false on the client.
                Assert.True(Server(host, () => newbie.Guide[0].count == 7 && newbie.OfferTasks[0].status == (long)TaskState.AlreadyReward));
            }
        }

        [Fact] public void Settings() => Isolated.Run(typeof(HallTasksTests), nameof(SettingsScenario));
        public static void SettingsScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/SetBtn");
                Assert.True(Shown("SetPanel/musicBtn/open") && Shown("SetPanel/soundBtn/open"));
                host.Press("SetPanel/musicBtn");
                host.Press("SetPanel/soundBtn");
                // One press each turns off music and effects in BMSoundHelper.
                Assert.False(BMSoundHelper.EnableBGM || BMSoundHelper.EnableSFX);
                host.Press("SetPanel/closeBtn");
                host.Press("HallPanel/SetBtn");
                // Reopening the panel shows the off icons, so the panel reads the stored flags
                // again when it opens.
                Assert.True(Shown("SetPanel/musicBtn/close") && !Shown("SetPanel/musicBtn/open") && Shown("SetPanel/soundBtn/close"));
                host.Press("SetPanel/tellme");
                Assert.NotNull(GameHost.Open<CustomerPanelHandle>());
                host.Press("CustomerPanel/closeBtn");
                host.Press("SetPanel/changeID");
                // changeID logs out to the Login scene.
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Login" && GameHost.Open<LoginPanelHandle>() != null));
            }
        }

        [Fact] public void PersonalInfo() => Isolated.Run(typeof(HallTasksTests), nameof(PersonalScenario));
        public static void PersonalScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/Personal/bg/icon");
                Assert.Equal("测试一号", host.Text("PersonalInfoPanel/Personal/name"));
                Assert.Equal("100001", host.Text("PersonalInfoPanel/Personal/ID/Idcard"));
                // These three values are the baseline that the crystal checks in the other
                // scenarios count from.
                Assert.Equal("5000", host.Text("PersonalInfoPanel/ctrlGold/GodlCoinBtn/txtnum"));
                Assert.Equal("30", host.Text("PersonalInfoPanel/ctrlGold/DiamonBtn/txtnum"));
                Assert.Equal("200", host.Text("PersonalInfoPanel/ctrlGold/CrystalBtn/txtnum"));
                host.Press("PersonalInfoPanel/btnChangeAccount");
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Login" && GameHost.Open<LoginPanelHandle>() != null));
            }
        }

        [Fact] public void CustomerService() => Isolated.Run(typeof(HallTasksTests), nameof(CustomerScenario));
        public static void CustomerScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/TopActive/customerBtn");
                Assert.Equal("登录不上时请检查网络后重试。\n\n", host.Text("CustomerPanel/questionContent/ScrollView/Viewport/Content/questionTxt"));
                host.Press("CustomerPanel/toggroup/customTog");
                // The tab toggle shows one content area and hides the other.
                Assert.True(Shown("CustomerPanel/customContent/gf") && !Shown("CustomerPanel/questionContent"));
                host.Press("CustomerPanel/customContent/copywxBtn");
                Assert.True(Copied("复制微信 sampleid"));
                host.Press("CustomerPanel/customContent/copygzBtn");
                // The second copy button also shows a tip.
                Assert.True(Copied("天天爱消泡无敌版") && Tips("复制成功"));
                host.Press("CustomerPanel/toggroup/questionTog");
                Assert.True(Shown("CustomerPanel/questionContent") && !Shown("CustomerPanel/customContent"));
            }
        }

        // GmHandle sends what is typed; "add 1 1000" gives gold and pushes a prop change, which the client keeps.
        [Fact] public void GmPanel() => Isolated.Run(typeof(HallTasksTests), nameof(GmScenario));
        public static void GmScenario()
        {
            using (var host = new GameHost())
            {
                var errors = new System.Collections.Generic.List<string>();
                // Exceptions are collected from the log, because a pushed change that throws would
                // not fail any assert.
                Application.logMessageReceived += (text, trace, type) => { if (type == LogType.Exception) errors.Add(text); };
                UnityEngine.EventSystems.EventSystem.Down(GameHost.Find("LoginPanel/Exit"));
                // The Exit button is held for 16 × 30 = 480 frames before release; the editor's IP
                // and port inputs are typed afterwards.
                host.Frames(16 * 30);
                UnityEngine.EventSystems.EventSystem.Up(GameHost.Find("LoginPanel/Exit"));
                host.Type("LoginPanel/Editor/InputIP", "127.0.0.1");
                // The client is pointed at the server host's local port before logging in.
                host.Type("LoginPanel/Editor/InputPost", host.Server.Port.ToString());
                host.LogIn();
                host.Press("HallPanel/GBtn");
                host.Type("GMPanel/InputField", "add 1 1000");
                host.Press("GMPanel/okBtn");
                Assert.True(host.Until(() => host.Text("GMPanel/Scroll View/Viewport/Content/Text").StartsWith("rsp: add 1 1000")));
                // Five frames let the pushed prop change be handled before checking for
                // exceptions.
                host.Frames(5);
                Assert.Empty(errors);
                // 5000 gold + 1000 = 6000 on the server.
                lock (host.Server.Gate) Assert.Equal(6000, host.Server.Accounts["qa1"].Gold);
            }
        }

        // TaskGridPanel beside the level map opens the daily and the offer-reward tasks; ShowEnergyAwardPanel, as the
        // endless bomb opens it, adds its energy once, however long the touch that closes it is held.
        [Fact] public void TaskGridAndEnergyAward() => Isolated.Run(typeof(HallTasksTests), nameof(TaskGridScenario));
        public static void TaskGridScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/GameItem/generalGame");
                Assert.True(host.Until(() => Scene.CurrentScene() != null && Scene.CurrentScene().name == "LevelScene", 20));
                host.Click("LevelScene/Levels/Level1");
                Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
                // Closing the ReadyPopup leaves the level map, where the task grid opens.
                host.Click("ReadyPopup/btnClose");
                Assert.True(host.Until(() => GameHost.Open<TaskGridHandle>() != null));
                Assert.True(host.Until(() => Shown("TaskGridPanel/DailyTask/redDot") && Shown("TaskGridPanel/RewardTask/redDot")));
                host.Press("TaskGridPanel/DailyTask");
                Assert.True(host.Until(() => host.Text("EveryDayTaskPanel/Reward/num") == "60"));
                host.Press("EveryDayTaskPanel/closeBtn");
                host.Press("TaskGridPanel/RewardTask");
                Assert.True(host.Until(() => GameHost.Open<RewardTaskHandler>() != null));

                int energy = Singleton<PlayerModel>.Instance.Energy;
                // Opened directly with 5 energy, as the endless bomb opens it.
                Singleton<UIManager>.Instance.OpenUI(EnumUIType.ShowEnergyAwardPanel, 5);
                Assert.Equal("5", GameHost.Find("ShowEnergyAwardPanel/panel/icon/count").GetComponent<TMPro.TextMeshProUGUI>().text);
                // The touch is held for 5 frames before release, then 60 frames pass for the panel
                // to close.
                Input.SetMouse(Vector3.zero, true);
                host.Frames(5);
                Input.SetMouse(Vector3.zero, false);
                host.Frames(60);
                Assert.Null(GameHost.Open<ShowEnergyAwardPanelHandler>());
                // Exactly 5 more energy means the award was added once, not once per held frame.
                Assert.Equal(energy + 5, Singleton<PlayerModel>.Instance.Energy);
            }
        }

        // GamePlayModule's push relays work after a logout and a second login in the same run.
        [Fact] public void SecondLoginReceivesPushes() => Isolated.Run(typeof(HallTasksTests), nameof(SecondLoginScenario));
        public static void SecondLoginScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                host.Press("HallPanel/Personal/bg/icon");
                host.Press("PersonalInfoPanel/btnChangeAccount");
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Login" && GameHost.Open<LoginPanelHandle>() != null));
                // Two frames let the login panel start before logging in again.
                host.Frames(2);
                host.LogIn();
                bool relayed = false;
                // The listener is added after the second login, so it only hears relays made by
                // that session.
                Singleton<MessageCenter>.Instance.AddListener("REQ_INVESTMENT_BUY", m => relayed = true);
                // A server push to qa1 must reach MessageCenter as REQ_INVESTMENT_BUY.
                host.Server.Push<S2CProtocol.push_investment_result>("qa1", new S2CSprotoType.push_investment_result.request());
                Assert.True(host.Until(() => relayed));
            }
        }
    }
}
