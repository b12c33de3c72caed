/*
 * Drives endless mode end to end through a GameHost: log in, seed UnityEngine.Random so the hall's
 * endless button draws a known level, then shoot or press bombs and check both the client's state
 * and the server's account. Start is the shared entry point; it returns only once the Endless
 * scene has a PuzzleCtrl that Idle accepts and its HUD and task grid are open. Server reads go
 * through the Gate lock, and client values that lag the server are polled with host.Until rather
 * than asserted at once. Each Fact hands a public static scenario to Isolated.Run by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // Endless mode: from the hall's endLessGame to a drawn level, its score counted by the server, the energy bombs.
    public class EndlessTests
    {
        /// <summary>
        /// Looked up again on every use, so it also finds the PuzzleCtrl that exists after a scene
        /// change.
        /// </summary>
        static PuzzleCtrl Puzzle => Object.FindObjectOfType<PuzzleCtrl>();
        /// <summary>
        /// True only when nothing is moving: playing, shooter waiting, pump at its idle value, no
        /// ball swap and no item in use. Every wait below uses it, so the next touch or press lands
        /// on a settled board.
        /// </summary>
        static bool Idle(PuzzleCtrl p) => p.State == GAMESTATE.PLAY && p.shooterState == ShooterState.Stay && p.Pump == p.idlePump && p.ballChangeState == BallChangeState.None && !p.isUsingItem;
        /// <summary>
        /// The scenarios here read and change the account "qa1", and its server values move as they
        /// play.
        /// </summary>
        static GameServer.Account Qa1(GameHost host) => host.Server.Accounts["qa1"];
        /// <summary>
        /// Reads the account under host.Server.Gate, so the read is serialized with any other code
        /// that locks Gate.
        /// </summary>
        static long Server(GameHost host, System.Func<GameServer.Account, long> value) { lock (host.Server.Gate) return value(Qa1(host)); }

        // Logs in and enters endless mode with the level draw seeded; returns the play once it takes a shot.
        static PuzzleCtrl Start(GameHost host, int seed)
        {
            host.LogIn();
            // The seed has to be set after LogIn and before the press, because the level is drawn
            // when endless mode starts.
            Random.InitState(seed);
            host.Press("HallPanel/GameItem/endLessGame");
            // Gets the longer limit of 20, since this wait covers a scene load as well as the
            // first idle state.
            Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Endless" && Puzzle != null && Idle(Puzzle), 20), "no endless level");
            Assert.NotNull(GameHost.Open<PlayMainPanelHandler>());
            Assert.NotNull(GameHost.Open<TaskGridHandle>());
            // Ten more frames after the first idle state, before the returned play is used.
            host.Frames(10);
            return Puzzle;
        }

        static int Row(PuzzleCtrl p, int y) => p.grid.GetBubbleByLine(y).Count;

        [Fact] public void ScoreCountedByTheServer() => Isolated.Run(typeof(EndlessTests), nameof(ScoreScenario));
        public static void ScoreScenario()
        {
            using (var host = new GameHost())
            {
                // Set before Start logs in, so the client reads this score at login; it is 10
                // short of the box's 100000.
                lock (host.Server.Gate) Qa1(host).EndlessScore = 99990;
                long gold = Server(host, a => a.Gold);
                // Seed 0 draws level 255, two plain rows with a shooter of the colour under it.
                PuzzleCtrl p = Start(host, 0);
                // The comment above says 255 while the value checked is 254.
                Assert.Equal(254, p.currentLevel.levelNumber);
                Assert.Equal(9999, p.currentLevel.boardCondition.moveCount);
                // 99990 shown in units of 10000 is 9.999, which rounds to 10.00 against a target
                // of 10.
                Assert.Equal("10.00万/10万", host.Text("PlayMainPanel/awardBox/Text"));
                Assert.Equal(200, p.remainCount);
                int bubbles = p.grid.GetRemainCount();

                // One touch fires a shot; the following Until waits for a pop and for the board to
                // settle again.
                host.Touch(new Vector3(360, 900));
                Assert.True(host.Until(() => Idle(p) && p.grid.GetRemainCount() < bubbles), "the shot did not pop");
                // Two board bubbles go, and the score counts three pops with the shot ball: 3 × 10
                // = 30.
                Assert.Equal(bubbles - 2, p.grid.GetRemainCount());
                Assert.Equal(1, Server(host, a => a.EndlessUsed));
                Assert.Equal(199, p.remainCount);
                // 3 pops of 10 pass the box's 100000, which the box costs; its 1000 gold are the account's.
                Assert.True(host.Until(() => GameHost.Open<ShowBoxPanel>() != null), "no box");
                // 99990 + 30 = 100020, and the box takes its 100000, which leaves 20 on the
                // server.
                Assert.Equal(20, Server(host, a => a.EndlessScore));
                Assert.True(host.Until(() => host.Text("PlayMainPanel/awardBox/Text") == "20/10万"));
                Assert.Equal("+1000", GameHost.Find("ShowBoxPanel/kaixiang/lihe/G/Text").GetComponent<TMPro.TextMeshProUGUI>().text);
                Assert.Equal(gold + 1000, Server(host, a => a.Gold));
                // The client's gold must match the server's once the box has shown.
                Assert.Equal(gold + 1000, Singleton<PlayerModel>.Instance.Gold);

                // The back key asks, then goes back to the hall.
                Input.PressKey(KeyCode.Escape);
                // One frame is enough for the back key to open the confirm panel.
                host.Frames(1);
                Assert.Equal("是否返回大厅", host.Text("TipPanel/Content"));
                host.Press("TipPanel/btn/okBtn");
                Assert.True(host.Until(() => SceneManager.GetActiveScene().name == "Main" && GameHost.Open<HallPanelHandler>() != null, 20));
            }
        }

        [Fact] public void BombsClearRowsForEnergy() => Isolated.Run(typeof(EndlessTests), nameof(BombScenario));
        public static void BombScenario()
        {
            using (var host = new GameHost())
            {
                // Seed 169 draws level 6: five rows of 11 and 10.
                PuzzleCtrl p = Start(host, 169);
                Assert.Equal(5, p.currentLevel.levelNumber);
                // GetHighY gives the lowest row, so high and high - 1 are the two rows bomb_1
                // should clear.
                int high = p.grid.GetHighY(), bubbles = p.grid.GetRemainCount();
                int lowRows = Row(p, high) + Row(p, high - 1);

                // bomb_1 is the 5-energy bomb: the two lowest rows go.
                host.Press("PlayMainPanel/BottomItem/bombgrid/bomb_1");
                Assert.True(host.Until(() => Idle(p) && p.grid.GetRemainCount() < bubbles), "no bomb");
                Assert.Equal(0, Row(p, high));
                Assert.Equal(0, Row(p, high - 1));
                Assert.Equal(bubbles - lowRows, p.grid.GetRemainCount());
                // A bomb does not spend a shot, so remainCount stays at 200.
                Assert.Equal(200, p.remainCount);
                long energy = Server(host, a => a.Energy);
                // A range, because the energy given back after the bomb's cost can differ.
                Assert.InRange(energy, 25, 27);
                // The energy given back is added when its panel closes.
                Assert.True(host.Until(() => Singleton<PlayerModel>.Instance.Energy == energy, 10));
                Assert.Equal(energy.ToString(), host.Text("PlayMainPanel/Personal/energy/count"));

                // bomb_4, 20 energy, takes every bubble: the level is cleared and the next one drawn.
                host.Frames(70);
                host.Press("PlayMainPanel/BottomItem/bombgrid/bomb_4");
                // A changed level number shows that the board was cleared and a new level drawn;
                // the new level must also settle.
                Assert.True(host.Until(() => p.currentLevel.levelNumber != 5 && Idle(p), 20), "no next level");
                Assert.True(p.grid.GetRemainCount() > 0);
                // At most 20 is spent, and up to 8 may be given back.
                Assert.InRange(Server(host, a => a.Energy), energy - 20, energy - 12);
                Assert.True(host.Until(() => Singleton<PlayerModel>.Instance.Energy == Server(host, a => a.Energy), 10));
            }
        }

        [Fact] public void BombWithTooLittleEnergyOffersThePurchase() => Isolated.Run(typeof(EndlessTests), nameof(ShortScenario));
        public static void ShortScenario()
        {
            using (var host = new GameHost())
            {
                // 3 energy is less than the 5 that bomb_1 costs.
                lock (host.Server.Gate) Qa1(host).Energy = 3;
                PuzzleCtrl p = Start(host, 0);
                int bubbles = p.grid.GetRemainCount();
                host.Press("PlayMainPanel/BottomItem/bombgrid/bomb_1");
                // Checked without waiting, so the shortage panel opens within the press itself.
                Assert.NotNull(GameHost.Open<TipPanelHandle>());
                Assert.Equal("能量不足", host.Text("TipPanel/Content"));
                Assert.Equal("立即获取", host.Text("TipPanel/btn/okBtn/Text"));
                // Cancel turns down the purchase; after 30 frames nothing may have changed on
                // either side.
                host.Press("TipPanel/btn/cancelBtn");
                host.Frames(30);
                Assert.Null(GameHost.Open<TipPanelHandle>());
                Assert.Equal(3, Server(host, a => a.Energy));
                Assert.Equal(3, Singleton<PlayerModel>.Instance.Energy);
                Assert.Equal(bubbles, p.grid.GetRemainCount());
                // The item must not stay in use after the refusal, or Idle would never hold again.
                Assert.False(p.isUsingItem);
            }
        }
    }
}
