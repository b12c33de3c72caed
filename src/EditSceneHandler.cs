/*
 * Runs a level editor scene that reads and writes each level as its own JSON text file named by
 * its 1-based number in the split folder of the current data set, moving levels between those
 * files, the board editor (editCtrl) and the settings panel (conditions). Loading goes LoadFile,
 * which sets level, then LoadLevel, which pushes it into editCtrl and conditions; saving goes the
 * other way through GetLevel, IsValidLevel for updates, and Save. Insert, delete, swap and copy
 * shift or rewrite files so numbering stays contiguous from 1, and each stored level keeps its
 * 0-based index in num. Handlers are wired to conditions events in OnEnterScene and unwired in
 * OnLeaveScene. Other members set editor brushes, export a CSV summary, generate random boards
 * from pattern packages and run bulk conversions over episode files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using PriveLio;
using JsonFx.Json;

/// <summary>
/// The scene keeps little state of its own: the current level, a cache of generated levels and the
/// data-set name list. All other settings live in conditions and the board lives in editCtrl.
/// </summary>
public class EditSceneHandler : MonoBehaviour, IGameScene, IHandlerBase {
    /// <summary>
    /// Read only in OnEnterScene, where its aspect ratio decides where btn goes.
    /// </summary>
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private GameObject curtain;
    /// <summary>
    /// Board editor. Init clears it, LevelLoad fills it from a level, and GetBubbles, GetCovers and
    /// GetCreators read the board back when saving. Its currentBubble is the brush that the OnClick
    /// handlers change.
    /// </summary>
    public EditCtrl editCtrl;

    /// <summary>
    /// Both the event source for every handler wired in OnEnterScene and the editable settings,
    /// such as levelNumber, clearType, colours, move count and stars, that LoadLevel writes and
    /// GetLevel reads.
    /// </summary>
    public EditLevelConditions conditions;
    /// <summary>
    /// Preview of editCtrl.currentBubble; every brush handler calls SetData on it after changing
    /// the brush so the preview matches.
    /// </summary>
    public BubbleHandler currentBubble;

    /// <summary>
    /// Placed in OnEnterScene at x = -0.7 on screens with aspect 0.6 or wider, otherwise at x =
    /// 1.1.
    /// </summary>
    public GameObject btn;

    /// <summary>
    /// Shows the active data-set postfix; rewritten on entering the scene and after each data-set
    /// switch.
    /// </summary>
    public TMPro.TextMeshPro dataSet;

    /// <summary>
    /// Written only by OnClickStarCheck, which replaces it on every call.
    /// </summary>
    private Data.Package editPackage;
    /// <summary>
    /// Last level read from a file or generated. It is null after LoadFile finds no file, and
    /// LoadLevel then leaves the editor as it was.
    /// </summary>
    private Data.Level level {
        get;
        set;
    }

    private float time;
    
    void Update() {
    }

    public void DoDataExchange() {
    }

    /// <summary>
    /// Subscribes the same 14 handlers that OnLeaveScene removes; the two lists must match, because
    /// a second += on re-entry would make each event fire its handler twice.
    /// </summary>
    public void OnEnterScene(object param) {
        conditions.OnLevelLoad += OnLevelLoad;
        conditions.OnDeleteLevel += OnDeleteLevel;
        conditions.OnChangeLevel += OnChangeLevel;
        conditions.OnNew += OnNew;
        conditions.OnAdd += OnAdd;
        conditions.OnSaveLevel += OnSaveLevel;
        conditions.OnCopyLevel += OnCopyLevel;
        conditions.OnStarCheck += OnClickStarCheck;
        conditions.OnSetSpinner += OnSetSpinner;
        conditions.OnMakeBoard += OnMakeBoard;
        conditions.OnMakeLevelInfo += OnMakeLevelInfo;
        conditions.OnGenerator += OnGenerator;
        conditions.OnRandomGenerator += OnRandomGenerator;
        conditions.OnGetRandomGeneratorLevel += OnGetRandomGeneratorLevel;

        // Clears the board before the first load, so a level number with no file still starts from
        // an empty editor.
        editCtrl.Init();

        // The argument is not used by OnLevelLoad; the file loaded is the one for
        // conditions.levelNumber.
        OnLevelLoad(conditions.levelNumber);

        dataSet.text = "DataSet : " + DataContainer<Data.Root>.GetPostfix();

        // Example: a 1080×1920 camera has aspect 0.5625, which is below 0.6, so the button goes to
        // x = 1.1.
        if (cam.aspect >= 0.6f) {
            btn.transform.localPosition = new Vector3(-0.7f, 0, 0);
        } else {
            btn.transform.localPosition = new Vector3(1.1f, 0, 0);
        }

        // Index 0 of dataSetNames is "MASTER" and index i holds DataSetLoader.dataSetNames[i - 1].
        // With two loader names A and B the array becomes MASTER, A, B, the cycle OnClickDataSet
        // steps through.
        for (int i = 0; i < dataSetNames.Length; i++) {
            if (i == 0) {
                dataSetNames[i] = "MASTER";
            } else {
                dataSetNames[i] = DataSetLoader.dataSetNames[i - 1];
            }
        }
    }

    /// <summary>
    /// Removes exactly the handlers added in OnEnterScene and then lets editCtrl release its board.
    /// </summary>
    public void OnLeaveScene() {
        conditions.OnLevelLoad -= OnLevelLoad;
        conditions.OnDeleteLevel -= OnDeleteLevel;
        conditions.OnChangeLevel -= OnChangeLevel;
        conditions.OnNew -= OnNew;
        conditions.OnAdd -= OnAdd;
        conditions.OnSaveLevel -= OnSaveLevel;
        conditions.OnCopyLevel -= OnCopyLevel;
        conditions.OnStarCheck -= OnClickStarCheck;
        conditions.OnSetSpinner -= OnSetSpinner;
        conditions.OnMakeBoard -= OnMakeBoard;
        conditions.OnMakeLevelInfo -= OnMakeLevelInfo;
        conditions.OnGenerator -= OnGenerator;
        conditions.OnRandomGenerator -= OnRandomGenerator;
        conditions.OnGetRandomGeneratorLevel -= OnGetRandomGeneratorLevel;

        editCtrl.Delete();
    }

    /// <summary>
    /// Builds the path from the levelNumber argument, but the guard tests conditions.levelNumber,
    /// and every caller passes that same value. When it is 0, level keeps whatever it held before.
    /// </summary>
    private void LoadFile(int levelNumber) {
        if (conditions.levelNumber != 0) {
            string postfix = "";
            if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
                postfix = DataContainer<Data.Root>.GetPostfix() + "/";
            }
            // Example: postfix A and level 12 give Assets/Data/text/A/split/12.txt; with no
            // postfix the folder part is just split/.
            string path = "Assets/Data/text/" + postfix + "split/" + levelNumber + ".txt";
            
            // A missing file sets level to null rather than throwing, so callers that reload after
            // a shift or delete past the end simply keep the old board.
            if (File.Exists(path)) {
                string txtData = File.ReadAllText(path);
                level = JsonReader.Deserialize<Data.Level>(txtData);
            } else {
                level = null;
            }
        }
    }

    /// <summary>
    /// Copies level into the editor and the settings panel; it does nothing when level is null.
    /// Every load and reload path in this class ends here.
    /// </summary>
    private void LoadLevel() {
        if (level != null) {
            // Clearing first keeps bubbles of the previous level from staying behind on the new
            // board.
            editCtrl.Init();
            editCtrl.LevelLoad(level);

            conditions.isSpinner = level.isSpinner;

            conditions.move = level.boardCondition.moveCount;
            conditions.color = new BubbleColor[level.boardCondition.color.Length];

            // The clear type is chosen with spinner first, then a positive rubberDuckCount, then
            // AllBurst, the same order GetMode uses. The duck count is zeroed for the two modes
            // that do not collect ducks.
            if (level.isSpinner) {
                conditions.clearType = EditClearType.Spinner;
                conditions.rubberDuckCount = 0;
            } else if (level.rubberDuckCount > 0) {
                conditions.clearType = EditClearType.CollectRubberDuck;
                conditions.rubberDuckCount = level.rubberDuckCount;
            } else {
                conditions.clearType = EditClearType.AllBurst;
                conditions.rubberDuckCount = 0;
            }
            
            // Stored colours are ints; the cast maps each one back to BubbleColor with no range
            // check.
            for (int i = 0; i < conditions.color.Length; i++) {
                conditions.color[i] = (BubbleColor)level.boardCondition.color[i];
            }
            conditions.fixedBubble = new BubbleColor[level.boardCondition.startColor.Length];
            for (int i = 0; i < conditions.fixedBubble.Length; i++) {
                conditions.fixedBubble[i] = (BubbleColor)level.boardCondition.startColor[i];
            }

            // Assigns the array itself, so conditions.starCount and level.boardCondition.starScore
            // refer to the same int array until one of them is replaced.
            conditions.starCount = level.boardCondition.starScore;

            // Refreshes the preview, since editCtrl.Init may have reset the brush.
            currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
        }
    }

    /// <summary>
    /// Any load request re-reads the file for conditions.levelNumber, so it always shows what is on
    /// disk.
    /// </summary>
    private void OnLevelLoad(int levelNumber) {
        LoadFile(conditions.levelNumber);
        LoadLevel();
    }

    /// <summary>
    /// Level numbers start at 1, so 0 or below means no level is selected. After the shift in
    /// DeleteLevel, the same number now holds the next level, which is what gets reloaded.
    /// </summary>
    private void OnDeleteLevel() {
        if (conditions.levelNumber <= 0) {
            return;
        }
        DeleteLevel();

        LoadFile(conditions.levelNumber);
        LoadLevel();
    }

    /// <summary>
    /// Reloads the current level after the swap, which shows the swapped content only when the
    /// current number was one of the two swapped.
    /// </summary>
    private void OnChangeLevel(int levelNumber1, int levelNumber2) {
        ChangeLevel(levelNumber1, levelNumber2);

        LoadFile(conditions.levelNumber);
        LoadLevel();
    }

    /// <summary>
    /// Resets both the board and the settings panel, so a new or inserted level is saved blank.
    /// </summary>
    private void Init() {
        editCtrl.Init();
        conditions.Init();
    }

    /// <summary>
    /// Appends a blank level after the last file. Save("new") moves conditions.levelNumber to last
    /// + 1 before writing, so the reload shows the new level.
    /// </summary>
    private void OnNew() {
        if (conditions.levelNumber > 0) {
            Init();
            if (Save("new")) {
                LoadFile(conditions.levelNumber);
                LoadLevel();
            }
        }
    }

    /// <summary>
    /// Inserts a blank level at the current number. Save("add") first shifts that file and every
    /// later one up by one.
    /// </summary>
    private void OnAdd() {
        if (conditions.levelNumber > 0) {
            Init();
            if (Save("add")) {
                LoadFile(conditions.levelNumber);
                LoadLevel();
            }
        }
    }

    /// <summary>
    /// Writes the board over the current level's file, but only if IsValidLevel passes; otherwise
    /// the file and the editor stay as they were.
    /// </summary>
    private void OnSaveLevel() {
        if (conditions.levelNumber > 0) {
            if (Save("update")) {
                LoadFile(conditions.levelNumber);
                LoadLevel();
            }
        }
    }

    /// <summary>
    /// Reloads conditions.levelNumber, not toLevel, so the copy shows only when the target is the
    /// current level.
    /// </summary>
    private void OnCopyLevel(int toLevel, int fromLevel) {
        if (toLevel > 0 && fromLevel > 0) {
            CopyLevel(toLevel, fromLevel);

            LoadFile(conditions.levelNumber);
            LoadLevel();
        }
    }

    /// <summary>
    /// Returns the highest numeric file name in the split folder, or -1 after an alert when that
    /// number differs from the file count. Example: 1.txt, 2.txt and 4.txt give 4 against 3 files,
    /// so -1; 1.txt to 3.txt give 3.
    /// </summary>
    private int GetLastNumber() {
        string postfix = "";
        if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
            postfix = DataContainer<Data.Root>.GetPostfix() + "/";
        }
        string folderPath = "Assets/Data/text/" + postfix + "split/";
        string[] filePaths = Directory.GetFiles(folderPath, "*.txt");
        int lastNumber = 0;

        for (int j = 0, max = filePaths.Length; j < max; ++j) {
            int number;
            // Directory.GetFiles returns names prefixed with the folder path as given, so
            // stripping that prefix and .txt leaves the bare number. Names that do not parse are
            // skipped but still count toward filePaths.Length.
            if (Int32.TryParse(filePaths[j].Replace(folderPath, "").Replace(".txt", ""), out number)) {
                if (lastNumber < number) {
                    lastNumber = number;
                }
            }   
        }
        // Requiring the largest number to equal the count keeps the new, add and delete paths from
        // working on a folder with gaps, where shifting by one would skip or overwrite levels.
        if (lastNumber != filePaths.Length)
        {
            Platform.SystemAlert("error", "경로 (" + folderPath + ")에 파일 개수와 마지막 레벨이 일치하지 않습니다.", "확인", null, (isok) => {
            });
            return -1;
        }
        return lastNumber;
    }

    /// <summary>
    /// Saves the editor's level to the file for conditions.levelNumber and returns whether it
    /// wrote. type "new" appends, "add" inserts by shifting, and any other value updates in place
    /// after scoring and validation.
    /// </summary>
    private bool Save(string type) {
        string postfix = "";
        if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
            postfix = DataContainer<Data.Root>.GetPostfix() + "/";
        }
        string folderPath = "Assets/Data/text/" + postfix + "split/";

        // Built before the type branch, so for "new" and "add" it holds whatever the editor shows,
        // which is blank after Init in the callers.
        Data.Level saveLevel = GetLevel();

       string path;
       // For "new" the target number becomes last + 1. With 1.txt to 5.txt present, the level is
       // written to 6.txt with num 5.
       if (type.Equals("new")) {
            int lastNumber = GetLastNumber();
            if (lastNumber == -1) {
               return false;
            }
            conditions.levelNumber = lastNumber + 1;
        } else if (type.Equals("add")) {
            // Adding 1 first means a -1 from GetLastNumber shows up as 0, which is why the check
            // below tests for 0.
            int lastNumber = GetLastNumber() + 1;
            if (lastNumber == 0) {
               return false;
            }
            // Shifts files from the end backwards so each copy overwrites a file already copied
            // up. Example: last = 5, current = 3 gives copies 5→6, 4→5, 3→4, and 3.txt is then
            // overwritten with the new level.
            for (int i = lastNumber; i > conditions.levelNumber; i--) {
                string fromPath = folderPath + (i - 1) + ".txt";
                string toPath = folderPath + (i) + ".txt";

                File.Copy(fromPath, toPath, true);
            }
        } else {
            // Star 1 is recalculated from the board on every update. Because starScore shares its
            // array with conditions.starCount, the panel's first star value changes too.
            if (saveLevel.boardCondition.starScore.Length != 0) {
                saveLevel.boardCondition.starScore[0] = GetStar1Score(saveLevel);
            }
           if (!IsValidLevel(saveLevel)) {
               return false;
           }
        }

        // File numbers are 1-based and num is 0-based, so 7.txt holds num 6.
        saveLevel.num = conditions.levelNumber - 1;
        string strData = JsonWriter.Serialize(saveLevel);

        path = "Assets/Data/text/" + postfix + "split/" + conditions.levelNumber + ".txt";
        File.WriteAllText(path, strData);

        return true;
    }

    /// <summary>
    /// Sums BubbleScore.matchScore over the type of every bubble on the board, which becomes the
    /// first star threshold. Example: 40 bubbles whose types each score 100 give 4000. A type
    /// missing from matchScore makes the dictionary lookup throw.
    /// </summary>
    private int GetStar1Score(Data.Level saveLevel) {
        int score = 0;

        for (int i = 0; i < saveLevel.bubbles.Length; i++) {
            score += BubbleScore.matchScore[(BubbleType)saveLevel.bubbles[i].t];
        }

        return score;
    }

    /// <summary>
    /// Swaps the contents of two level files and rewrites each num to its new position. Example:
    /// swapping 2 and 5 stores the old level 2 with num 4 in 5.txt and the old level 5 with num 1
    /// in 2.txt.
    /// </summary>
    public void ChangeLevel(int levelNumber1, int levelNumber2) {
        if (levelNumber1 > 0 && levelNumber2 > 0) {
            string postfix = "";
            if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
                postfix = DataContainer<Data.Root>.GetPostfix() + "/";
            }
            string folderPath = "Assets/Data/text/" + postfix + "split/";
            // Both files are checked before either is read, so a missing one stops the swap before
            // anything is written.
            if (!File.Exists(folderPath +  levelNumber1 + ".txt")) {
                PriveLio.Platform.SystemAlert("error", folderPath +  levelNumber1 + ".txt 파일이 존재하지 않습니다.", "확인", null, (isok) => {
                });
                return;
            }

            if (!File.Exists(folderPath +  levelNumber2 + ".txt")) {
                PriveLio.Platform.SystemAlert("error", folderPath +  levelNumber2 + ".txt 파일이 존재하지 않습니다.", "확인", null, (isok) => {
                });
                return;
            }

            // Both files are read into memory before the first write; otherwise the second read
            // would return the content just written.
            string txtData1 = File.ReadAllText(folderPath +  levelNumber1 + ".txt");
            string txtData2 = File.ReadAllText(folderPath +  levelNumber2 + ".txt");

            Data.Level level1 = JsonReader.Deserialize<Data.Level>(txtData1);
            Data.Level level2 = JsonReader.Deserialize<Data.Level>(txtData2);

            level1.num = levelNumber2 - 1;
            level2.num = levelNumber1 - 1;

            string outData = JsonWriter.Serialize(level1);
            File.WriteAllText(folderPath +  levelNumber2 + ".txt", outData);
            outData = JsonWriter.Serialize(level2);
            File.WriteAllText(folderPath +  levelNumber1 + ".txt", outData);
        }
    }

    /// <summary>
    /// Overwrites or creates the target file with the source level and sets its num to
    /// toLevelNumber - 1. The source file is left as is, and the target number is not checked
    /// against the last file.
    /// </summary>
    public void CopyLevel(int toLevelNumber, int fromLevelNumber) {
        if (toLevelNumber > 0 && fromLevelNumber > 0) {
            string postfix = "";
            if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
                postfix = DataContainer<Data.Root>.GetPostfix() + "/";
            }
            string folderPath = "Assets/Data/text/" + postfix + "split/";
            if (!File.Exists(folderPath + fromLevelNumber + ".txt")) {
                PriveLio.Platform.SystemAlert("error", folderPath + fromLevelNumber + ".txt 파일이 존재하지 않습니다.", "확인", null, (isok) => {
                });
                return;
            }

            string txtData = File.ReadAllText(folderPath + fromLevelNumber + ".txt");

            Data.Level level = JsonReader.Deserialize<Data.Level>(txtData);
            level.num = toLevelNumber - 1;

            string outData = JsonWriter.Serialize(level);
            File.WriteAllText(folderPath +  toLevelNumber + ".txt", outData);
        }
    }

    /// <summary>
    /// Removes the current level by moving every later level down one number and deleting the last
    /// file. Example: last = 5, current = 2 copies 3→2, 4→3, 5→4 and deletes 5.txt. Nothing happens
    /// when GetLastNumber returns -1.
    /// </summary>
    public void DeleteLevel() {
        string postfix = "";
        if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
            postfix = DataContainer<Data.Root>.GetPostfix() + "/";
        }
        string folderPath = "Assets/Data/text/" + postfix + "split/";

        int lastNumber = GetLastNumber();
        if (lastNumber != -1) {
            // Copies go upward from the deleted slot, so each source is read before it is
            // overwritten. The num fields inside the moved files are kept as they were.
            for (int i = conditions.levelNumber; i < lastNumber; i++) {
                string path = folderPath + i + ".txt";
                File.Copy(folderPath + (i + 1) + ".txt", path, true);
            }
            string lastPath = "Assets/Data/text/" + postfix + "split/" + lastNumber + ".txt";
            File.Delete(lastPath);
        }
    }

    /// <summary>
    /// Builds a new Data.Level from the panel settings and the current board. It is the inverse of
    /// LoadLevel, so a field added to one usually needs adding to the other.
    /// </summary>
    private Data.Level GetLevel() {
        Data.Level saveLevel = new Data.Level();

        saveLevel.isSpinner = conditions.isSpinner;

        saveLevel.boardCondition.moveCount = conditions.move;
        saveLevel.boardCondition.color = new int[conditions.color.Length];

        // Only the CollectRubberDuck mode keeps a duck count. LoadLevel uses a positive count to
        // pick that mode on the next load, so storing 0 here keeps the mode round-trip consistent.
        if (conditions.clearType == EditClearType.CollectRubberDuck) {
            saveLevel.rubberDuckCount = conditions.rubberDuckCount;
        } else {
            saveLevel.rubberDuckCount = 0;
        }
        
        for (int i = 0; i < conditions.color.Length; i++) {
            saveLevel.boardCondition.color[i] = (int)conditions.color[i];
        }
        saveLevel.boardCondition.startColor = new int[conditions.fixedBubble.Length];
        for (int i = 0; i < conditions.fixedBubble.Length; i++) {
            saveLevel.boardCondition.startColor[i] = (int)conditions.fixedBubble[i];
        }

        // The panel's array is stored, not copied, so Save's change to starScore[0] is seen in
        // conditions.starCount as well.
        saveLevel.boardCondition.starScore = conditions.starCount;

        saveLevel.bubbles = editCtrl.GetBubbles();
        saveLevel.covers = editCtrl.GetCovers();
        saveLevel.creators = editCtrl.GetCreators();

        return saveLevel;
    }

    /// <summary>
    /// Runs every check and shows one alert per failed check instead of stopping at the first, then
    /// returns false if any failed. The mode checks read conditions.clearType, so the panel and
    /// saveLevel must agree.
    /// </summary>
    private bool IsValidLevel(Data.Level saveLevel) {
        bool isValid = true;

        int rubberDuckCount = 0;
        List<int> colors = new List<int>();

        for (int i = 0; i < saveLevel.bubbles.Length; i++) {
            if (saveLevel.bubbles[i].t == (int)BubbleType.RubberDuck) {
                rubberDuckCount++;
            }
            
            // Random-colour bubbles are left out because they take their colour from the
            // configured list at play time.
            if (saveLevel.bubbles[i].t == (int)BubbleType.NORMAL && saveLevel.bubbles[i].c != (int)BubbleColor.RANDOM) {
                // Colour values above 9 are read through their tens digit and smaller ones as they
                // are. Example: 23 counts as 2, and 4 counts as 4.
                if (saveLevel.bubbles[i].c > 9) {
                    if (!colors.Contains(saveLevel.bubbles[i].c / 10)) {
                        colors.Add(saveLevel.bubbles[i].c / 10);
                    }
                } else {
                    if (!colors.Contains(saveLevel.bubbles[i].c % 10)) {
                        colors.Add(saveLevel.bubbles[i].c % 10);
                    }
                }
            }

            // Rubber ducks and both ghost types add their colour value unchanged, without the
            // tens-digit step.
            if (saveLevel.bubbles[i].t == (int)BubbleType.RubberDuck || saveLevel.bubbles[i].t == (int)BubbleType.GHOST_ENABLE || saveLevel.bubbles[i].t == (int)BubbleType.GHOST_DISABLE) {
                if (saveLevel.bubbles[i].c != (int)BubbleColor.RANDOM) {
                    if (!colors.Contains(saveLevel.bubbles[i].c)) {
                        colors.Add(saveLevel.bubbles[i].c);
                    }
                }
            }
        }
        // An empty board fails validation but the remaining checks still run.
        if (saveLevel.bubbles.Length == 0) {
            Platform.SystemAlert("보드", "보드에 버블이 존재하지 않음.", "확인", null, (isok) => {
            });
           isValid = false;
        }

        List<int> boardColors = new List<int>();
        // Stops at the first repeated colour, so a list such as 1, 2, 1, 2 raises only one alert.
        for (int i = 0; i < saveLevel.boardCondition.color.Length; i++) {
            int index = boardColors.FindIndex(item => item == saveLevel.boardCondition.color[i]);
            if (index < 0) {
                boardColors.Add(saveLevel.boardCondition.color[i]);
            } else {
                Platform.SystemAlert("컬러 중복", "설정에 컬러값 중복.", "확인", null, (isok) => {
                });
                isValid = false;
                break;
            }
        }

        // Example: the board uses red, green and blue while the settings list two colours, so 3 >
        // 2 fails. The loop below then also reports each used colour missing from the list.
        if (colors.Count > saveLevel.boardCondition.color.Length) {
            Platform.SystemAlert("색상지정오류", string.Format("보드에 컬러종류가 {0}개 존재하고, 설정에는 {1}개로 되어있다.", colors.Count, saveLevel.boardCondition.color.Length), "확인", null, (isok) => {
            });
            isValid = false;
        }

        for (int i = 0; i < colors.Count; i++) {
            if (Array.FindIndex(saveLevel.boardCondition.color, item => item == colors[i]) < 0) {
                Platform.SystemAlert("존재하지 않음", string.Format("보드에 {0} 컬러가 존재.", (BubbleColor)colors[i]), "확인", null, (isok) => {
                });
                isValid = false;
            }
        }
        
        // Spinner levels may hold no ducks. Collect mode needs the board count to match the
        // setting exactly, and any other mode may hold none. Example: Collect mode with a setting
        // of 3 and 2 ducks on the board fails.
        if (saveLevel.isSpinner) {
            if (rubberDuckCount > 0) {
                Platform.SystemAlert("Spinner", string.Format("{0}개의 러버덕이 존재한다.", rubberDuckCount), "확인", null, (isok) => {
                });
                isValid = false;
            }
        } else {
            if (conditions.clearType == EditClearType.CollectRubberDuck) {
                if (rubberDuckCount != saveLevel.rubberDuckCount) {
                    Platform.SystemAlert("Collect Rubber Duck", string.Format("보드에는 {0}개의 러버덕이 있지만, 클리어조건에는 {1}개로 되어있다.", rubberDuckCount, saveLevel.rubberDuckCount), "확인", null, (isok) => {
                    });
                    isValid = false;
                }
            } else {
                if (rubberDuckCount > 0) {
                    Platform.SystemAlert("All Burst", string.Format("{0}개의 러버덕이 존재한다.", rubberDuckCount), "확인", null, (isok) => {
                    });
                    isValid = false;
                }
            }
        }

        return isValid;
    }

    /// <summary>
    /// Passes the flag straight to the editor; conditions.isSpinner itself is updated elsewhere.
    /// </summary>
    public void OnSetSpinner(bool isSpinner) {
        editCtrl.SetSpinnerBoard(isSpinner);
    }

    /// <summary>
    /// Each shape clears the board and then draws that shape at conditions.shapeSize. CUSTOM
    /// changes nothing, so the current board stays.
    /// </summary>
    private void OnMakeBoard() {
        switch (conditions.shape) {
            case BOARD_SHAPE.HEXAGON:
                MakeHexagon();
                break;
            case BOARD_SHAPE.TRIANGLE:
                MakeTriangle();
                break;
            case BOARD_SHAPE.STAR:
                MakeStar();
                break;
            case BOARD_SHAPE.CIRCLE:
                MakeCircle();
                break;
            case BOARD_SHAPE.DIAMOND:
                MakeDiamond();
                break;
            case BOARD_SHAPE.PARALLELOGRAM:
                MakeParallelogram();
                break;
            case BOARD_SHAPE.RECTANGLE:
                MakeRectangle();
                break;
            case BOARD_SHAPE.CUSTOM:
                break;
        }
    }

    private void MakeHexagon() {
        editCtrl.Init();
        editCtrl.MakeHexagon(conditions.shapeSize);
    }

    private void MakeTriangle() {
        editCtrl.Init();
        editCtrl.MakeTriangle(conditions.shapeSize);
    }

    private void MakeStar() {
        editCtrl.Init();
        editCtrl.MakeStar(conditions.shapeSize);
    }

    private void MakeCircle() {
        editCtrl.Init();
        editCtrl.MakeCircle(conditions.shapeSize);
    }

    private void MakeDiamond() {
        editCtrl.Init();
        editCtrl.MakeDiamond(conditions.shapeSize);
    }

    private void MakeParallelogram() {
        editCtrl.Init();
        editCtrl.MakeParallelogram(conditions.shapeSize);
    }

    private void MakeRectangle() {
        editCtrl.Init();
        editCtrl.MakeRectangle(conditions.shapeSize);
    }

    /// <summary>
    /// Lists 1-based indices of package levels whose starScore does not hold exactly three positive
    /// values. A level with an empty starScore array is never listed, because the inner loop does
    /// not run for it. The package is the text that conditions.packageTextName names in the data set's folder.
    /// </summary>
    private void OnClickStarCheck() {
        // Reads a whole package array of levels rather than a single split file.
        editPackage = new Data.Package { levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/" + DataContainer<Data.Root>.GetPostfix() + "/" + conditions.packageTextName + ".txt")) };
        string notValidLevel = "";
        for (int i = 0; i < editPackage.levels.Length; i++) {
            for (int j = 0; j < editPackage.levels[i].boardCondition.starScore.Length; j++) {
                if (editPackage.levels[i].boardCondition.starScore.Length != 3 || editPackage.levels[i].boardCondition.starScore[j] <= 0) {
                    notValidLevel += (i + 1) + ", ";
                    break;
                }
            }
        }

        // The indices are joined with ", " including one after the last, and the list is only
        // logged; no alert is shown.
        Debug.Log("NotValid Level : " + notValidLevel);
    }

    /// <summary>
    /// Each colour brush sets both colour and type to a normal bubble and then refreshes the
    /// preview. This keeps a colour chosen after a special type from keeping that type.
    /// </summary>
    private void OnClickRamdomColor() {
        editCtrl.currentBubble.c = (int)BubbleColor.RANDOM;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickRed() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickGreen() {
        editCtrl.currentBubble.c = (int)BubbleColor.GREEN;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickBlue() {
        editCtrl.currentBubble.c = (int)BubbleColor.BLUE;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickYellow() {
        editCtrl.currentBubble.c = (int)BubbleColor.YELLOW;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickPurple() {
        editCtrl.currentBubble.c = (int)BubbleColor.PURPLE;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickOrange() {
        editCtrl.currentBubble.c = (int)BubbleColor.ORANGE;
        editCtrl.currentBubble.t = (int)BubbleType.NORMAL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Sets both fields, so the brush becomes a random-colour fusion whatever was chosen before.
    /// </summary>
    private void OnClickRandomFusion() {
        editCtrl.currentBubble.c = (int)BubbleColor.RANDOM;
        editCtrl.currentBubble.t = (int)BubbleType.RANDOM_FUSION;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }
    
    /// <summary>
    /// Only the type changes here; the brush keeps its last colour, which lets a ghost be placed in
    /// any colour picked just before.
    /// </summary>
    private void OnClickGhostEnable() {
        editCtrl.currentBubble.t = (int)BubbleType.GHOST_ENABLE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }
    
    private void OnClickGhostDisable() {
        editCtrl.currentBubble.t = (int)BubbleType.GHOST_DISABLE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Special types that set a colour reset it to a fixed value so the preview has a colour to
    /// show; the Wood handlers differ from each other only in that colour.
    /// </summary>
    private void OnClickBomb() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.BOMB;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickLightning() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.LIGHTNING;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickLego() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.LEGO;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickCopy() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.COPY;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickSpike() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.SPIKE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickMorph() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.MORPH;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickRainbow() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.RAINBOW;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickCloud() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.CLOUD;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickSpikeEnable() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.SPIKE_ENABLE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickSpikeDisable() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.SPIKE_DISABLE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWood1() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.WOOD;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWood2() {
        editCtrl.currentBubble.c = (int)BubbleColor.GREEN;
        editCtrl.currentBubble.t = (int)BubbleType.WOOD;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWood3() {
        editCtrl.currentBubble.c = (int)BubbleColor.BLUE;
        editCtrl.currentBubble.t = (int)BubbleType.WOOD;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Plus, Minus, Paint, Honey, the water types, Rope, Wing, Bee and Ladybird change only the
    /// type and keep the current colour, like the ghost brushes.
    /// </summary>
    private void OnClickPlus() {
        editCtrl.currentBubble.t = (int)BubbleType.PLUS;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickMinus() {
        editCtrl.currentBubble.t = (int)BubbleType.MINUS;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickPaint() {
        editCtrl.currentBubble.t = (int)BubbleType.PAINT;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickHoney() {
        editCtrl.currentBubble.t = (int)BubbleType.HONEY;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWaterBomb() {
        editCtrl.currentBubble.t = (int)BubbleType.WATERBOMB;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWaterballoon() {
        editCtrl.currentBubble.t = (int)BubbleType.WATERBALLOON;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickBeachball() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.BEACHBALL;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickPinata() {
        editCtrl.currentBubble.c = (int)BubbleColor.GREEN;
        editCtrl.currentBubble.t = (int)BubbleType.PINATA;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickRope() {
        editCtrl.currentBubble.t = (int)BubbleType.ROPE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickFrogOpen() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.FROG_OPEN;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickFrogClose() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.FROG_CLOSE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickLeaves() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.LEAVES;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickWing() {
        editCtrl.currentBubble.t = (int)BubbleType.WING;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickPlusTurn() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.PLUS_TURN;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickMinusTurn() {
        editCtrl.currentBubble.c = (int)BubbleColor.RED;
        editCtrl.currentBubble.t = (int)BubbleType.MINUS_TURN;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickBee() {
        editCtrl.currentBubble.t = (int)BubbleType.BEE;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    private void OnClickLadybird() {
        editCtrl.currentBubble.t = (int)BubbleType.LADYBIRD;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Duck brushes are allowed only in Collect mode, matching the check in IsValidLevel that
    /// rejects ducks in the other modes.
    /// </summary>
    private void OnClickRubberDuck() {
        if (conditions.clearType != EditClearType.CollectRubberDuck) {
            Platform.SystemAlert("Collect Rubber Duck", "Clear Type이 Collect Rubber Duck인 경우에만 사용할 수 있습니다.", "확인", null, (isok) => {
            });
            return;
        }
        // The duck keeps the brush's current colour, so the colour must be picked before this
        // button.
        if (editCtrl.currentBubble.c == (int)BubbleColor.ORANGE) {
            Platform.SystemAlert("RubberDuck Color 오류", "오렌지 칼라는 쓸 수 없습니다.", "확인", null, (isok) => {
            });
            return;
        }

        editCtrl.currentBubble.t = (int)BubbleType.RubberDuck;
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Playtesting saves as an update first, so an invalid board never reaches the play scene. The
    /// level handed over is the one just re-read from disk, not the in-memory board.
    /// </summary>
    private void OnClickPlay() {
        if (Save("update")) {
            LoadFile(conditions.levelNumber);
            LoadLevel();

            DataContainer<Data.Root>.Data.currentLevel = level;

            // isEdit and addMoveCount are read by the play scene; 0 adds no extra moves.
            Dictionary<string, object> param = new Dictionary<string, object> { { "isEdit", true }, { "addMoveCount", 0 } };
            Scene.ChangeTo("PlayScene", param);
        }
    }

    /// <summary>
    /// Clears the whole board and refreshes the preview; the panel settings and files are left
    /// unchanged.
    /// </summary>
    private void OnClickClear() {
        editCtrl.Init();
        currentBubble.SetData(editCtrl.currentBubble, BubbleState.Stay);
    }

    /// <summary>
    /// Writes one CSV row per level across all episode packages of the current data set. The
    /// confirm alert's callback is empty, so the export below runs without waiting for an answer.
    /// </summary>
    private void OnMakeLevelInfo() {
        Platform.SystemAlert("확인", "Build/UpdateBinary후 사용이 맞습니까?", "확인", "취소", (isOk) => {
        });
        
        // The header names 7 fixed columns and then 21 bubble columns. GetBubbleInfo fills 20 of
        // them from its preset keys in the same order, and the last covers any other types.
        string csv = "Episode Num,Level Num,mode,move,color,bubble,bubble row,기본버블,러버덕,물폭탄,스피너,복제버블,비치공,레고,로프,가시버블,퓨전버블,꿀,턴가시버블,변신버블,두꺼비,나뭇잎,날개,플러스&마이너스버블,벌,피냐타,무당벌레,기타버블\n";
        string postfix = "";
        if (!String.IsNullOrEmpty(DataContainer<Data.Root>.GetPostfix())) {
            postfix = DataContainer<Data.Root>.GetPostfix() + "/";
        }
        int num = 1;
        // packages.txt is read only for its length: episode i's levels come from
        // Episode{i}_package.txt for i = 1 up to that count.
        Data.Package[] packages = JsonReader.Deserialize<Data.Package[]>(File.ReadAllText(String.Format("Assets/Data/text/{0}packages.txt", postfix)));
        // Episodes are numbered from 1 here, and num counts levels across all episodes, so the
        // second episode's first level follows the last level of the first.
        for (int i = 1, max = packages.Length; i <= max; i++) {
            Data.Level[] levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText(String.Format("Assets/Data/text/{0}Episode{1}_package.txt", postfix, i)));
            for (int j = 0; j < levels.Length; j++) {
                // bubble row is the last bubble's y + 1. That equals the row count only when the
                // bubble array ends with a bubble on the deepest row, and an empty array makes the
                // index throw.
                csv += i + "," + num + "," + GetMode(levels[j]) + "," + levels[j].boardCondition.moveCount + "," + levels[j].boardCondition.color.Length + "," + levels[j].bubbles.Length + "," + (levels[j].bubbles[levels[j].bubbles.Length - 1].y + 1) + "," + GetBubbleInfo(levels[j]) + "\n";
                num++;
            }
        }

        // The output goes beside the Assets folder, in LevelInfo/LevelInfo plus the postfix .csv.
        // The folder is created if missing and any old file is overwritten.
        string folderPath = Application.dataPath + "/../LevelInfo/";
        string outPath = folderPath + "LevelInfo" + DataContainer<Data.Root>.GetPostfix() + ".csv";
        if (!Directory.Exists(folderPath))
        {
            Directory.CreateDirectory(folderPath);
        }
        StreamWriter sw = new StreamWriter(outPath);
        sw.Write(csv);
        sw.Close();
        
        Debug.Log("outPath : " + outPath);
    }

    /// <summary>
    /// Counts bubbles, covers and creators by type and returns them as a comma-separated string
    /// matching the CSV columns. Some related types share one count, and types outside the preset
    /// list are added as labelled entries at the end.
    /// </summary>
    private string GetBubbleInfo(Data.Level level) {
        string str = "";

        // The 20 keys are added in the order of the header's named bubble columns; the output loop
        // relies on that insertion order to line values up with the header.
        Dictionary<int, int> data = new Dictionary<int, int>() {
                { (int)BubbleType.NORMAL, 0 },
                { (int)BubbleType.RubberDuck, 0 },
                { (int)BubbleType.WATERBOMB, 0 },
                { (int)BubbleType.COLD_WATERBOMB, 0 },
                { (int)BubbleType.COPY, 0 },
                { (int)BubbleType.BEACHBALL, 0 },
                { (int)BubbleType.LEGO, 0 },
                { (int)BubbleType.ROPE, 0 },
                { (int)BubbleType.SPIKE, 0 },
                { (int)BubbleType.RANDOM_FUSION, 0 },
                { (int)BubbleType.HONEY, 0 },
                { (int)BubbleType.SPIKE_ENABLE, 0 },
                { (int)BubbleType.MORPH, 0 },
                { (int)BubbleType.FROG_OPEN, 0 },
                { (int)BubbleType.LEAVES, 0 },
                { (int)BubbleType.WING, 0 },
                { (int)BubbleType.PLUS_TURN, 0 },
                { (int)BubbleType.BEE, 0 },
                { (int)BubbleType.PINATA, 0 },
                { (int)BubbleType.LADYBIRD, 0 }};

        // Disabled spikes count with enabled spikes and minus turns with plus turns, so each pair
        // fills one column.
        for (int i = 0, max = level.bubbles.Length; i < max; i++) {
            if (level.bubbles[i].t == (int)BubbleType.SPIKE_DISABLE) {
                data[(int)BubbleType.SPIKE_ENABLE]++;
            } else if (level.bubbles[i].t == (int)BubbleType.MINUS_TURN) {
                data[(int)BubbleType.PLUS_TURN]++;
            } else if (level.bubbles[i].t == (int)BubbleType.NORMAL) {
                // A normal bubble with a non-random colour above 9 counts as a fusion bubble.
                // Example: colour 23 adds to the fusion column and colour 3 to the normal column.
                if (level.bubbles[i].c != (int)BubbleColor.RANDOM && level.bubbles[i].c > 9) {
                    data[(int)BubbleType.RANDOM_FUSION]++; 
                } else {
                    data[(int)BubbleType.NORMAL]++; 
                }
            } else {
                // An unlisted type logs a warning and gets a new key. Since the key goes after the
                // 20 presets, it is printed in the labelled format.
                if (!data.ContainsKey(level.bubbles[i].t)) {
                    Debug.LogWarning("추가하세요 : " + (BubbleType)level.bubbles[i].t);
                    data.Add(level.bubbles[i].t, 0);
                }
                data[level.bubbles[i].t]++;    
            }
        }

        // Covers and creators may be null in stored levels, while bubbles are assumed present.
        if (level.covers != null) {
            for (int i = 0, max = level.covers.Length; i < max; i++) {
                if (level.covers[i].t == (int)BubbleType.FROG_CLOSE) {
                    data[(int)BubbleType.FROG_OPEN]++;
                } else {
                    if (!data.ContainsKey(level.covers[i].t)) {
                        Debug.LogWarning("추가하세요 : " + (BubbleType)level.covers[i].t);
                        data.Add(level.covers[i].t, 0);
                    }
                    data[level.covers[i].t]++;
                }
            }
        }
        // Creators have no merged pairs, so each creator type is counted under its own key.
        if (level.creators != null) {
            for (int i = 0, max = level.creators.Length; i < max; i++) {
                if (!data.ContainsKey(level.creators[i].t)) {
                    Debug.LogWarning("추가하세요 : " + (BubbleType)level.creators[i].t);
                    data.Add(level.creators[i].t, 0);
                }
                data[level.creators[i].t]++;
            }
        }
        List<int> keys = new List<int>(data.Keys);
        for (int i = 0, max = keys.Count; i < max; i++) {
            // The first 20 entries print the bare count; later ones print as Type:count/. Example:
            // one extra BOMB key with 3 gives ...,0,BOMB:3/ with no trailing comma.
            str += i >= 20 ? (BubbleType)keys[i] + ":" + data[keys[i]] + "/" : "" + data[keys[i]];

            if (i < max - 1) {
                str += ",";
            }
        }
        return str;
    }

    /// <summary>
    /// Uses the same order as LoadLevel's clear type: spinner wins over a duck count, and a level
    /// with neither is "all clear".
    /// </summary>
    private string GetMode(Data.Level level) {
        if (level.isSpinner) {
            return "spinner";
        }
        if (level.rubberDuckCount > 0) {
            return "collect";
        }
        return "all clear";
    }

    /// <summary>
    /// Looks for the value 5 in the level's colour list; Porting uses it to decide whether a level
    /// needs recolouring.
    /// </summary>
    private bool IsOrangeColor(int[] colors) {
        for (int i = 0; i < colors.Length; i++) {
            if (colors[i] == 5) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks a replacement colour from 0 to 4 that the level does not already use, so replacing 5
    /// adds no duplicate. It expects at least one of 0 to 4 to be free.
    /// </summary>
    private int ChangeColor(int[] colors) {
        List<int> normalList = new List<int>(new int[] { 0, 1, 2, 3, 4 } );

        for (int i = 0; i < colors.Length; i++) {
            if (normalList.Contains(colors[i])) {
                normalList.Remove(colors[i]);
            }
        }

        // Example: colours 0, 1, 5 leave 2, 3, 4 free, so 2 is returned; colours 2, 5 leave 0, 1,
        // 3, 4, and one of those is chosen at random.
        if (normalList.Contains(2)) {// 파랑색 우선 해결
            return 2;
        }
        return normalList[UnityEngine.Random.Range(0, normalList.Count)];
    }

    /// <summary>
    /// Flattens Episode1 to Episode38 from folder B, replaces colour 5 in each affected level with
    /// one replacement per level, and writes the levels back as new episode packages. The first
    /// episode gets 10 levels and each later one 20, with any remainder in the last.
    /// </summary>
    private void Porting() {
        List<Data.Level> oldLevels = new List<Data.Level>();
        for (int i = 1; i <= 38; i++) {
            Data.Level[] levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/B/Episode" + i + "_package.txt"));
            for (int j = 0; j < levels.Length; j++) {
                oldLevels.Add(levels[j]);
            }
        }

        List<Data.Level> newLevels = new List<Data.Level>();
        int num = 1;
        int max = 10;
        for (int i = 0, max2 = oldLevels.Count; i < max2; i++) {
            // The same newColor is used for the board bubbles, startColor and the colour list, so
            // the three stay consistent within one level.
            if (IsOrangeColor(oldLevels[i].boardCondition.color)) {
                int newColor = ChangeColor(oldLevels[i].boardCondition.color);
                for (int j = 0; j < oldLevels[i].bubbles.Length; j++) {
                    if (oldLevels[i].bubbles[j].c == 5) {
                        oldLevels[i].bubbles[j].c = newColor;
                    }
                }
                for (int j = 0; j < oldLevels[i].boardCondition.startColor.Length; j++) {
                    if (oldLevels[i].boardCondition.startColor[j] == 5) {
                        oldLevels[i].boardCondition.startColor[j] = newColor;
                    }
                }
                for (int j = 0; j < oldLevels[i].boardCondition.color.Length; j++) {
                    if (oldLevels[i].boardCondition.color[j] == 5) {
                        oldLevels[i].boardCondition.color[j] = newColor;
                    }
                }
            }
            // num restarts at 0 in each output episode because newLevels is emptied after every
            // write.
            oldLevels[i].num = newLevels.Count;

            newLevels.Add(oldLevels[i]);

            // Episodes close at indices 9, 29, 49 and so on, because max starts at 10 and grows by
            // 20. Example: 75 levels give files 1 to 4 holding 10, 20, 20 and 20 levels, and file
            // 5 holding the last 5.
            if (i == max - 1 || i == oldLevels.Count - 1) {
                string strData = JsonWriter.Serialize(newLevels);
                Debug.Log(num + " -- " + max + " --  " + newLevels.Count + " write : Assets/Data/text/B/Episode"+num+"_package.txt");
                File.WriteAllText("Assets/Data/text/B/Episode" + num + "_package.txt", strData);
                // Episode files are written from 1 upward and overwrite the B episodes just read,
                // so running it twice converts already converted data.
                max += 20;
                num++;
                newLevels = new List<Data.Level>();
            }
        }
    }

    /// <summary>
    /// Maps a stored cover code t to a BubbleType value; s chooses between the two frog types for
    /// one code. Codes 14 and 19 give 0 without a log, and any unlisted code gives 0 and logs the
    /// level number and code.
    /// </summary>
    private int ChangeCoverType(int level, int t, int s) {
        int type = 0;
        switch (t) {
            case 16:
                type = (int)BubbleType.ROPE;
            break;
            case 8:
                type = (int)BubbleType.WING;
            break;
            case 4:
                type = (int)BubbleType.LEAVES;
            break;
            case 27:
                type = (s == 0 ? (int)BubbleType.FROG_CLOSE : (int)BubbleType.FROG_OPEN);
            break;
            case 34:
                type = (int)BubbleType.HONEY;
            break;
            case 14:
            break;
            case 19:
            break;
            default:
                Debug.Log("level : " + level + " t : " + t);
            break;
        }

        return type;
    }

    /// <summary>
    /// After confirmation, creates 30 random levels for each single pattern and each unordered pair
    /// of patterns. With four names that is 4 single and 6 pair files, which
    /// OnGetRandomGeneratorLevel later reads.
    /// </summary>
    private void OnGenerator() {
        Platform.SystemAlert("경고", "패턴별 패키지를 다시 생성할까요?", "생성", "취소", (ok) => {
            if (ok) {
                // j starts at i, so each pair appears once, hexa_quad but not quad_hexa, and i ==
                // j gives the single-pattern file.
                for (int i = 0; i < patternNames.Length; i++) {
                    for (int j = i; j < patternNames.Length; j++) {
                        List<Data.Level> data = new List<Data.Level>();

                        List<Data.Level> levels = new List<Data.Level>();

                        List<Data.Level> auto = new List<Data.Level>();
            
                        auto = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/pattern_" + patternNames[i] + "_package.txt")).ToList();
                        levels.AddRange(auto);
                        if (i != j) {
                            auto = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/pattern_" + patternNames[j] + "_package.txt")).ToList();
                            levels.AddRange(auto);
                        }
                        // Each of the 30 levels draws its patterns from the combined list, so a
                        // pair file mixes shapes from both patterns.
                        for (int k = 1; k <= 30; k++) {
                            data.Add(GetPatternLevel(levels));
                        }

                        string strData = JsonWriter.Serialize(data);
                        
                        if (i == j) {
                            Debug.Log("write : Assets/Data/text/generator_" + patternNames[i] + "_package.txt");
                            File.WriteAllText("Assets/Data/text/generator_" + patternNames[i] + "_package.txt", strData);
                        } else {
                            Debug.Log("write : Assets/Data/text/generator_" + patternNames[i] + "_" + patternNames[j] + "_package.txt");
                            File.WriteAllText("Assets/Data/text/generator_" + patternNames[i] + "_" + patternNames[j] + "_package.txt", strData);
                        }
                    }
                }
            }
        });
    }

    /// <summary>
    /// Builds a random board by stacking 4 to 6 randomly chosen pattern boards top to bottom. Only
    /// the pattern's x positions and row breaks are kept, and every bubble becomes a random-colour
    /// normal bubble. The pattern list must not be empty.
    /// </summary>
    private Data.Level GetPatternLevel(List<Data.Level> pattern) {
        int patternCount = pattern.Count;
        List<Data.Bubble> bubbles = new List<Data.Bubble>();
        List<Data.Bubble> covers = new List<Data.Bubble>();
        List<Data.Bubble> creators = new List<Data.Bubble>();
        List<int> colors = new List<int>();
        int[] rubberDucks = new int[1];
        int[] starCount = new int[3] { 2000, 4000, 6000 };

        int rowCount = 0;
        bubbles = new List<Data.Bubble>();
        Data.Level level = new Data.Level();

        // Random.Range with int arguments excludes the upper bound, so between 4 and 6 patterns
        // are stacked.
        int max = UnityEngine.Random.Range(4, 7);
        for (int i = 0; i < max; i++) {
            // The check runs only before a pattern starts, so the last pattern added can still
            // carry rows past 40.
            if (rowCount > 40) {
                break;
            }
            int y = 0;
            int pidx = UnityEngine.Random.Range(0, patternCount);
            Data.Bubble[] tmpBubbles = pattern[pidx].bubbles;
            for (int j = 0, jmax = tmpBubbles.Length; j < jmax; j++) {
                // These branches align the pattern's first row with the board row parity so
                // pattern row y lands on a board row with the same parity as y. A pattern starting
                // at y = 1 on an even row gets an 11-bubble filler row, and the y step below moves
                // it to the next, odd row.
                if (j == 0 && rowCount % 2 == 0 && tmpBubbles[j].y == 1) { // 한칸 밀기 
                    for (int k = 0; k < 11; k++) {
                        Data.Bubble b = new Data.Bubble();
                        b.x = k;
                        b.y = rowCount;
                        b.c = (int)BubbleColor.RANDOM;
                        b.t = (int)BubbleType.NORMAL;
                        bubbles.Add(b);
                    }
                } else if (j == 0 && rowCount % 2 == 1 && tmpBubbles[j].y == 0) { // 한칸 당기기
                    for (int k = 0; k < 10; k++) {
                        Data.Bubble b = new Data.Bubble();
                        b.x = k;
                        b.y = rowCount;
                        b.c = (int)BubbleColor.RANDOM;
                        b.t = (int)BubbleType.NORMAL;
                        bubbles.Add(b);
                    }
                    rowCount++;
                } else if (j == 0 && rowCount % 2 == 1 && tmpBubbles[j].y == 1) {
                    rowCount--;
                }

                // Any rise in y moves down exactly one board row, whatever the size of the rise,
                // so rows missing from a pattern collapse. Example: pattern rows 0, 1, 3 land on
                // three consecutive board rows.
                if (y < tmpBubbles[j].y) {
                    y = tmpBubbles[j].y;
                    rowCount++;
                }

                Data.Bubble bb = new Data.Bubble();
                bb.x = tmpBubbles[j].x;
                bb.y = rowCount;
                bb.c = (int)BubbleColor.RANDOM;
                bb.t = (int)BubbleType.NORMAL;
                bubbles.Add(bb);
            }
            // After a pattern, rowCount moves past its last row, so the next pattern starts on a
            // fresh row directly below.
            rowCount++;
        }

        level.bubbles = bubbles.ToArray();
        level.covers = covers.ToArray();
        level.creators = creators.ToArray();
        // colour gets a one-element array holding 0, startColor stays empty, and the star scores
        // are fixed at 2000, 4000 and 6000, whatever the board.
        level.boardCondition.color = rubberDucks;
        level.boardCondition.startColor = colors.ToArray();
        level.boardCondition.starScore = starCount;
        return level;
    }

    /// <summary>
    /// Builds one random board from all four pattern packages together and shows it. Nothing is
    /// saved until one of the save actions runs.
    /// </summary>
    private void OnRandomGenerator() {
        List<Data.Level> patternTotal = new List<Data.Level>();
        
        List<Data.Level> levels = new List<Data.Level>();
        for (int i = 0; i < patternNames.Length; i++) {
            levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/pattern_" + patternNames[i] + "_package.txt")).ToList();
            patternTotal.AddRange(levels);
        }

        level = GetPatternLevel(patternTotal);
        LoadLevel();
    }

    /// <summary>
    /// Cache keyed by pattern name for single files and name_name for pairs.
    /// OnGetRandomGeneratorLevel fills it once and does not reload it, even after OnGenerator
    /// rewrites the files.
    /// </summary>
    private Dictionary<string, List<Data.Level>> generatorLevel = new Dictionary<string, List<Data.Level>>();

    /// <summary>
    /// Both generator actions and the cache keys use these names in this order, so the pair key
    /// order follows the array order.
    /// </summary>
    private string[] patternNames = new string[] { "hexa", "quad", "tri", "ver" };

    /// <summary>
    /// Sized from DataSetLoader when the object is created and filled in OnEnterScene;
    /// OnClickDataSet cycles through it.
    /// </summary>
    private string[] dataSetNames = new string[DataSetLoader.dataSetNames.Length + 1];

    /// <summary>
    /// Loads a random stored generator level for the package selected in the panel. The generator
    /// files must exist, so OnGenerator has to have run at least once.
    /// </summary>
    private void OnGetRandomGeneratorLevel() {
        if (generatorLevel.Count == 0) {
            generatorLevel = new Dictionary<string, List<Data.Level>>();
            List<Data.Level> levels = new List<Data.Level>();
            for (int i = 0; i < patternNames.Length; i++) {
                for (int j = i; j < patternNames.Length; j++) {
                    if (i == j) {
                        levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/generator_" + patternNames[i] + "_package.txt")).ToList();
                        generatorLevel.Add(patternNames[i], levels);
                    } else {
                        levels = JsonReader.Deserialize<Data.Level[]>(File.ReadAllText("Assets/Data/text/generator_" + patternNames[i] + "_" + patternNames[j] + "_package.txt")).ToList();
                        generatorLevel.Add(patternNames[i] + "_" + patternNames[j], levels);
                    }
                }
            }
        }

        // The selection's name is lowercased to match the cache keys. "all" merges every list; any
        // other name must match a key exactly, or the dictionary lookup throws.
        string packageName = conditions.selectGeneratorPackageName.ToString().ToLower();
        List<Data.Level> selectedLevels = new List<Data.Level>();
        if (packageName.Equals("all")) {
            foreach (string key in generatorLevel.Keys) {
                selectedLevels.AddRange(generatorLevel[key]);
            }
        } else {
            selectedLevels = generatorLevel[packageName];
        }
        
        // Example: picking "all" with 10 files of 30 levels gives 300 candidates. The chosen
        // cached object becomes level directly, without a copy.
        int count = selectedLevels.Count;
        if (count > 0) {
            level = selectedLevels[UnityEngine.Random.Range(0, count)];
            LoadLevel();
        } else {
            Platform.SystemAlert("Generator 레벨이 없습니다.", "Generator 버튼부터 누르세요.", "확인", null, (isok) => {
            });
        }
    }

    /// <summary>
    /// Returns false for the listed type codes and for any code above 31, and true for all others.
    /// </summary>
    private bool HasColor(int t) {
        bool result = true;
        switch(t) {
            case 3:
            case 5:
            case 21:
            case 15:
            case 7:
            case 25:
            case 26:
            case 31:
                result = false;
            break;
            default:
                if (t > 31) {
                    result = false;
                }
            break;
        }
        return result;
    }

    /// <summary>
    /// Maps stored type codes to this project's type values. Codes 0 and 14 give 0 without a log;
    /// any other unlisted code gives 10 and logs the level number and code.
    /// </summary>
    private int ChangeType(int level, int t) {
        int type = 0;
        switch (t) {
            case 3:
                type = 1;
            break;
            case 5:
                type = (int)BubbleType.WATERBOMB;
            break;
            case 21:
                type = 10;
            break;
            case 15:
                type = 2; // (int)BubbleType.COPY;
            break;
            case 7:
                type = (int)BubbleType.LIGHTNING;
            break;
            case 25:
                type = 10;
            break;
            case 26:
                type = 10;
            break;
            case 31:
                type = (int)BubbleType.RANDOM_FUSION;
            break;
            case 6:
                type = (int)BubbleType.PLUS;
            break;
            case 0:
            break;
            case 14:
            break;
            default:
                type = 10;
                Debug.Log("level : " + level + " t : " + t);
            break;
        }

        return type;
    }

    /// <summary>
    /// Steps to the next data set in dataSetNames, wrapping to the first. The data is then reloaded
    /// and the current level number is re-read from the new set's folder.
    /// </summary>
    private void OnClickDataSet() {
        // A postfix missing from the list gives -1, which the increment turns into 0. Example:
        // with MASTER, A, B, the current A moves to B, B wraps to MASTER, and an unknown name goes
        // to MASTER.
        int index = Array.IndexOf(dataSetNames, DataContainer<Data.Root>.GetPostfix());
        index++;
        if (index == dataSetNames.Length) {
            index = 0;
        }
        DataContainer<Data.Root>.SetPostfix(dataSetNames[index]);
        DataContainer<Data.Root>.Reload();

        dataSet.text = "DataSet : " + DataContainer<Data.Root>.GetPostfix();

        // The same level number is loaded from the new set's folder and handed to the shared data
        // as currentLevel. If that file does not exist, level becomes null.
        LoadFile(conditions.levelNumber);
        LoadLevel();
        DataContainer<Data.Root>.Data.currentLevel = level;
    }

    /// <summary>
    /// Leaves for the level select scene only after the user confirms.
    /// </summary>
    private void OnEscape() {
        Platform.SystemAlert("경고", "정말로 나가겠습니까?", "네", "아니요", (isOk) => {
            if (isOk) {
                Scene.ChangeTo("LevelScene", null);
            }
        });
    }

    /// <summary>
    /// Returns true only for the eight listed type codes.
    /// </summary>
    private bool IsColorType(int type) {
        bool isColorType = false;

        switch (type) {
            case 0:
            case 11:
            case 13:
            case 20:
            case 21:
            case 60:
            case 61:
            case 62:
                isColorType = true;
                break;
        }
        return isColorType;
    }

    /// <summary>
    /// Splits Episode1 to Episode11 of folder D into one file per level in D/split, numbered from 1
    /// straight across episodes. Example: if episode 1 holds 20 levels, episode 2's first level is
    /// written as 21.txt.
    /// </summary>
    private void Split() {
        string episode = "D";
        int episodeHold = 11;
        
        int levelCnt = 1;
        for (int i = 1; i <= episodeHold; i++) {
            string folderPath = "Assets/Data/text/" + episode;
            string txtData = System.IO.File.ReadAllText(folderPath + "/Episode" + i + "_package.txt");
            // Directory creation errors are only logged; the write below still runs and fails if
            // the folder is missing.
            try {
                if (!Directory.Exists(folderPath + "/split")) {
                    Directory.CreateDirectory(folderPath + "/split");
                }
            } catch (System.IO.IOException e) {
                UnityEngine.Debug.Log(e.Message);
            }

            Data.Level[] levels = JsonReader.Deserialize<Data.Level[]>(txtData);
            foreach (Data.Level level in levels) {
                string strData = JsonWriter.Serialize(level);
                
                File.WriteAllText(folderPath + "/split/" + levelCnt + ".txt", strData);
                levelCnt++;
            }
        }
    }

    /// <summary>
    /// Writes the second and third star scores from SetScore into each listed level file of folder
    /// A/split. Each file must hold at least three star values.
    /// </summary>
    private void Score() {
        Dictionary<int, int[]> levels = SetScore();

        string episode = "A";
        List<int> keys = new List<int>(levels.Keys);
        for (int i = 0, max = keys.Count; i < max; i++) {
            Data.Level level = JsonReader.Deserialize<Data.Level>(File.ReadAllText("Assets/Data/text/" + episode + "/split/" + keys[i] + ".txt"));
            level.boardCondition.starScore[1] = levels[keys[i]][0];
            level.boardCondition.starScore[2] = levels[keys[i]][1];
            Debug.Log(keys[i] + " star2 : " + level.boardCondition.starScore[1] + " star3 : " + level.boardCondition.starScore[2]);
             // Keeps star 1 below star 2. Example: level 60's table gives star 2 = 2300, so a
             // stored star 1 of 2500 becomes 1300 and an error is logged.
             if (level.boardCondition.starScore[0] >= level.boardCondition.starScore[1]) {
                Debug.LogError(keys[i] + " 레벨 starScore1이 starScore2보다 크거나 같습니다.");
                level.boardCondition.starScore[0] = level.boardCondition.starScore[1] - 1000;
            }
            string strData = JsonWriter.Serialize(level);
            Debug.Log("write : " + "Assets/Data/text/" + episode + "/split/" + keys[i] + ".txt");
            File.WriteAllText("Assets/Data/text/" + episode + "/split/" + keys[i] + ".txt", strData);
        }
    }

    /// <summary>
    /// Table of level number to star 2 and star 3 scores for levels 1 to 210; Score writes the
    /// first value to starScore[1] and the second to starScore[2].
    /// </summary>
    private Dictionary<int, int[]> SetScore()
    {
        Dictionary<int, int[]> levels = new Dictionary<int, int[]>();
        levels.Add(1, new int[]{4800,9600});
        levels.Add(2, new int[]{6300,12500});
        levels.Add(3, new int[]{5900,11700});
        levels.Add(4, new int[]{6200,12300});
        levels.Add(5, new int[]{4500,9000});
        levels.Add(6, new int[]{5200,10300});
        levels.Add(7, new int[]{6300,12600});
        levels.Add(8, new int[]{6400,12800});
        levels.Add(9, new int[]{8400,16700});
        levels.Add(10, new int[]{3700,7300});
        levels.Add(11, new int[]{6500,12900});
        levels.Add(12, new int[]{5600,11100});
        levels.Add(13, new int[]{6500,13000});
        levels.Add(14, new int[]{5700,11300});
        levels.Add(15, new int[]{7900,15700});
        levels.Add(16, new int[]{7700,15400});
        levels.Add(17, new int[]{4900,9800});
        levels.Add(18, new int[]{6000,12000});
        levels.Add(19, new int[]{8700,17300});
        levels.Add(20, new int[]{3600,7200});
        levels.Add(21, new int[]{6900,13800});
        levels.Add(22, new int[]{6100,12200});
        levels.Add(23, new int[]{9700,19400});
        levels.Add(24, new int[]{5100,10100});
        levels.Add(25, new int[]{8100,16100});
        levels.Add(26, new int[]{6500,12900});
        levels.Add(27, new int[]{8400,16800});
        levels.Add(28, new int[]{7500,14900});
        levels.Add(29, new int[]{6400,12800});
        levels.Add(30, new int[]{3600,7100});
        levels.Add(31, new int[]{5100,10200});
        levels.Add(32, new int[]{6000,11900});
        levels.Add(33, new int[]{9200,18300});
        levels.Add(34, new int[]{5400,10800});
        levels.Add(35, new int[]{4900,9800});
        levels.Add(36, new int[]{12500,25000});
        levels.Add(37, new int[]{7100,14100});
        levels.Add(38, new int[]{9500,19000});
        levels.Add(39, new int[]{7100,14100});
        levels.Add(40, new int[]{3600,7200});
        levels.Add(41, new int[]{9700,19300});
        levels.Add(42, new int[]{4700,9300});
        levels.Add(43, new int[]{8000,15900});
        levels.Add(44, new int[]{5900,11800});
        levels.Add(45, new int[]{7200,14300});
        levels.Add(46, new int[]{5000,10000});
        levels.Add(47, new int[]{13100,26100});
        levels.Add(48, new int[]{5400,10700});
        levels.Add(49, new int[]{7800,15600});
        levels.Add(50, new int[]{3500,6900});
        levels.Add(51, new int[]{8000,15900});
        levels.Add(52, new int[]{6600,13100});
        levels.Add(53, new int[]{5800,11600});
        levels.Add(54, new int[]{8700,17400});
        levels.Add(55, new int[]{6600,13200});
        levels.Add(56, new int[]{6000,11900});
        levels.Add(57, new int[]{6900,13700});
        levels.Add(58, new int[]{6000,12000});
        levels.Add(59, new int[]{5400,10800});
        levels.Add(60, new int[]{2300,4500});
        levels.Add(61, new int[]{7600,15200});
        levels.Add(62, new int[]{6800,13500});
        levels.Add(63, new int[]{5900,11800});
        levels.Add(64, new int[]{8900,17700});
        levels.Add(65, new int[]{9400,18700});
        levels.Add(66, new int[]{6700,13300});
        levels.Add(67, new int[]{11800,23600});
        levels.Add(68, new int[]{7900,15800});
        levels.Add(69, new int[]{11500,23000});
        levels.Add(70, new int[]{2900,5700});
        levels.Add(71, new int[]{11000,22000});
        levels.Add(72, new int[]{13100,26200});
        levels.Add(73, new int[]{15300,30500});
        levels.Add(74, new int[]{9800,19600});
        levels.Add(75, new int[]{6800,13600});
        levels.Add(76, new int[]{14800,29500});
        levels.Add(77, new int[]{4900,9700});
        levels.Add(78, new int[]{8000,16000});
        levels.Add(79, new int[]{14300,28600});
        levels.Add(80, new int[]{3000,6000});
        levels.Add(81, new int[]{7500,14900});
        levels.Add(82, new int[]{10900,21800});
        levels.Add(83, new int[]{8300,16500});
        levels.Add(84, new int[]{10500,20900});
        levels.Add(85, new int[]{4900,9700});
        levels.Add(86, new int[]{5900,11700});
        levels.Add(87, new int[]{9100,18100});
        levels.Add(88, new int[]{9400,18700});
        levels.Add(89, new int[]{13200,26300});
        levels.Add(90, new int[]{2800,5500});
        levels.Add(91, new int[]{8600,17100});
        levels.Add(92, new int[]{11600,23100});
        levels.Add(93, new int[]{6600,13100});
        levels.Add(94, new int[]{9300,18500});
        levels.Add(95, new int[]{11300,22600});
        levels.Add(96, new int[]{16100,32100});
        levels.Add(97, new int[]{12400,24800});
        levels.Add(98, new int[]{10600,21200});
        levels.Add(99, new int[]{11800,23500});
        levels.Add(100, new int[]{4200,8400});
        levels.Add(101, new int[]{8200,16300});
        levels.Add(102, new int[]{7700,15400});
        levels.Add(103, new int[]{13100,26200});
        levels.Add(104, new int[]{9800,19600});
        levels.Add(105, new int[]{13500,27000});
        levels.Add(106, new int[]{10500,20900});
        levels.Add(107, new int[]{14400,28700});
        levels.Add(108, new int[]{9200,18400});
        levels.Add(109, new int[]{15700,31300});
        levels.Add(110, new int[]{3900,7700});
        levels.Add(111, new int[]{14400,28800});
        levels.Add(112, new int[]{11100,22100});
        levels.Add(113, new int[]{10500,21000});
        levels.Add(114, new int[]{8500,16900});
        levels.Add(115, new int[]{10600,21200});
        levels.Add(116, new int[]{6900,13700});
        levels.Add(117, new int[]{9500,18900});
        levels.Add(118, new int[]{7700,15400});
        levels.Add(119, new int[]{9800,19600});
        levels.Add(120, new int[]{4700,9400});
        levels.Add(121, new int[]{10100,20100});
        levels.Add(122, new int[]{13600,27200});
        levels.Add(123, new int[]{5000,10000});
        levels.Add(124, new int[]{15400,30700});
        levels.Add(125, new int[]{10100,20100});
        levels.Add(126, new int[]{10500,21000});
        levels.Add(127, new int[]{10700,21300});
        levels.Add(128, new int[]{13700,27300});
        levels.Add(129, new int[]{10100,20100});
        levels.Add(130, new int[]{3500,6900});
        levels.Add(131, new int[]{9800,19600});
        levels.Add(132, new int[]{9700,19400});
        levels.Add(133, new int[]{5000,9900});
        levels.Add(134, new int[]{11700,23300});
        levels.Add(135, new int[]{9900,19800});
        levels.Add(136, new int[]{15100,30200});
        levels.Add(137, new int[]{13200,26400});
        levels.Add(138, new int[]{9300,18600});
        levels.Add(139, new int[]{12300,24500});
        levels.Add(140, new int[]{5000,9900});
        levels.Add(141, new int[]{3800,7500});
        levels.Add(142, new int[]{11500,23000});
        levels.Add(143, new int[]{7600,15200});
        levels.Add(144, new int[]{12700,25300});
        levels.Add(145, new int[]{14600,29200});
        levels.Add(146, new int[]{15900,31800});
        levels.Add(147, new int[]{12700,25300});
        levels.Add(148, new int[]{9200,18300});
        levels.Add(149, new int[]{10200,20400});
        levels.Add(150, new int[]{3500,6900});
        levels.Add(151, new int[]{10000,20000});
        levels.Add(152, new int[]{15400,30700});
        levels.Add(153, new int[]{11200,22300});
        levels.Add(154, new int[]{7100,14100});
        levels.Add(155, new int[]{16100,32200});
        levels.Add(156, new int[]{12000,23900});
        levels.Add(157, new int[]{13800,27600});
        levels.Add(158, new int[]{12800,25600});
        levels.Add(159, new int[]{12500,25000});
        levels.Add(160, new int[]{3100,6200});
        levels.Add(161, new int[]{20200,40400});
        levels.Add(162, new int[]{23700,47300});
        levels.Add(163, new int[]{13700,27400});
        levels.Add(164, new int[]{15400,30700});
        levels.Add(165, new int[]{11600,23200});
        levels.Add(166, new int[]{14800,29500});
        levels.Add(167, new int[]{13300,26500});
        levels.Add(168, new int[]{15200,30300});
        levels.Add(169, new int[]{13600,27100});
        levels.Add(170, new int[]{3200,6300});
        levels.Add(171, new int[]{12400,24700});
        levels.Add(172, new int[]{10100,20200});
        levels.Add(173, new int[]{14700,29300});
        levels.Add(174, new int[]{11900,23800});
        levels.Add(175, new int[]{13000,26000});
        levels.Add(176, new int[]{9600,19200});
        levels.Add(177, new int[]{11700,23300});
        levels.Add(178, new int[]{11600,23200});
        levels.Add(179, new int[]{11100,22200});
        levels.Add(180, new int[]{4000,8000});
        levels.Add(181, new int[]{5900,11700});
        levels.Add(182, new int[]{8500,17000});
        levels.Add(183, new int[]{11300,22500});
        levels.Add(184, new int[]{12000,23900});
        levels.Add(185, new int[]{10300,20500});
        levels.Add(186, new int[]{12200,24400});
        levels.Add(187, new int[]{19100,38100});
        levels.Add(188, new int[]{14700,29400});
        levels.Add(189, new int[]{9800,19500});
        levels.Add(190, new int[]{5200,10400});
        levels.Add(191, new int[]{6000,12000});
        levels.Add(192, new int[]{9200,18400});
        levels.Add(193, new int[]{13500,26900});
        levels.Add(194, new int[]{10400,20800});
        levels.Add(195, new int[]{13000,26000});
        levels.Add(196, new int[]{14600,29200});
        levels.Add(197, new int[]{6200,12400});
        levels.Add(198, new int[]{12900,25700});
        levels.Add(199, new int[]{13200,26400});
        levels.Add(200, new int[]{3000,6000});
        levels.Add(201, new int[]{7800,15600});
        levels.Add(202, new int[]{12000,24000});
        levels.Add(203, new int[]{10300,20600});
        levels.Add(204, new int[]{6300,12600});
        levels.Add(205, new int[]{19000,38000});
        levels.Add(206, new int[]{15900,31700});
        levels.Add(207, new int[]{12700,25300});
        levels.Add(208, new int[]{12300,24500});
        levels.Add(209, new int[]{16200,32300});
        levels.Add(210, new int[]{3200,6400});
        return levels;
    }

    // =================================
    //              버블 정보
    // =================================
    public class BubbleInfo {
        public int c ;
        public int s ;
        public int fc ;
        public int sc ;
    }
    /// <summary>
    /// Pairs an integer with one BubbleInfo.
    /// </summary>
    public class Bubble {
        public int id;
        public BubbleInfo p;
    }
    /// <summary>
    /// Holds an array of Bubble and an int array.
    /// </summary>
    public class Grid {
        public Bubble[] b;
        public int[] p;
    }
    /// <summary>
    /// Top of this nested shape: it holds an array of Grid, each Grid holds Bubble entries, and
    /// each Bubble holds one BubbleInfo.
    /// </summary>
    public class BubbleWitch3Level
    {
        public int lid ;
        public int q ;
        public Grid[] g ;
        public int[] sl ;
    }
    
}
