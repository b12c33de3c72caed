/*
 * Main-panel UI whose back button, wired on start, switches the game to the Main scene with no
 * extra argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalMainHandle : BaseUI
{
    Button back;
    public override EnumUIType GetUIType()
    {
        return EnumUIType.NormalMainPanel;
    }
    protected override EnumAnimationType AnimType
    {
        get
        {
            return EnumAnimationType.None;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        // Looked up in OnAwake so the button exists before OnStart adds the listener.
        back = transform.Find("backBtn").GetComponent<Button>();
    }

    protected override void OnStart()
    {
        base.OnStart();
        back.onClick.AddListener(Back);
    }

    private void Back()
    {
        GameManager._Instance.ChangeScene(EnumSceneType.Main, null);
    }
}
