/*
 * Drives one level button on the level map. SetData stores the package and level, and
 * DoDataExchange sets the number, font size, colour, stars, reward-box state and current-level
 * markers from the level's record. A click asks the scene's LevelSceneHandler to open the level;
 * with the cheat flag on, Cheat first marks earlier progress as cleared and even locked levels
 * open.
 */
using PriveLio;
using TMPro;
using UnityEngine;


public class LevelHandler : BMRecycler
{
    public GameObject lockObj;
    public GameObject unlockObj;
    public GameObject curEffect;
    public GameObject[] star;
    public GameObject box;
    public GameObject me;

    public tk2dSprite btnSprite;

    public TextMeshPro levelnum;

    public Data.Package package;
    public Data.Level level;
    /// <summary>
    /// DoDataExchange picks a colour by package index modulo 6, so the array needs six entries.
    /// </summary>
    private string[] colors = new string[]{"green", "yellow", "blue","purple","red", "orange"};

    public void SetData(Data.Package _package, Data.Level _level, int levelTotalCount)
    {
        package = _package;
        level = _level;
        DoDataExchange(levelTotalCount);
    }

    public void DoDataExchange(int levelTotalCount)
    {
        // levelNumber is zero-based, so level 0 shows as 1; numbers of 100 and above get the
        // smaller font.
        levelnum.text = string.Format("{0}", level.levelNumber + 1);
        if (level.levelNumber + 1 >= 100)
        {
            levelnum.fontSize = 6;
        }
        else
        {
            levelnum.fontSize = 6.4f;
        }


        if (level.record.locked)
        {
            unlockObj.SetActive(false);
            // Locked buttons shrink the chosen size by a further 10%, e.g. 6.4 becomes 5.76.
            levelnum.fontSize = levelnum.fontSize * 0.9f;
        }
        else
        {
            unlockObj.SetActive(true);

            int ix = package.index % 6;
            btnSprite.spriteName = "bbl_" + colors[ix];
        }
        
        for (int i = 0; i < star.Length; i++)
        {
            star[i].SetActive(false);
        }

        // Lights the first starCount stars: a count of 2 with three star objects shows indices 0
        // and 1.
        for (int i = 0; i < star.Length; i++)
        {
            if (level.record.starCount > i)
            {
                star[i].SetActive(true);
            }
        }


        // On a reward-box level that is not yet cleared, the box replaces the lock and unlock
        // graphics and the number sits 0.1 lower.
        if (IsClearBoxLevel(level.levelNumber))
        {
            if (level.record.isClear)
            {
                box.SetActive(false);
                lockObj.SetActive(true);
                levelnum.transform.localPosition = new Vector3(-0.002f, -0.26f, -0.15f);
            }
            else
            {
                box.SetActive(true);
                lockObj.SetActive(false);
                unlockObj.SetActive(false);
                levelnum.transform.localPosition = new Vector3(-0.002f, -0.36f, -0.15f);
            }
        }
        else
        {
            box.SetActive(false);
            lockObj.SetActive(true);
            levelnum.transform.localPosition = new Vector3(-0.002f, -0.26f, -0.15f);
        }
        

        // The effect and the "me" marker show on an unlocked, uncleared level.
        if (!level.record.locked && level.record.isClear == false)
        {
            curEffect.SetActive(true);
            me.SetActive(true);
        }
        else
        {
            curEffect.SetActive(false);
            me.SetActive(false);
        }

        // The final level keeps the "me" marker once it is cleared.
        if (levelTotalCount == level.levelNumber + 1 && level.record.isClear == true)
        {
            me.SetActive(true);
        }
    }
    
    private void OnClick_Self()
    {
        BMSoundHelper.Play("common_button");
        LevelSceneHandler sceneControl = Scene.FindSceneRoot(transform.parent.gameObject).GetComponent<LevelSceneHandler>();
        // Without the cheat flag, clicks on locked levels are ignored.
        if (PriveLio.Profile.IsEnableCheat)
        {
            Cheat(package, level);
            sceneControl.OnClickLevel(package, level);
        }
        else
        {
            if (!level.record.locked)
            {
                sceneControl.OnClickLevel(package, level);
            }
        }
    }

    private void Cheat(Data.Package _package, Data.Level _level)
    {
        // Unlocks packages 0 through the clicked one, marking each earlier package cleared and
        // saving it.
        for(int i = 0; i <= _package.index; ++i)
        {
            //패키지
            DataContainer<Data.Root>.Data.packages[i].record.locked = false;

            if (i > 0 && i <= _package.index)
            {
                DataContainer<Data.Root>.Data.packages[i - 1].record.isClear = true;
                DataContainer<Data.Root>.Data.packages[i - 1].SaveContext();
            }

            DataContainer<Data.Root>.Data.packages[i].SaveContext();

            //레벨
            for (int j = 0, jMax = DataContainer<Data.Root>.Data.packages[i].levels.Length; j < jMax; ++j)
            {
                DataContainer<Data.Root>.Data.packages[i].levels[j].record.locked = false;
                // Within those packages, levels are unlocked and given three stars and the third
                // star score until one has the clicked levelNumber; that one is only unlocked, and
                // the loop stops.
                if (DataContainer<Data.Root>.Data.packages[i].levels[j].levelNumber == _level.levelNumber)
                {
                    DataContainer<Data.Root>.Data.packages[i].levels[j].SaveContext();
                    break;
                }
                else
                {
                    DataContainer<Data.Root>.Data.packages[i].levels[j].record.isClear = true;
                    DataContainer<Data.Root>.Data.packages[i].levels[j].record.starCount = 3;
                    DataContainer<Data.Root>.Data.packages[i].levels[j].record.bestScore = DataContainer<Data.Root>.Data.packages[i].levels[j].boardCondition.starScore[2];
                    DataContainer<Data.Root>.Data.packages[i].levels[j].SaveContext();
                }
            }
        }
    }

    /// <summary>
    /// True for zero-based numbers one short of a multiple, e.g. with a step of 20, levels 19 and
    /// 39 (shown as 20 and 40).
    /// </summary>
    private bool IsClearBoxLevel(int levelNum)
    {
        if(((levelNum +1) % Common.REPEAT_REWARD_LEVEL) == 0)
        {
            return true;
        }
        return false;
    }
}
