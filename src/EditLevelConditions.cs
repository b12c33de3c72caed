/*
 * Holds a level editor's settings for one level (move limit, bubble colours, three star-count
 * values, fixed bubbles, clear type and hidden board-shape options) and forwards editor commands
 * to handlers subscribed to its Action fields. Each command method only invokes its matching
 * delegate, so the real work happens in whatever code subscribes. The two size methods give each
 * board shape's allowed size range.
 */
using System;
using UnityEngine;

public class EditLevelConditions : MonoBehaviour
{
    public int levelNumber = 1;
    [HideInInspector]
    public int prevLevelNumber;
    public int move = 40;
    public BubbleColor[] color = { BubbleColor.Red, BubbleColor.Green, BubbleColor.Blue, BubbleColor.Orange };
    public int[] starCount = new int[3];
    public BubbleColor[] fixedBubble;
    public EditClearType clearType;
    [HideInInspector]
    public int shapeSize = 1;
    [HideInInspector]
    public int rubberDuckCount;
    [HideInInspector] public string packageTextName;
    [HideInInspector] public bool isSpinner;
    [HideInInspector] public BOARD_SHAPE shape;
    [HideInInspector] public GENERATOR_PACKAGE_NAME selectGeneratorPackageName;

    /// <summary>
    /// These delegates stay null until a handler subscribes, and the null-conditional invoke in
    /// each command method turns a call with no subscriber into a no-op.
    /// </summary>
    public System.Action<int> OnLevelLoad;
    public System.Action OnDeleteLevel;
    public System.Action<int, int> OnChangeLevel;
    public System.Action OnNew;
    public System.Action OnAdd;
    public System.Action OnSaveLevel;
    public System.Action<int, int> OnCopyLevel;
    public System.Action OnStarCheck;
    public System.Action OnMakeBoard;
    public System.Action OnMakeLevelInfo;
    public System.Action OnGenerator;
    public System.Action OnRandomGenerator;
    public System.Action OnGetRandomGeneratorLevel;
    public System.Action<bool> OnSetSpinner;
    public System.Action OnChangeClearType;

    /// <summary>
    /// Resets only the editable level settings to their defaults; levelNumber, shape, shapeSize,
    /// rubberDuckCount and the other hidden fields keep their current values.
    /// </summary>
    public void Init()
    {
        move = 40;
        color = new[] { BubbleColor.Red, BubbleColor.Green, BubbleColor.Blue, BubbleColor.Orange };
        starCount = new int[3];
        // An empty array rather than null, so code that reads the fixed bubbles gets zero entries
        // after a reset.
        fixedBubble = new BubbleColor[0];
        starCount = new int[3];
        clearType = EditClearType.AllBurst;
    }

    public void LoadLevel(int index)
    {
        OnLevelLoad?.Invoke(index);
    }

    public void ChangeLevel(int level1, int level2)
    {
        OnChangeLevel?.Invoke(level1, level2);
    }

    public void DeleteLevel()
    {
        OnDeleteLevel?.Invoke();
    }

    public void New()
    {
        OnNew?.Invoke();
    }

    public void Add()
    {
        OnAdd?.Invoke();
    }

    public void SaveLevel()
    {
        OnSaveLevel?.Invoke();
    }

    /// <summary>
    /// The target level comes first and the source second, and they reach OnCopyLevel in that same
    /// order.
    /// </summary>
    public void CopyLevel(int toLevelNumber, int fromLevelNumber)
    {
        OnCopyLevel?.Invoke(toLevelNumber, fromLevelNumber);
    }

    public void ChangeClearType()
    {
        OnChangeClearType?.Invoke();
    }

    public void StarCheck()
    {
        OnStarCheck?.Invoke();
    }

    public void MakeBoard()
    {
        OnMakeBoard?.Invoke();
    }

    public void MakeLevelInfo()
    {
        OnMakeLevelInfo?.Invoke();
    }

    public void Generator()
    {
        OnGenerator?.Invoke();
    }

    public void RandomGenerator()
    {
        OnRandomGenerator?.Invoke();
    }

    public void GetRandomGeneratorLevel()
    {
        OnGetRandomGeneratorLevel?.Invoke();
    }
    
    /// <summary>
    /// The flag is passed to the handler as given; this call does not write the isSpinner field.
    /// </summary>
    public void SetSpinner(bool isSpinner)
    {
        OnSetSpinner?.Invoke(isSpinner);
    }

    /// <summary>
    /// Every listed shape has a minimum of 2, and any shape not listed falls through to 0.
    /// </summary>
    public int GetMinShapeSize(BOARD_SHAPE _shape)
    {
        int res = 0;
        switch (_shape)
        {
            case BOARD_SHAPE.HEXAGON:
                res = 2;
                break;
            case BOARD_SHAPE.TRIANGLE:
                res = 2;
                break;
            case BOARD_SHAPE.STAR:
                res = 2;
                break;
            case BOARD_SHAPE.CIRCLE:
                res = 2;
                break;
            case BOARD_SHAPE.DIAMOND:
                res = 2;
                break;
            case BOARD_SHAPE.PARALLELOGRAM:
                res = 2;
                break;
            case BOARD_SHAPE.RECTANGLE:
                res = 2;
                break;
        }
        return res;
    }

    /// <summary>
    /// Hexagon, circle and rectangle allow up to 4; triangle, star, diamond and parallelogram allow
    /// up to 3; an unlisted shape gives 0. For example, TRIANGLE pairs with GetMinShapeSize to
    /// allow sizes 2 through 3.
    /// </summary>
    public int GetMaxShapeSize(BOARD_SHAPE _shape)
    {
        int res = 0;
        switch (_shape)
        {
            case BOARD_SHAPE.HEXAGON:
                res = 4;
                break;
            case BOARD_SHAPE.TRIANGLE:
                res = 3;
                break;
            case BOARD_SHAPE.STAR:
                res = 3;
                break;
            case BOARD_SHAPE.CIRCLE:
                res = 4;
                break;
            case BOARD_SHAPE.DIAMOND:
                res = 3;
                break;
            case BOARD_SHAPE.PARALLELOGRAM:
                res = 3;
                break;
            case BOARD_SHAPE.RECTANGLE:
                res = 4;
                break;
        }
        return res;
    }
}
