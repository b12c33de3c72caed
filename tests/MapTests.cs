using System;
using System.Linq;
using UnityEngine;
using Xunit;
using C = C2SSprotoType;
using Object = UnityEngine.Object;

namespace Tests
{
    // The map's overlay and the play scene's leftovers: the lucky spin, the daily challenge, rewarded videos, the map's
    // scrolling, the back key on popups, and two slips of the continue and clear popups.
    public class MapTests
    {
        static PuzzleCtrl Puzzle => Object.FindObjectOfType<PuzzleCtrl>();
        static Data.Level Level(int number) => DataContainer<Data.Root>.Data.packages.SelectMany(p => p.levels).First(l => l.levelNumber == number);
        static LevelHandler Button(int number) => Object.FindObjectsOfType<LevelHandler>().FirstOrDefault(b => b.level != null && b.level.levelNumber == number);
        static bool Idle(PuzzleCtrl p) => p.State != GAMESTATE.PLAY || (p.shooterState == ShooterState.Stay && p.Pump == p.idlePump && p.ballChangeState == BallChangeState.None);
        static bool Active(string path) => GameHost.Find(path).activeInHierarchy;
        static string Text(string path) => GameHost.Find(path).GetComponent<TMPro.TextMeshPro>().text;
        static long ServerGold(GameHost host) { lock (host.Server.Gate) return host.Server.Accounts["qa1"].Gold; }
        static bool Locked() { var block = Object.FindObjectOfType<MessageBlock>(); return block != null && block.gameObject.activeSelf; }

        // The server's record: levels from..to (0-based) cleared with the given stars each.
        static void Cleared(GameHost host, int from, int to, int stars = 1)
        {
            lock (host.Server.Gate)
                host.Server.Accounts["qa1"].Levels = Enumerable.Range(from, to - from + 1).Select(i => new C.user_info_level { normal_level = i, normal_star = stars }).ToList();
        }

        // Logs in and opens the level map from the hall.
        static void Map(GameHost host)
        {
            host.LogIn();
            host.Press("HallPanel/GameItem/generalGame");
            Assert.True(host.Until(() => Scene.CurrentScene() != null && Scene.CurrentScene().name == "LevelScene", 20), "no level map");
            host.Frames(5);
        }

        // The map's button of the level, its ready popup's play, and the level's hint closed.
        static PuzzleCtrl Play(GameHost host, int number)
        {
            host.Click("LevelScene/Levels/" + Button(number).name);
            Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
            host.Click("ReadyPopup/btnPlay");
            Assert.True(host.Until(() => Puzzle != null && Puzzle.State == GAMESTATE.PLAY && Idle(Puzzle) && !Scene.IsPopupOpen("ReadyRibbonPopup") || Scene.IsPopupOpen("TutorialPopup"), 20), "the level did not start");
            host.Frames(10);
            foreach (string close in new[] { "small/btn/down", "small/btn/click", "full/btnOk" })
                if (Scene.IsPopupOpen("TutorialPopup") && Active("TutorialPopup/" + close)) { host.Click("TutorialPopup/" + close); break; }
            Assert.True(host.Until(() => !Scene.IsPopupOpen("TutorialPopup") && Puzzle.State == GAMESTATE.PLAY && Idle(Puzzle)));
            host.Frames(10);
            return Puzzle;
        }

        // A touch at the world point over the board, then frames until the shot is resolved.
        static void Shoot(GameHost host, PuzzleCtrl p, float x, float y)
        {
            host.Touch(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
            Assert.True(host.Until(() => Idle(p)), "the shot did not settle");
        }

        // Level 1's board (two rows of red, red shots: one shot clears it with 3 stars) in place of the level's own, with a
        // red where the level's hint points (it drops when the rows pop).
        static void EasyBoard(int number)
        {
            Data.Level easy = Level(0), level = Level(number);
            TutorialInfo.Tutorial hint = TutorialInfo.GetTutorial(number + 1, 0);
            level.bubbles = easy.bubbles.Concat((hint?.points ?? new Point[0]).Select(at => new Data.Bubble { x = at.x, y = at.y })).ToArray();
            level.boardCondition = easy.boardCondition;
            level.isSpinner = false;
        }

        // The overlay's lucky spin, Stop, and frames until the wheel has stopped and Claim shows.
        static void Spin(GameHost host)
        {
            if (!Scene.IsPopupOpen("LuckySpinPopup"))
            {
                host.Click("SettingOverlay/left/luckySpin");
                Assert.True(host.Until(() => Scene.IsPopupOpen("LuckySpinPopup")));
            }
            host.Click("LuckySpinPopup/btnStop");
            Assert.True(host.Until(() => Active("LuckySpinPopup/btnClaim")), "the wheel did not stop");
        }

        [Fact] public void LuckySpinFromTheMap() => Isolated.Run(typeof(MapTests), nameof(LuckySpinScenario));
        public static void LuckySpinScenario()
        {
            using (var host = new GameHost())
            {
                Map(host);
                long gold = ServerGold(host);
                // The first spin ever stops at slot 0, 100 coins; Claim pays them into the Wallet and starts 12 hours.
                Spin(host);
                Assert.Equal("100", Text("LuckySpinPopup/reward/ani/count"));
                host.Click("LuckySpinPopup/btnClaim");
                Assert.True(host.Until(() => Active("LuckySpinPopup/btnWatch")), "no extra spin offered");
                Assert.Equal(100, PriveLio.Wallet.GetItemCount("coin"));
                Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("SPIN_REWARD_TIME")) - DateTime.Now).TotalHours, 11.9, 12);
                // The overlay's figure is the server's gold, which the spin doesn't report.
                Assert.Equal(string.Format("{0:#,##0}", gold), Text("SettingOverlay/right/coin/count"));
                // Leaving with the extra spin unused asks first: Back stays, Close leaves.
                host.Click("LuckySpinPopup/btnClose");
                Assert.True(host.Until(() => Scene.IsPopupOpen("DontMissPopup")));
                host.Click("DontMissPopup/btnBack");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("DontMissPopup")));
                Assert.True(Scene.IsPopupOpen("LuckySpinPopup"));
                host.Click("LuckySpinPopup/btnClose");
                Assert.True(host.Until(() => Scene.IsPopupOpen("DontMissPopup")));
                host.Click("DontMissPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("DontMissPopup") && !Scene.IsPopupOpen("LuckySpinPopup")));
                // Within the cooldown the spin shows the time left and no Stop.
                host.Click("SettingOverlay/left/luckySpin");
                Assert.True(host.Until(() => Scene.IsPopupOpen("LuckySpinPopup")));
                host.Frames(2);
                Assert.False(Active("LuckySpinPopup/btnStop"));
                Assert.True(Active("LuckySpinPopup/again"));
                Assert.StartsWith("11:59:", Text("LuckySpinPopup/again/time"));
                Assert.Equal(100, PriveLio.Wallet.GetItemCount("coin"));
            }
        }

        [Fact] public void DailyChallengeFromTheMap() => Isolated.Run(typeof(MapTests), nameof(DailyChallengeScenario));
        public static void DailyChallengeScenario()
        {
            // Hour 0 is the challenge's daily reset: no challenge then.
            if (DateTime.Now.Hour == 0) return;
            using (var host = new GameHost())
            {
                // Level 30 cleared: today's challenge starts on the map.
                Cleared(host, 0, 29);
                Map(host);
                int day = (int)DateTime.Today.DayOfWeek;
                Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("CHALLENGE_DAY"));
                Assert.True(Active("SettingOverlay/left/challenge"));
                Assert.Equal("0/" + Common.CHALLENGE_TARGET[day], Text("SettingOverlay/left/challenge/text"));
                // A new day found when the app comes back: the map shows the new challenge; Play opens the next level.
                PlayerPrefs.SetString("CHALLENGE_DAY", "");
                GameHost.Find("SettingOverlay").SendMessage("OnApplicationPause", false);
                Assert.True(host.Until(() => Scene.IsPopupOpen("DailyChallengePopup")));
                Assert.True(Active("DailyChallengePopup/btnPlay"));
                host.Click("DailyChallengePopup/btnPlay");
                Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup") && !Scene.IsPopupOpen("DailyChallengePopup")));
                Assert.Same(Level(30), DataContainer<Data.Root>.Data.currentLevel);
                host.Click("ReadyPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ReadyPopup")));
                // Today's target reached: the overlay's challenge opens the claim, which pays 30 coins into the Wallet.
                PlayerPrefs.SetInt("CHALLENGE_REACH_COUNT", Common.CHALLENGE_TARGET[day]);
                host.Click("SettingOverlay/left/challenge");
                Assert.True(host.Until(() => Scene.IsPopupOpen("DailyChallengePopup")));
                Assert.True(Active("DailyChallengePopup/btnClaim"));
                Assert.False(Active("DailyChallengePopup/btnClose"));
                host.Click("DailyChallengePopup/btnClaim");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("DailyChallengePopup")));
                Assert.Equal(Common.CHALLENGE_REWARD[day], PriveLio.Wallet.GetItemCount("coin"));
                Assert.Equal(1, PlayerPrefs.GetInt("CHALLENGE_GET_REWARD"));
                Assert.False(Active("SettingOverlay/left/challenge"));
            }
        }

        [Fact]
        public void RewardedVideosGrantWhatTheCodeGrants()
        {
            Isolated.Run(typeof(MapTests), nameof(ContinueAndRetryVideoScenario));
            Isolated.Run(typeof(MapTests), nameof(DoubleRewardVideoScenario));
            Isolated.Run(typeof(MapTests), nameof(ExtraSpinVideoScenario));
        }
        public static void ContinueAndRetryVideoScenario()
        {
            using (var host = new GameHost())
            {
                // Level 31, given a single move: out of moves, the video adds 3.
                Cleared(host, 0, 29);
                Map(host);
                Level(30).boardCondition.moveCount = 1;
                PuzzleCtrl p = Play(host, 30);
                Shoot(host, p, 0, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ContinuePopup")), "no continue popup");
                host.Frames(10);
                host.Click("ContinuePopup/btnWatchAndPlay");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ContinuePopup") && p.State == GAMESTATE.PLAY && Idle(p)));
                Assert.Equal(3, p.remainCount);
                Assert.True(host.Until(() => !Locked()));
                // Given up: the failed level's video retry starts it again with a rocket in the shooter.
                for (int i = 0; i < 3; i++) Shoot(host, p, i - 1, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ContinuePopup")));
                host.Frames(10);
                Assert.False(Active("ContinuePopup/btnWatchAndPlay"));
                host.Click("ContinuePopup/btnNo");
                Assert.True(host.Until(() => Scene.IsPopupOpen("FailPopup") || Scene.IsPopupOpen("OutOfBubblesPopup")));
                if (Scene.IsPopupOpen("OutOfBubblesPopup")) host.Click("OutOfBubblesPopup/btnClose");
                Assert.True(host.Until(() => Scene.IsPopupOpen("FailPopup")));
                host.Frames(10);
                host.Click("FailPopup/btnRetry2");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("FailPopup") && p.itemShooter != null && Idle(p)), "no retry");
                Assert.Equal((int)BubbleType.Rocket, p.itemShooter.bubbleInfo.t);
                Assert.Equal(1, p.remainCount);
                Assert.True(host.Until(() => !Locked()));
            }
        }
        public static void DoubleRewardVideoScenario()
        {
            using (var host = new GameHost())
            {
                // 37 stars on levels 1-29; level 30 cleared with 3 fills the star meter's second box: 10 coins, then 20
                // more for the video.
                Cleared(host, 0, 28);
                lock (host.Server.Gate) host.Server.Accounts["qa1"].Levels.Take(8).ToList().ForEach(l => l.normal_star = 2);
                long gold = ServerGold(host);
                Map(host);
                EasyBoard(29);
                PuzzleCtrl p = Play(host, 29);
                Shoot(host, p, 0, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear popup");
                Assert.True(host.Until(() => Active("ClearPopup/rewardBox/btnDoubleReward"), 10));
                Assert.Equal(10, PriveLio.Wallet.GetItemCount("coin"));
                host.Click("ClearPopup/rewardBox/btnDoubleReward");
                Assert.True(host.Until(() => PriveLio.Wallet.GetItemCount("coin") == 30));
                Assert.True(host.Until(() => ServerGold(host) == gold + 30));
                Assert.True(host.Until(() => !Active("ClearPopup/rewardBox/btnDoubleReward") && !Locked()));
            }
        }
        public static void ExtraSpinVideoScenario()
        {
            using (var host = new GameHost())
            {
                // After the free spin, a video spins once more; its prize is paid and the cooldown stays as it was.
                Map(host);
                Spin(host);
                host.Click("LuckySpinPopup/btnClaim");
                Assert.True(host.Until(() => Active("LuckySpinPopup/btnWatch")));
                string cooldown = PlayerPrefs.GetString("SPIN_REWARD_TIME");
                string[] items = { "coin", "rocket", "lightning", "rainbow", "bomb" };
                int[] before = items.Select(PriveLio.Wallet.GetItemCount).ToArray();
                host.Click("LuckySpinPopup/btnWatch");
                Assert.True(host.Until(() => Active("LuckySpinPopup/btnStop") || Active("LuckySpinPopup/reward")));
                Assert.True(host.Until(() => Active("LuckySpinPopup/btnClaim")), "no extra spin");
                int prize = int.Parse(Text("LuckySpinPopup/reward/ani/count").Replace(",", ""));
                host.Click("LuckySpinPopup/btnClaim");
                Assert.True(host.Until(() => Active("LuckySpinPopup/again")));
                int[] gained = items.Select((id, i) => PriveLio.Wallet.GetItemCount(id) - before[i]).ToArray();
                Assert.Equal(new[] { prize }, gained.Where(g => g != 0));
                Assert.Equal(cooldown, PlayerPrefs.GetString("SPIN_REWARD_TIME"));
                Assert.False(Active("LuckySpinPopup/btnWatch"));
                Assert.True(host.Until(() => !Locked()));
            }
        }

        [Fact] public void MapScrollsByDrag() => Isolated.Run(typeof(MapTests), nameof(ScrollScenario));
        public static void ScrollScenario()
        {
            using (var host = new GameHost())
            {
                // At level 40 the map's window of buttons holds no level 1; dragging up scrolls down to it.
                Cleared(host, 0, 38);
                Map(host);
                Assert.Null(Button(0));
                for (int i = 0; i < 4 && Button(0) == null; i++)
                {
                    Input.SetMouse(new Vector3(360, 200), true);
                    host.Frames(1);
                    for (int y = 300; y <= 1200; y += 100) { Input.SetMouse(new Vector3(360, y), true); host.Frames(1); }
                    Input.SetMouse(new Vector3(360, 1200), false);
                    host.Frames(2);
                }
                Assert.NotNull(Button(0));
                host.Click("LevelScene/Levels/" + Button(0).name);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
                Assert.Same(Level(0), DataContainer<Data.Root>.Data.currentLevel);
            }
        }

        [Fact] public void BackKeyReachesTheTopPopup() => Isolated.Run(typeof(MapTests), nameof(BackKeyScenario));
        public static void BackKeyScenario()
        {
            using (var host = new GameHost())
            {
                // The lucky spin's leave question over the spin: back answers the question (stay), the spin stays open.
                Map(host);
                Spin(host);
                host.Click("LuckySpinPopup/btnClaim");
                Assert.True(host.Until(() => Active("LuckySpinPopup/btnWatch")));
                host.Click("LuckySpinPopup/btnClose");
                Assert.True(host.Until(() => Scene.IsPopupOpen("DontMissPopup")));
                Input.PressKey(KeyCode.Escape);
                Assert.True(host.Until(() => !Scene.IsPopupOpen("DontMissPopup")));
                host.Frames(10);
                Assert.True(Scene.IsPopupOpen("LuckySpinPopup"));
                host.Click("LuckySpinPopup/btnClose");
                host.Click("DontMissPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("LuckySpinPopup")));
                // The ready popup closes on back, and GameManager's own tip on the back key still opens.
                host.Click("LevelScene/Levels/" + Button(0).name);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
                Input.PressKey(KeyCode.Escape);
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ReadyPopup")));
                Assert.True(Singleton<UIManager>.Instance.FindUIByUIType(EnumUIType.TipPanel));
            }
        }

        [Fact]
        public void PaidContinueAndLevel10Replay()
        {
            Isolated.Run(typeof(MapTests), nameof(PaidContinueScenario));
            Isolated.Run(typeof(MapTests), nameof(Level10ReplayScenario));
        }
        public static void PaidContinueScenario()
        {
            using (var host = new GameHost())
            {
                // Level 2 (2 moves): the free continue first, then the paid one, which takes 150 from the server's gold.
                Map(host);
                long gold = ServerGold(host);
                PuzzleCtrl p = Play(host, 1);
                for (int i = 0; i < 2; i++) Shoot(host, p, 3 - 6 * i, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ContinuePopup")));
                host.Frames(10);
                host.Click("ContinuePopup/btnPlayOnFree");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ContinuePopup") && p.State == GAMESTATE.PLAY && Idle(p)));
                for (int i = 0; i < 5; i++) Shoot(host, p, i - 2, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ContinuePopup")));
                host.Frames(10);
                host.Click("ContinuePopup/btnPlayOn");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ContinuePopup") && p.State == GAMESTATE.PLAY && Idle(p)));
                Assert.Equal(5, p.remainCount);
                Assert.True(host.Until(() => ServerGold(host) == gold - 150 && Singleton<PlayerModel>.Instance.Gold == gold - 150));
            }
        }
        public static void Level10ReplayScenario()
        {
            using (var host = new GameHost())
            {
                // Level 10 cleared with a star, replayed with three: the stars are added, the meter doesn't fill, and
                // Close still closes.
                Cleared(host, 0, 9);
                Map(host);
                EasyBoard(9);
                PuzzleCtrl p = Play(host, 9);
                Shoot(host, p, 0, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear popup");
                Assert.Equal(3, Level(9).record.starCount);
                host.Frames(120);
                host.Click("ClearPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ClearPopup") && Scene.CurrentScene().name == "LevelScene"));
            }
        }
    }
}
