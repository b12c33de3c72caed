/*
 * Shows short tips one at a time from a queue. SetUI and the ADD_TIPS message both append text.
 * The ShowText coroutine shows the oldest entry, slides the panel up, waits, and repeats until the
 * queue is empty, then closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

//小tips面板
public class TipsHandle : BaseUI
{
	public override EnumUIType GetUIType ()
	{
		return EnumUIType.Tips;
	}

	private Text content;
	private Tweener tweener;
	private RectTransform contentRCT;

    private List<string> list = new List<string>();

    public EnumTipType tipType;

	protected override void OnAwake ()
	{
		content = (Text)transform.Find ("Content/Text").GetComponent<Text>();
        contentRCT = transform.Find("Content").GetComponent<RectTransform>();
        Singleton<MessageCenter>.Instance.AddListener("ADD_TIPS", AddTip);
    }


    protected override void OnStart()
	{
        transform.localPosition = new Vector3(0, -50, 0);
    }

	protected override void SetUI(params object[] uiParams)
	{
		base.SetUI();
        string tipText = (string)uiParams[0];
        tipType = (EnumTipType)uiParams[1];
        list.Add(tipText);

        StartCoroutine("ShowText");
    }


    IEnumerator  ShowText()
    {
        while (list.Count>0)
        {
            content.text = list[0];

            // Forces the layout to fit the new text before the tween starts.
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRCT);
            list.RemoveAt(0);
            transform.localPosition = new Vector3(0, -50, 0);

            // Each tip starts at y -50 and moves to y 50 over 0.5 seconds, then stays until 1.5
            // seconds have passed.
            tweener = HOTween.To(this.transform, 0.5f, "localPosition", new Vector3(0, 50, 0));

            yield return new WaitForSeconds(1.5f);
        }

        CloseUI();
    }

    public void AddTip(Message msg)
    {
        // Only the latest tip type is kept; it is overwritten by every added tip.
        tipType = (EnumTipType)msg["tiptype"];
        list.Add(msg["msg"] as string);
    }

    private void OnDestroy()
    {
        Singleton<MessageCenter>.Instance.RemoveListener("ADD_TIPS", AddTip);
    }
}
