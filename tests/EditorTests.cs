using System;
using System.IO;
using System.Linq;
using JsonFx.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The level editor: from the map's Edit (QA), the inspector's commands (EditLevelConditions' fields and methods, as
    // the example's set and call reach them), touches on its board and its buttons.
    public class EditorTests
    {
        static EditLevelConditions Conditions => UnityEngine.Object.FindObjectOfType<EditLevelConditions>();
        static EditCtrl Board => UnityEngine.Object.FindObjectOfType<EditCtrl>();
        static string Current() => Scene.CurrentScene() == null ? null : Scene.CurrentScene().name;
        static string SplitFile(int n) => Path.Combine("Assets/Data/text/MASTER/split", n + ".txt");
        static Data.Level File(int n) => JsonReader.Deserialize<Data.Level>(System.IO.File.ReadAllText(SplitFile(n)));
        static int LastFile() => Directory.GetFiles("Assets/Data/text/MASTER/split", "*.txt").Length;

        // The editor writes its files relative to the working folder (Assets/Data/text/...) and the level info beside
        // Application.dataPath: both point at a copy of Assets in the host's data folder, which goes with the host.
        // The Environment is QA, as after the login panel's 15 s hold on Exit; the map shows Edit, pressed.
        sealed class Editor : IDisposable
        {
            public readonly string Folder = Path.Combine(Application.persistentDataPath, "work");

            public Editor(GameHost host)
            {
                foreach (string file in Directory.GetFiles(Path.Combine(GameHost.Root, "Assets"), "*", SearchOption.AllDirectories))
                {
                    string to = Path.Combine(Folder, Path.GetRelativePath(GameHost.Root, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    System.IO.File.Copy(file, to);
                }
                Directory.SetCurrentDirectory(Folder);
                Application.dataPath = Path.Combine(Folder, "Assets");
                AppConst.Environment = "QA";
                host.LogIn();
                host.Press("HallPanel/GameItem/generalGame");
                Assert.True(host.Until(() => Current() == "LevelScene", 20), "no level map");
                Assert.True(GameHost.Find("LevelScene/Edit").activeSelf);
                host.Click("LevelScene/Edit");
                Assert.True(host.Until(() => Current() == "EditScene"), "no editor");
            }

            public void Dispose() { Directory.SetCurrentDirectory(GameHost.Root); }
        }

        static void Load(int level)
        {
            Conditions.levelNumber = level;
            Conditions.LoadLevel(level);
        }

        // The system alert standing now: its message, answered with ok.
        static string Alert(GameHost host)
        {
            string message = GameHost.Find("SystemAlert/message").GetComponent<tk2dTextMesh>().text;
            host.Click("SystemAlert/ok");
            return message;
        }

        static void Touch(GameHost host, int x, int y)
        {
            host.Touch(Camera.main.WorldToScreenPoint(Board.transform.TransformPoint(Coordinate.PuzzleToWorld(x, y))));
        }

        [Fact] public void FromTheMapToTheEditorAndBack() => Isolated.Run(typeof(EditorTests), nameof(WayInScenario));
        public static void WayInScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                // Level 1 (the file split/1.txt) is drawn at once.
                Assert.Equal(File(1).bubbles.Length, Board.GetBubbles().Length);
                Assert.Equal("DataSet : MASTER", GameHost.Find("EditScene/btn/dataSet").GetComponent<TMPro.TextMeshPro>().text);
                host.Click("EditScene/btn/exit");
                host.Click("SystemAlert/cancel");
                host.Frames(30);
                Assert.Equal("EditScene", Current());
                host.Click("EditScene/btn/exit");
                Assert.Equal("정말로 나가겠습니까?", Alert(host));
                Assert.True(host.Until(() => Current() == "LevelScene"));
            }
        }

        [Fact] public void LevelLoadedEditedSavedAndLoadedAgain() => Isolated.Run(typeof(EditorTests), nameof(RoundTripScenario));
        public static void RoundTripScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                Data.Level before = File(3);
                Load(3);
                Assert.Equal(before.bubbles.Length, Board.GetBubbles().Length);
                Assert.Equal(before.boardCondition.moveCount, Conditions.move);
                // The blue brush: a touch places a blue bubble, a second one on it erases it, a third places it again.
                host.Click("EditScene/btn/blue");
                Touch(host, 5, 8);
                Assert.Contains(Board.GetBubbles(), b => b.x == 5 && b.y == 8 && b.c == (int)BubbleColor.Blue);
                Touch(host, 5, 8);
                Assert.DoesNotContain(Board.GetBubbles(), b => b.x == 5 && b.y == 8);
                Touch(host, 5, 8);
                Conditions.move = 12;
                Conditions.SaveLevel();

                Data.Level saved = File(3);
                Assert.Equal(2, saved.num);
                Assert.Equal(12, saved.boardCondition.moveCount);
                Assert.Equal(before.bubbles.Length + 1, saved.bubbles.Length);
                Assert.Contains(saved.bubbles, b => b.x == 5 && b.y == 8 && b.c == (int)BubbleColor.Blue);
                // Star 1 is the board's pop score: 10 a normal bubble.
                Assert.Equal(10 * saved.bubbles.Length, saved.boardCondition.starScore[0]);
                host.Click("EditScene/btn/clear");
                Assert.Empty(Board.GetBubbles());
                Load(3);
                Assert.Equal(saved.bubbles.Length, Board.GetBubbles().Length);
                Assert.Equal(12, Conditions.move);
            }
        }

        [Fact] public void NewAddCopyChangeAndDeleteShiftTheFiles() => Isolated.Run(typeof(EditorTests), nameof(FilesScenario));
        public static void FilesScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                int last = LastFile();
                string one = System.IO.File.ReadAllText(SplitFile(1)), two = System.IO.File.ReadAllText(SplitFile(2)), end = System.IO.File.ReadAllText(SplitFile(last));
                // Add at 2: a blank level there, the later files one up, as they were.
                Load(2);
                Conditions.Add();
                Assert.Equal(last + 1, LastFile());
                Assert.Empty(File(2).bubbles);
                Assert.Equal(1, File(2).num);
                Assert.Equal(two, System.IO.File.ReadAllText(SplitFile(3)));
                Assert.Equal(end, System.IO.File.ReadAllText(SplitFile(last + 1)));
                // Delete at 2: the later files one down, the last one gone.
                Conditions.DeleteLevel();
                Assert.Equal(last, LastFile());
                Assert.Equal(two, System.IO.File.ReadAllText(SplitFile(2)));
                Assert.Equal(File(2).bubbles.Length, Board.GetBubbles().Length);
                // New: a blank level after the last, then shown.
                Conditions.New();
                Assert.Equal(last + 1, Conditions.levelNumber);
                Assert.Equal(last, File(last + 1).num);
                // Copy 1 onto the new one; change (swap) 1 and 2, each renumbered for its place.
                Conditions.CopyLevel(last + 1, 1);
                Assert.Equal(File(1).bubbles.Length, File(last + 1).bubbles.Length);
                Assert.Equal(last, File(last + 1).num);
                Conditions.ChangeLevel(1, 2);
                Assert.Equal(JsonReader.Deserialize<Data.Level>(one).bubbles.Length, File(2).bubbles.Length);
                Assert.Equal(1, File(2).num);
                Assert.Equal(0, File(1).num);
                // A gap among the files: the shifts are refused with the code's alert.
                System.IO.File.Delete(SplitFile(4));
                Conditions.Add();
                Assert.Contains("파일 개수와 마지막 레벨이 일치하지 않습니다", Alert(host));
                Assert.False(System.IO.File.Exists(SplitFile(last + 2)));
            }
        }

        [Fact] public void SavingRefusesAnEmptyBoardOrRepeatedColours() => Isolated.Run(typeof(EditorTests), nameof(ValidationScenario));
        public static void ValidationScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                string one = System.IO.File.ReadAllText(SplitFile(1));
                host.Click("EditScene/btn/clear");
                Conditions.SaveLevel();
                Assert.Equal("보드에 버블이 존재하지 않음.", Alert(host));
                // Play saves first: refused too, the editor stays.
                host.Click("EditScene/btn/play");
                Assert.Equal("보드에 버블이 존재하지 않음.", Alert(host));
                host.Frames(30);
                Assert.Equal("EditScene", Current());
                Load(1);
                Conditions.color = new[] { BubbleColor.Red, BubbleColor.Red };
                Conditions.SaveLevel();
                Assert.Equal("설정에 컬러값 중복.", Alert(host));
                Assert.Equal(one, System.IO.File.ReadAllText(SplitFile(1)));
                // The star check lists the levels of a package whose three star scores aren't all set.
                Data.Level[] episode = JsonReader.Deserialize<Data.Level[]>(System.IO.File.ReadAllText("Assets/Data/text/MASTER/Episode1_package.txt"));
                episode[2].boardCondition.starScore[1] = 0;
                System.IO.File.WriteAllText("Assets/Data/text/MASTER/Episode1_package.txt", JsonWriter.Serialize(episode));
                string log = null;
                Application.logMessageReceived += (text, trace, type) => { if (text.StartsWith("NotValid")) log = text; };
                Conditions.packageTextName = "Episode1_package";
                Conditions.StarCheck();
                Assert.Equal("NotValid Level : 3, ", log);
            }
        }

        [Fact] public void PlayTestAndBackToTheEditor() => Isolated.Run(typeof(EditorTests), nameof(PlayTestScenario));
        public static void PlayTestScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                int records = Singleton<PlayerModel>.Instance.Levels.Count, served;
                lock (host.Server.Gate) served = host.Server.Accounts["qa1"].Levels.Count;
                // Level 1 (two rows of red) as edited: play, clear it with a shot straight up, close: the editor again.
                host.Click("EditScene/btn/play");
                PuzzleCtrl p = null;
                Assert.True(host.Until(() => (p = UnityEngine.Object.FindObjectOfType<PuzzleCtrl>()) != null && p.State == GAMESTATE.PLAY && p.shooterState == ShooterState.Stay && !Scene.IsPopupOpen("ReadyRibbonPopup"), 20), "no play-test");
                Assert.True(p.isUnlockBomb && p.isUnlockLightning && p.isUnlockRainbow && p.isUnlockRocket);
                host.Frames(10);
                host.Touch(Camera.main.WorldToScreenPoint(new Vector3(0, 2, 0)));
                Assert.True(host.Until(() => Scene.IsPopupOpen("ClearPopup"), 20), "no clear");
                host.Frames(90);
                host.Click("ClearPopup/btnClose");
                Assert.True(host.Until(() => Current() == "EditScene"), "not back in the editor");
                Assert.Equal(File(1).bubbles.Length, Board.GetBubbles().Length);
                // No record: neither the data set's nor the server's.
                Assert.False(DataContainer<Data.Root>.Data.packages[0].levels[0].record.isClear);
                Assert.Equal(records, Singleton<PlayerModel>.Instance.Levels.Count);
                lock (host.Server.Gate) Assert.Equal(served, host.Server.Accounts["qa1"].Levels.Count);

                // Quit from the pause popup: the editor again.
                host.Click("EditScene/btn/play");
                Assert.True(host.Until(() => Current() == "PlayScene" && p.State == GAMESTATE.PLAY && p.shooterState == ShooterState.Stay && !Scene.IsPopupOpen("ReadyRibbonPopup"), 20));
                host.Click("PlayScene/Form/PuzzleCtrl/LowerCenter/bottom/pause");
                Assert.True(host.Until(() => Scene.IsPopupOpen("SettingPopup")));
                host.Frames(10);
                host.Click("SettingPopup/pauseButtons/btnQuit");
                Assert.True(host.Until(() => Current() == "EditScene"), "not back in the editor");
            }
        }

        [Fact] public void LevelInfoCsv() => Isolated.Run(typeof(EditorTests), nameof(LevelInfoScenario));
        public static void LevelInfoScenario()
        {
            using (var host = new GameHost())
            using (var editor = new Editor(host))
            {
                Conditions.MakeLevelInfo();
                string[] lines = System.IO.File.ReadAllLines(Path.Combine(editor.Folder, "LevelInfo", "LevelInfoMASTER.csv"));
                Assert.StartsWith("Episode Num,Level Num,mode,move,color,bubble,bubble row,", lines[0]);
                Assert.Equal(1 + DataContainer<Data.Root>.Data.packages.Sum(p => p.levels.Length), lines.Length);
                // Level 1: episode 1, all clear, 10 moves, 1 colour, 21 normal bubbles in 2 rows.
                Assert.StartsWith("1,1,all clear,10,1,21,2,21,0,", lines[1]);
            }
        }

        [Fact] public void GeneratorsShapesSpinnerAndDataSets() => Isolated.Run(typeof(EditorTests), nameof(GeneratorScenario));
        public static void GeneratorScenario()
        {
            using (var host = new GameHost())
            using (new Editor(host))
            {
                // The generator asks first, then writes a package of 30 levels for each pattern and each pair of them.
                Conditions.Generator();
                Assert.Equal("패턴별 패키지를 다시 생성할까요?", Alert(host));
                string[] generated = Directory.GetFiles("Assets/Data/text", "generator_*_package.txt");
                Assert.Equal(10, generated.Length);
                Assert.All(generated, f => Assert.Equal(30, JsonReader.Deserialize<Data.Level[]>(System.IO.File.ReadAllText(f)).Length));
                Conditions.selectGeneratorPackageName = GENERATOR_PACKAGE_NAME.HEXA_TRI;
                Conditions.GetRandomGeneratorLevel();
                Assert.NotEmpty(Board.GetBubbles());
                Assert.All(Board.GetBubbles(), b => Assert.Equal((int)BubbleColor.RANDOM, b.c));
                host.Click("EditScene/btn/clear");
                Conditions.RandomGenerator();
                Assert.NotEmpty(Board.GetBubbles());

                // Shapes of size 2, each hanging from the top row, centred.
                foreach (BOARD_SHAPE shape in Enum.GetValues(typeof(BOARD_SHAPE)).Cast<BOARD_SHAPE>().Where(s => s != BOARD_SHAPE.CUSTOM && s != BOARD_SHAPE.MAX_COUNT))
                {
                    Conditions.shape = shape;
                    Conditions.shapeSize = 2;
                    Conditions.MakeBoard();
                    Data.Bubble[] cells = Board.GetBubbles();
                    Assert.True(cells.Length > 1 && cells.Min(b => b.y) == 0 && cells.Any(b => b.x == 5 && b.y == 2), shape.ToString());
                }
                // A spinner board gets its anchor.
                Conditions.isSpinner = true;
                Conditions.SetSpinner(true);
                Assert.Contains(Board.GetBubbles(), b => b.t == (int)BubbleType.Spinner);

                // The data sets in turn: MASTER, whlimA, whlimB, MASTER; each shows its own level 1.
                foreach (string set in new[] { "whlimA", "whlimB", "MASTER" })
                {
                    host.Click("EditScene/btn/dataSet");
                    Assert.Equal("DataSet : " + set, GameHost.Find("EditScene/btn/dataSet").GetComponent<TMPro.TextMeshPro>().text);
                    Assert.Equal(set, DataContainer<Data.Root>.GetPostfix());
                    Data.Level first = JsonReader.Deserialize<Data.Level>(System.IO.File.ReadAllText("Assets/Data/text/" + set + "/split/1.txt"));
                    Assert.Equal(first.bubbles.Length, Board.GetBubbles().Length);
                    Assert.Equal(first.bubbles.Length, DataContainer<Data.Root>.Data.currentLevel.bubbles.Length);
                }
            }
        }
    }
}
