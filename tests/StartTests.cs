/*
 * Runs the game's startup flows. These are boot objects and config, the agreement panel and agree
 * toggle, login into the hall, the hidden developer server fields, real-name entry, a refused
 * login, a dropped connection and the back key. Each scenario is a static method launched through
 * Isolated.Run that builds its own GameHost in a using block. It drives the UI by pressing, typing
 * and holding objects found by hierarchy path and advances frames. It then checks the active
 * scene, which panels are open, displayed text or the server's account records, taking the
 * server's Gate lock for some account reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // The start: boot, agreement, login and the hall, each from scene 0 against the stand-in server.
    public class StartTests
    {
        /// <summary>
        /// Name of the active scene, compared against Login and Main in the scenarios.
        /// </summary>
        static string Scene() => SceneManager.GetActiveScene().name;
        /// <summary>
        /// The Open check comes first, so the TipPanel/Content lookup runs only while a tip panel
        /// is open; the text must match exactly.
        /// </summary>
        static bool Tip(string text) => GameHost.Open<TipPanelHandle>() != null && GameHost.Find("TipPanel/Content").GetComponent<UnityEngine.UI.Text>().text == text;

        [Fact] public void Boot() => Isolated.Run(typeof(StartTests), nameof(BootScenario));
        public static void BootScenario()
        {
            // With agreed set to false, boot is expected to show the agreement panel as well as
            // the login panel, as the last two asserts check.
            using (var host = new GameHost(agreed: false))
            {
                GameObject gm = GameObject.Find("GameManager");
                Assert.NotNull(gm.GetComponent<Main>());
                Assert.NotNull(GameObject.Find("Game-SDK").GetComponent<MelveTo.NativeBridge>());
                Assert.NotNull(ConfigManager.ErrorConfig);
                Assert.Equal("TTAXP10000", AppConst.ChannelCode);
                Assert.NotNull(GameHost.Open<LoginPanelHandle>());
                Assert.NotNull(GameHost.Open<AgreementHandle>());
            }
        }

        [Fact]
        public void AgreementAndToggleGateLogin()
        {
            Isolated.Run(typeof(StartTests), nameof(AgreementScenario));
            Isolated.Run(typeof(StartTests), nameof(AgreementCancelScenario));
        }
        public static void AgreementScenario()
        {
            using (var host = new GameHost(agreed: false))
            {
                host.Press("AgreementPanel/btn/okBtn");
                // Pressing OK stores 1 under popAgreeMent before the test waits for the agreement
                // panel to close.
                Assert.Equal(1, PlayerPrefs.GetInt("popAgreeMent"));
                Assert.True(host.Until(() => GameHost.Open<AgreementHandle>() == null));
                // The agree toggle is off: no login reaches the server.
                host.Press("LoginPanel/loginBtn");
                host.Frames(30);
                Assert.NotNull(GameHost.Open<TipsHandle>());
                Assert.Equal("Login", Scene());
                // The account is read under the server's Gate lock. A null Token for qa1 means no
                // login went through while the toggle was off.
                lock (host.Server.Gate) Assert.Null(host.Server.Accounts["qa1"].Token);
                host.Press("LoginPanel/agreeTogggle");
                // With the toggle switched on, LogIn completes the login that the previous press
                // could not.
                host.LogIn();
            }
        }
        public static void AgreementCancelScenario()
        {
            using (var host = new GameHost(agreed: false))
            {
                host.Press("AgreementPanel/btn/cancelBtn");
                // Cancelling the agreement requests an application quit instead of leading on to
                // login.
                Assert.True(Application.quitRequested);
            }
        }

        [Fact] public void LoginShowsTheServersFigures() => Isolated.Run(typeof(StartTests), nameof(LoginScenario));
        public static void LoginScenario()
        {
            using (var host = new GameHost())
            {
                // Six seconds on the panel first: the mask stays while the login runs.
                host.Frames(6 * 30);
                host.Press("LoginPanel/loginBtn");
                // The mask must be active right after the press, before the hall has opened.
                Assert.True(GameHost.Open<LoginPanelHandle>().Mask.activeSelf);
                Assert.True(host.Until(() => GameHost.Open<HallPanelHandler>() != null), "the hall did not open");
                // Two extra frames are advanced after the hall opens, before the scene and labels
                // are read.
                host.Frames(2);
                Assert.Equal("Main", Scene());
                GameServer.Account qa1 = host.Server.Accounts["qa1"];
                Assert.Equal(qa1.Nickname, host.Text("HallPanel/Personal/name"));
                Assert.Equal("ID:" + qa1.AccountId, host.Text("HallPanel/Personal/ID"));
                // Amounts are cast to int and passed through UIUtil.FormatAmout, the form each
                // hall label is compared against.
                Assert.Equal(UIUtil.FormatAmout((int)qa1.Gold), host.Text("HallPanel/PersonInfo/GodlCoinBtn/Text"));
                Assert.Equal(UIUtil.FormatAmout((int)qa1.Energy), host.Text("HallPanel/PersonInfo/DiamonBtn/Text"));
                Assert.Equal(UIUtil.FormatAmout((int)qa1.Crystal), host.Text("HallPanel/PersonInfo/CrystalBtn/Text"));
            }
        }

        [Fact] public void EditorLoginUsesTheTypedServer() => Isolated.Run(typeof(StartTests), nameof(EditorScenario));
        public static void EditorScenario()
        {
            using (var host = new GameHost())
            {
                // Clearing bubble_ip first means the final assert passes only if this login saves
                // the typed address.
                PlayerPrefs.DeleteKey("bubble_ip");
                // Holding Exit for 15 s opens the developer fields (QA environment).
                UnityEngine.EventSystems.EventSystem.Down(GameHost.Find("LoginPanel/Exit"));
                // Holds Exit for 16 × 30 = 480 frames, longer than the 15 s the comment above
                // names.
                host.Frames(16 * 30);
                UnityEngine.EventSystems.EventSystem.Up(GameHost.Find("LoginPanel/Exit"));
                host.Frames(1);
                Assert.Equal("QA", AppConst.Environment);
                host.Type("LoginPanel/Editor/InputIP", "127.0.0.1");
                // The port comes from the running server, so the typed loopback address and port
                // lead the login to it.
                host.Type("LoginPanel/Editor/InputPost", host.Server.Port.ToString());
                host.LogIn();
                Assert.Equal("127.0.0.1", PlayerPrefs.GetString("bubble_ip"));
            }
        }

        [Fact] public void RealNameCheck() => Isolated.Run(typeof(StartTests), nameof(RealNameScenario));
        public static void RealNameScenario()
        {
            // The newbie account is expected to pass through the real-name panel before reaching
            // the hall.
            using (var host = new GameHost(phoneUser: "newbie"))
            {
                host.Press("LoginPanel/loginBtn");
                Assert.True(host.Until(() => GameHost.Open<RealNamePanelHandle>() != null));
                host.Type("RealNamePanel/InputName", "张三");
                host.Press("RealNamePanel/Btn");
                // With only the name typed, submitting raises a tip with this text; it is
                // dismissed before the ID is entered.
                Assert.True(Tip("请输入正确信息"));
                host.Press("TipPanel/btn/okBtn");
                host.Type("RealNamePanel/InputID", "110101199001011234");
                host.Press("RealNamePanel/Btn");
                Assert.True(host.Until(() => GameHost.Open<HallPanelHandler>() != null));
                // Authentication 1 on the server's record for newbie shows the real-name
                // submission reached the server.
                lock (host.Server.Gate) Assert.Equal(1, host.Server.Accounts["newbie"].Authentication);
            }
        }

        [Fact]
        public void RefusedLoginAndDroppedConnection()
        {
            Isolated.Run(typeof(StartTests), nameof(RefusedScenario));
            Isolated.Run(typeof(StartTests), nameof(DroppedScenario));
        }
        public static void RefusedScenario()
        {
            using (var host = new GameHost(phoneUser: "banned"))
            {
                host.Press("LoginPanel/loginBtn");
                // The banned login must end on a tip while the scene stays Login and the login
                // panel remains open.
                Assert.True(host.Until(() => GameHost.Open<TipPanelHandle>() != null));
                Assert.Equal("Login", Scene());
                Assert.NotNull(GameHost.Open<LoginPanelHandle>());
            }
        }
        public static void DroppedScenario()
        {
            using (var host = new GameHost())
            {
                host.LogIn();
                // Dropping every server connection after login must bring up the disconnect tip.
                // Confirming it returns to the Login scene with its panel open.
                host.Server.DropAll();
                Assert.True(host.Until(() => Tip("连接中断")));
                host.Press("TipPanel/btn/okBtn");
                Assert.True(host.Until(() => Scene() == "Login" && GameHost.Open<LoginPanelHandle>() != null));
            }
        }

        [Fact] public void BackKey() => Isolated.Run(typeof(StartTests), nameof(BackKeyScenario));
        public static void BackKeyScenario()
        {
            using (var host = new GameHost())
            {
                // Escape shows one tip text on the login screen and a different one after login.
                // Cancelling the first keeps the game running, so the key can be tried again from
                // the hall.
                Input.PressKey(KeyCode.Escape);
                host.Frames(2);
                Assert.True(Tip("确认退出游戏"));
                host.Press("TipPanel/btn/cancelBtn");
                host.LogIn();
                Input.PressKey(KeyCode.Escape);
                host.Frames(2);
                Assert.True(Tip("是否返回登录界面"));
                host.Press("TipPanel/btn/okBtn");
                Assert.True(host.Until(() => Scene() == "Login" && GameHost.Open<LoginPanelHandle>() != null));
            }
        }
    }
}
