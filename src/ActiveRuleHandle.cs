/*
 * Shows rule text for one rule type: the label is found on awake, and each SetUI call fills it
 * through UITool.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveRuleHandle : BaseUI
{
    public override EnumUIType GetUIType()
    {
        return EnumUIType.ActiveRulePanel;
    }

    private Text txtInfo;

    protected override void OnAwake()
    {
        base.OnAwake();
        txtInfo= transform.Find("txtInfo").GetComponent<Text>();
    }
    protected override void OnStart()
    {
        base.OnStart();
        Debug.Log("========OnStart");
        
    }
    

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
        // The first parameter must be a RuleType; the cast throws otherwise.
        RuleType type = (RuleType)uiParams[0];

        txtInfo.text = UITool.Instance.GetRuleInfoByType(type);
    }
}
