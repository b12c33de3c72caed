using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using C = C2SSprotoType;

namespace Tests
{
    // The level map and play: from the hall's generalGame to a level of the shipped data, aimed and shot by touches.
    public class PlayTests
    {
        static PuzzleCtrl Puzzle => Object.FindObjectOfType<PuzzleCtrl>();
        static Data.Level Level(int index) => DataContainer<Data.Root>.Data.packages[0].levels[index];
        static bool Idle(PuzzleCtrl p) => p.State != GAMESTATE.PLAY || (p.shooterState == ShooterState.Stay && p.Pump == p.idlePump && p.ballChangeState == BallChangeState.None);

        // Logs in, opens the level map from the hall, starts the level of the map's button and closes its hint. The map
        // shows 30 buttons around the current level and can't scroll here: a level of package 0 out of view (index) is
        // opened as its button would open it.
        internal static PuzzleCtrl Start(GameHost host, string button, int index = -1)
        {
            host.LogIn();
            host.Press("HallPanel/GameItem/generalGame");
            Assert.True(host.Until(() => Scene.CurrentScene() != null && Scene.CurrentScene().name == "LevelScene", 20), "no level map");
            if (index < 0) host.Click("LevelScene/Levels/" + button);
            else Object.FindObjectOfType<LevelSceneHandler>().OnClickLevel(DataContainer<Data.Root>.Data.packages[0], Level(index));
            Assert.True(host.Until(() => Scene.IsPopupOpen("ReadyPopup")));
            host.Click("ReadyPopup/btnPlay");
            Assert.True(host.Until(() => Scene.IsPopupOpen("TutorialPopup"), 20), "the level did not start");
            host.Frames(10);
            foreach (string close in new[] { "down", "click" })
                if (GameHost.Find("TutorialPopup/small/btn/" + close).activeInHierarchy) { host.Click("TutorialPopup/small/btn/" + close); break; }
            Assert.True(host.Until(() => !Scene.IsPopupOpen("TutorialPopup") && Puzzle.State == GAMESTATE.PLAY && Idle(Puzzle)));
            // The hint's guide moved the aim; a touch right after it would count as a jitter of that aim.
            host.Frames(10);
            return Puzzle;
        }

        // A touch at the world point over the board, then frames until the shot is resolved.
        internal static void Shoot(GameHost host, PuzzleCtrl puzzle, float x, float y)
        {
            host.Touch(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
            Assert.True(host.Until(() => Idle(puzzle)), "the shot did not settle");
        }

        // The server's record: levels from..to (0-based) cleared with a star each.
        static void Cleared(GameHost host, int from, int to)
        {
            lock (host.Server.Gate)
                host.Server.Accounts["qa1"].Levels = Enumerable.Range(from, to - from + 1).Select(i => new C.user_info_level { normal_level = i, normal_star = 1 }).ToList();
        }

        [Fact] public void LevelClearedFromTheMap() => Isolated.Run(typeof(PlayTests), nameof(ClearScenario));
        public static void ClearScenario()
        {
            using (var host = new GameHost())
            {
                // 17 stars on the server's levels 2..7: clearing level 1 with 3 fills the star meter (20), which pays.
                var levels = new List<C.user_info_level>();
                for (int i = 1; i <= 6; i++) levels.Add(new C.user_info_level { normal_level = i, normal_star = i < 6 ? 3 : 2 });
                lock (host.Server.Gate) host.Server.Accounts["qa1"].Levels = levels;
                long gold = host.Server.Accounts["qa1"].Gold;
                int coins = PriveLio.Wallet.GetItemCount("coin");

                PuzzleCtrl puzzle = Start(host, "Level1");
                Assert.Equal(21, puzzle.grid.GetRemainCount());
                Assert.Equal(10, puzzle.remainCount);
                // Level 1: two rows of red and red shooters. A shot straight up joins them: 22 pops of 10 points.
                Shoot(host, puzzle, 0, 2);
                Assert.Equal(0, puzzle.grid.GetRemainCount());
                Assert.Equal(1, puzzle.MoveCount);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear popup");
                // Bonus time fires the 9 moves left for 500 each.
                Assert.Equal(220 + 9 * 500, puzzle.scoreInfo.score);
                Assert.Equal(3, puzzle.scoreInfo.star);

                Data.Level level = Level(0);
                Assert.True(level.record.isClear);
                Assert.Equal(3, level.record.starCount);
                Assert.Equal(puzzle.scoreInfo.score, level.record.bestScore);
                Assert.False(Level(1).record.locked);
                Assert.Equal(3, Singleton<PlayerModel>.Instance.Levels[0].normal_star);
                // The meter's chest pays 5 coins into the Wallet and reports them to the server.
                Assert.True(host.Until(() => GameHost.Find("ClearPopup/rewardBox/btnClaim2").activeInHierarchy || GameHost.Find("ClearPopup/rewardBox/btnClaim").activeInHierarchy, 10));
                Assert.Equal(coins + 5, PriveLio.Wallet.GetItemCount("coin"));
                Assert.True(host.Until(() => { lock (host.Server.Gate) return host.Server.Accounts["qa1"].Gold == gold + 5; }));
                Assert.True(host.Until(() => Singleton<PlayerModel>.Instance.Gold == gold + 5));
                lock (host.Server.Gate) Assert.Equal(3, host.Server.Accounts["qa1"].Levels.Find(l => l.normal_level == 0).normal_star);

                host.Click(GameHost.Find("ClearPopup/rewardBox/btnClaim").activeInHierarchy ? "ClearPopup/rewardBox/btnClaim" : "ClearPopup/rewardBox/btnClaim2");
                host.Frames(90);
                host.Click("ClearPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("ClearPopup") && Scene.CurrentScene().name == "LevelScene"));
                // The map shows the level's 3 stars, the 20 stars in all and the coins.
                Assert.True(GameHost.Find("LevelScene/Levels/Level1/star3").activeSelf);
                Assert.Equal("20", GameHost.Find("SettingOverlay/right/star/count").GetComponent<TMPro.TextMeshPro>().text);
                Assert.Equal(string.Format("{0:#,##0}", gold + 5), GameHost.Find("SettingOverlay/right/coin/count").GetComponent<TMPro.TextMeshPro>().text);
            }
        }

        [Fact] public void LevelLostAfterGivingUp() => Isolated.Run(typeof(PlayTests), nameof(FailScenario));
        public static void FailScenario()
        {
            using (var host = new GameHost())
            {
                // Level 2 (index 1) gives 2 moves for 63 bubbles.
                PuzzleCtrl puzzle = Start(host, "Level2");
                int tries = Level(1).record.tryCount;
                Shoot(host, puzzle, -3, 2);
                Assert.Equal(1, puzzle.remainCount);
                Shoot(host, puzzle, 3, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ContinuePopup")), "no continue popup");
                Assert.Equal(GAMESTATE.OVER, puzzle.State);
                Assert.Equal(0, puzzle.remainCount);
                host.Frames(10);
                host.Click("ContinuePopup/btnNo");
                Assert.True(host.Until(() => Scene.IsPopupOpen("FailPopup")), "no fail popup");
                Assert.Equal(tries + 1, Level(1).record.tryCount);
                Assert.Equal(1, Level(1).record.continueImpCount);
                host.Frames(10);
                host.Click("FailPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("FailPopup") && Scene.CurrentScene().name == "LevelScene"));
                Assert.False(Level(1).record.isFirstAttempt);
                // A locked level doesn't open.
                Assert.True(DataContainer<Data.Root>.Data.packages[1].levels[19].record.locked);
                host.Click("LevelScene/Levels/Level30");
                host.Frames(30);
                Assert.False(Scene.IsPopupOpen("ReadyPopup"));
            }
        }

        // The rules on small boards built in code, played as the editor's play-test does (items free, no hints, no
        // records). Rows are strings of colours (R G B Y P O, "." empty); shots are the shooter's colours in order.
        static Data.Level Board(string shots, params string[] rows)
        {
            const string colours = "RGBYPO";
            var level = new Data.Level();
            var bubbles = new List<Data.Bubble>();
            for (int y = 0; y < rows.Length; y++)
                for (int x = 0; x < rows[y].Length; x++)
                    if (rows[y][x] != '.') bubbles.Add(new Data.Bubble { x = x, y = y, c = colours.IndexOf(rows[y][x]) });
            level.bubbles = bubbles.ToArray();
            level.boardCondition.moveCount = 20;
            level.boardCondition.color = new[] { 0, 1, 2, 3 };
            level.boardCondition.startColor = shots.Select(c => colours.IndexOf(c)).ToArray();
            level.boardCondition.starScore = new[] { 100, 200, 300 };
            return level;
        }

        static PuzzleCtrl Play(GameHost host, Data.Level level)
        {
            DataContainer<Data.Root>.Data.currentPackage = DataContainer<Data.Root>.Data.packages[0];
            DataContainer<Data.Root>.Data.currentLevel = level;
            if (Puzzle == null)
            {
                GameManager._Instance.ChangeScene(EnumSceneType.Play);
                Assert.True(host.Until(() => Scene.CurrentScene() != null && Scene.CurrentScene().name == "LevelScene", 20));
                Scene.ChangeTo("PlayScene", new Dictionary<string, object> { { "isEdit", true } });
            }
            else
                Object.FindObjectOfType<PlaySceneHandler>().Init();
            Assert.True(host.Until(() => Puzzle != null && Puzzle.State == GAMESTATE.PLAY && Idle(Puzzle) && !Scene.IsPopupOpen("ReadyRibbonPopup")));
            return Puzzle;
        }

        static void ShootAt(GameHost host, PuzzleCtrl p, int x, int y)
        {
            Vector3 at = p.grid.transform.position + Coordinate.PuzzleToWorld(x, y);
            Shoot(host, p, at.x, at.y);
        }

        static int Count(PuzzleCtrl p, int colour) => p.grid.GetRemainBubbles().Count(b => b.bubbleInfo.c == colour);

        // Cells apart on the hex grid (odd rows shifted right half a cell).
        static int Distance(int x1, int y1, int x2, int y2)
        {
            int q1 = x1 - (y1 - (y1 & 1)) / 2, q2 = x2 - (y2 - (y2 & 1)) / 2;
            int dq = q1 - q2, dr = y1 - y2;
            return System.Math.Max(System.Math.Abs(dq), System.Math.Max(System.Math.Abs(dr), System.Math.Abs(dq + dr)));
        }

        [Fact] public void ThreeOrMoreOfAColourPop() => Isolated.Run(typeof(PlayTests), nameof(MatchScenario));
        public static void MatchScenario()
        {
            using (var host = new GameHost())
            {
                PuzzleCtrl p = Play(host, Board("RGB", "RR...G..BB."));
                ShootAt(host, p, 0, 1);
                Assert.Equal(0, Count(p, 0));
                Assert.Equal(30, p.scoreInfo.score);
                ShootAt(host, p, 5, 1);
                Assert.Equal(2, Count(p, 1));
                Assert.Equal(30, p.scoreInfo.score);
                ShootAt(host, p, 8, 1);
                Assert.Equal(0, Count(p, 2));
                Assert.Equal(60, p.scoreInfo.score);
                Assert.Equal(17, p.remainCount);
            }
        }

        [Fact] public void WhatHangsFromPoppedBubblesDrops() => Isolated.Run(typeof(PlayTests), nameof(DropScenario));
        public static void DropScenario()
        {
            using (var host = new GameHost())
            {
                // The green in row 2 hangs from a red of row 1; both reds hang from the blue. A shot at them pops the three.
                PuzzleCtrl p = Play(host, Board("R", "G...B......", "...RR.....", "...G......."));
                ShootAt(host, p, 4, 1);
                Assert.Equal(2, p.grid.GetRemainCount());
                Assert.NotNull(p.grid.Get(0, 0));
                Assert.NotNull(p.grid.Get(4, 0));
                // At once a shot that pops nothing; then 3 pops of 10, the drop of 20 when it lands, the drop combo's 20.
                ShootAt(host, p, 8, 1);
                Assert.Equal(3, p.grid.GetRemainCount());
                Assert.True(host.Until(() => p.scoreInfo.score == 70, 5), "score " + p.scoreInfo.score);
            }
        }

        [Fact] public void ThePathBouncesOffTheWall() => Isolated.Run(typeof(PlayTests), nameof(BounceScenario));
        public static void BounceScenario()
        {
            using (var host = new GameHost())
            {
                PuzzleCtrl p = Play(host, Board("R", "BBBBBRBBBBB"));
                // 60 degrees up to the left: the straight line leaves the board at the left wall halfway up.
                Vector3 from = p.currentPosition.transform.position;
                Vector3 aim = from + new Vector3(-Mathf.Cos(Mathf.PI / 3), Mathf.Sin(Mathf.PI / 3), 0) * 4;
                host.Touch(Camera.main.WorldToScreenPoint(aim));
                float least = float.MaxValue;
                Assert.True(host.Until(() => { if (p.moveShooter != null) least = Mathf.Min(least, p.moveShooter.transform.position.x); return Idle(p); }));
                Assert.InRange(least, p.minX - 0.01f, p.minX + 0.01f);
                BubbleHandler landed = p.moveShooter;
                Assert.Equal(1, landed.bubbleInfo.y);
                Assert.InRange(landed.transform.position.x, p.minX + 1, 0);
                Assert.Equal(12, p.grid.GetRemainCount());
            }
        }

        [Fact] public void EachItemClearsItsArea() => Isolated.Run(typeof(PlayTests), nameof(ItemsScenario));
        public static void ItemsScenario()
        {
            using (var host = new GameHost())
            {
                string[] full = { "RGBYRGBYRGB", "GBYRGBYRGB", "BYRGBYRGBYR", "YRGBYRGBYR" };
                // Bomb: every bubble within two cells of where it lands.
                PuzzleCtrl p = Play(host, Board("RR", full));
                BubbleHandler bomb = UseItem(host, p, "bomb");
                int bx = bomb.bubbleInfo.x, by = bomb.bubbleInfo.y;
                Assert.Equal(4, by);
                for (int y = 0; y < full.Length; y++)
                    for (int x = 0; x < full[y].Length; x++)
                        Assert.True((p.grid.Get(x, y) == null) == (Distance(x, y, bx, by) <= 2), "bomb at " + x + "," + y);
                // Lightning: the row it lands in.
                p = Play(host, Board("RR", full[0], full[1], full[2], "RG.......B"));
                Assert.Equal(3, UseItem(host, p, "lightning").bubbleInfo.y);
                Assert.Equal(32, p.grid.GetRemainCount());
                Assert.Empty(p.grid.GetBubbleByLine(3));
                // Rainbow: each colour group it touches (the reds and the greens, not the blue).
                p = Play(host, Board("RR", "RRRRRGGGGGB"));
                UseItem(host, p, "rainbow");
                Assert.Equal(1, p.grid.GetRemainCount());
                Assert.NotNull(p.grid.Get(10, 0));
                // Rocket: what lies within 0.7 of its straight line, here the cells over the shooter.
                p = Play(host, Board("RR", full));
                UseItem(host, p, "rocket");
                Assert.Equal(42 - 6, p.grid.GetRemainCount());
                foreach (var cell in new[] { (5, 0), (4, 1), (5, 1), (5, 2), (4, 3), (5, 3) })
                    Assert.Null(p.grid.Get(cell.Item1, cell.Item2));
            }
        }

        // Gains three of the item as the item store sells them, takes one by its button and fires it straight up.
        static BubbleHandler UseItem(GameHost host, PuzzleCtrl p, string item)
        {
            PriveLio.Wallet.Gain(item, 3, "iap");
            host.Click("PlayScene/Form/PuzzleCtrl/LowerCenter/bottom/button/" + item);
            Assert.True(host.Until(() => p.itemShooter != null && p.ballChangeState == BallChangeState.None));
            BubbleHandler shot = p.itemShooter;
            Shoot(host, p, 0, 2);
            Assert.Equal(2, PriveLio.Wallet.GetItemCount(item));
            host.Frames(60);
            return shot;
        }

        [Fact]
        public void ItemsAndBoosters()
        {
            Isolated.Run(typeof(PlayTests), nameof(WalletItemScenario));
            Isolated.Run(typeof(PlayTests), nameof(BoosterScenario));
        }
        public static void WalletItemScenario()
        {
            using (var host = new GameHost())
            {
                // Level 7 unlocks the bomb; a bomb from the Wallet clears two rings around where it lands.
                Cleared(host, 0, 5);
                PuzzleCtrl p = Start(host, "Level7");
                var cells = p.grid.GetRemainBubbles(false).Select(b => (b.bubbleInfo.x, b.bubbleInfo.y)).ToList();
                BubbleHandler bomb = UseItem(host, p, "bomb");
                Assert.Equal("2", GameHost.Find("PlayScene/Form/PuzzleCtrl/LowerCenter/bottom/button/bomb/count").GetComponent<TMPro.TextMeshPro>().text);
                Assert.Equal(53 - 7, p.grid.GetRemainCount());
                foreach (var (x, y) in cells)
                    Assert.True((p.grid.Get(x, y) == null) == (Distance(x, y, bomb.bubbleInfo.x, bomb.bubbleInfo.y) <= 2), "bomb at " + x + "," + y);
            }
        }
        public static void BoosterScenario()
        {
            using (var host = new GameHost())
            {
                // A normal shot that drops 20 bubbles earns a bomb: the reds pop and the 20 bubbles under them fall.
                PuzzleCtrl p = Play(host, Board("R", "RRRRRRRRBBB", "GBYG......", "GBYGB......", "GBYG......", "GBYGB......", "GB........."));
                ShootAt(host, p, 6, 1);
                Assert.Equal(3, p.grid.GetRemainCount());
                Assert.True(host.Until(() => p.hasBombBubble), "no bomb after 20 drops");
                TakeBooster(host, p, "bomb", BubbleType.Bomb);
                // Seven popping shots in a row earn a rocket: each pops the bottom row, of its colour.
                p = Play(host, Board("BGRYBGR", "YYYYYYYYYYY", "RRRRRRRRRR", "GGGGGGGGGGG", "BBBBBBBBBB", "YYYYYYYYYYY", "RRRRRRRRRR", "GGGGGGGGGGG", "BBBBBBBBBB"));
                for (int i = 0; i < 7; i++)
                {
                    Assert.False(p.hasRocketBubble);
                    Shoot(host, p, 0, 2);
                }
                Assert.Equal(11, p.grid.GetRemainCount());
                Assert.True(p.hasRocketBubble);
                TakeBooster(host, p, "rocket", BubbleType.Rocket);
            }
        }

        // An earned booster shows on its item button (no plus to buy one) and its button loads it into the shooter, free.
        static void TakeBooster(GameHost host, PuzzleCtrl p, string item, BubbleType type)
        {
            string button = "PlayScene/Form/PuzzleCtrl/LowerCenter/bottom/button/" + item;
            Assert.False(GameHost.Find(button + "/plus").activeSelf);
            host.Click(button);
            Assert.True(host.Until(() => p.itemShooter != null && p.ballChangeState == BallChangeState.None));
            Assert.Equal((int)type, p.itemShooter.bubbleInfo.t);
            Assert.Equal(0, PriveLio.Wallet.GetItemCount(item));
        }

        [Fact]
        public void ClearRewardsAndSpinner()
        {
            Isolated.Run(typeof(PlayTests), nameof(ClearRewardsScenario));
            Isolated.Run(typeof(PlayTests), nameof(SpinnerScenario));
        }
        public static void ClearRewardsScenario()
        {
            using (var host = new GameHost())
            {
                // Levels 2..30 cleared and the gift box of 20 levels taken: the daily challenge runs (level 30 is cleared)
                // and a first clear of level 1 makes 30 cleared levels, the third gift box.
                Cleared(host, 1, 29);
                long gold;
                lock (host.Server.Gate) { host.Server.Accounts["qa1"].Levels.Find(l => l.normal_level == 19).state = 1; gold = host.Server.Accounts["qa1"].Gold; }
                PuzzleCtrl p = Start(host, null, 0);
                Shoot(host, p, 0, 2);
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear popup");
                // The day's challenge (none in hour 0, the daily reset) counts the red pops on Mondays, the third star on
                // Tuesdays, the 9 moves left on Thursdays and the first-attempt clear on Saturdays.
                if (System.DateTime.Now.Hour != 0)
                {
                    int day = (int)System.DateTime.Today.DayOfWeek, count = new[] { 0, 22, 1, 0, 9, 0, 1 }[day];
                    Assert.Equal(System.DateTime.Today.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("CHALLENGE_DAY"));
                    Assert.Equal(count, PlayerPrefs.GetInt("CHALLENGE_REACH_COUNT"));
                    Assert.Equal(1, Director.challengeTryLevel);
                    Assert.Equal(count + "/" + Common.CHALLENGE_TARGET[day], GameHost.Find("ClearPopup/dailyChallenge/count").GetComponent<TMPro.TextMeshPro>().text);
                }
                // The gift box shakes; it opens RewardPopup, whose claim pays 10 coins and reports the gift of 30 levels.
                Assert.True(GameHost.Find("ClearPopup/levelClearBox/aniStarBox/starBox/open").activeSelf);
                int coins = PriveLio.Wallet.GetItemCount("coin");
                host.Click("ClearPopup/levelClearBox");
                Assert.True(host.Until(() => Scene.IsPopupOpen("RewardPopup") && GameHost.Find("RewardPopup/btnClaim").activeSelf));
                Assert.Equal("10", GameHost.Find("RewardPopup/box/coin").GetComponent<TMPro.TextMeshPro>().text);
                host.Click("RewardPopup/btnClaim");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("RewardPopup")));
                Assert.Equal(coins + 10, PriveLio.Wallet.GetItemCount("coin"));
                Assert.Equal(30, Singleton<PlayerModel>.Instance.GiftLevel);
                Assert.True(host.Until(() => { lock (host.Server.Gate) return host.Server.Accounts["qa1"].Gold == gold + 10 && host.Server.Accounts["qa1"].Levels.Find(l => l.normal_level == 29).state == 1; }));
                // No gift waits now: the box names level 40, and so does its popup.
                Assert.False(GameHost.Find("ClearPopup/levelClearBox/aniStarBox/starBox/open").activeSelf);
                Assert.Equal("关卡 40", GameHost.Find("ClearPopup/levelClearBox/starText").GetComponent<UnityEngine.UI.Text>().text);
                host.Click("ClearPopup/levelClearBox");
                Assert.True(host.Until(() => Scene.IsPopupOpen("LevelClearBoxPopup")));
                Assert.Equal("第 40关", GameHost.Find("LevelClearBoxPopup/levelText").GetComponent<UnityEngine.UI.Text>().text);
                host.Click("LevelClearBoxPopup/btnClose");
                Assert.True(host.Until(() => !Scene.IsPopupOpen("LevelClearBoxPopup") && Scene.IsPopupOpen("ClearPopup")));
            }
        }
        public static void SpinnerScenario()
        {
            using (var host = new GameHost())
            {
                // Level 10 spins about its anchor. A shot at its lower left lands by a green (a green shot goes to the
                // lower right, by a red) and sticks, and the board turns clockwise (anticlockwise) with it.
                Cleared(host, 0, 8);
                PuzzleCtrl p = Start(host, "Level10");
                Assert.True(p.isSpinner);
                BubbleHandler shot = p.shooter;
                float side = shot.bubbleInfo.c == 1 ? 1 : -1;
                Vector3 centre = p.spinnerCenter.transform.position;
                Shoot(host, p, centre.x + 2.5f * side, centre.y - 1.3f);
                Assert.Equal(38, p.grid.GetRemainCount());
                Assert.Same(shot, p.grid.Get(shot.bubbleInfo.x, shot.bubbleInfo.y));
                Assert.Same(p.spinnerCenter.transform, shot.transform.parent.parent);
                float Angle() => Mathf.DeltaAngle(0, p.spinnerCenter.transform.eulerAngles.z);
                float from = Angle();
                Vector3 at = shot.transform.position;
                Assert.True(host.Until(() => Angle() * side > 20), "the board did not turn");
                Vector3 turned = centre + Quaternion.Euler(0, 0, Angle() - from) * (at - centre);
                Assert.True(Vector3.Distance(turned, shot.transform.position) < 0.01f, "the shot did not turn with the board");
            }
        }
    }
}
