/*
 * Customer-service panel with two toggles that switch between a contact page and a
 * common-questions page. OnStart wires both toggles to one handler. It also uses
 * GameManager.IsDefault() to pick which contact block is visible and what the second copy button
 * puts on the clipboard. Last, it fills the question text from the rule table. Child widgets are
 * found by path under this transform on first use and cached in their fields.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class CustomerPanelHandle : BaseUI
{

	/// <summary>
	/// Each getter below finds its child on first use and caches it; if the child is renamed or
	/// moved, Find returns null and the getter throws.
	/// </summary>
	Toggle questionTog;
	public Toggle QuestionTog
	{
		get
		{
			if (questionTog == null)
			{
				questionTog = transform.Find("toggroup/questionTog").GetComponent<Toggle>();
			}
			return questionTog;
		}
	}

	Toggle cutomTog;
	public Toggle CustomTog
	{
		get
		{
			if (cutomTog == null)
			{
				cutomTog = transform.Find("toggroup/customTog").GetComponent<Toggle>();
			}
			return cutomTog;
		}
	}

	Button copywxBtn;
	public Button CopywxBtn
	{
		get
		{
			if (copywxBtn == null)
			{
				copywxBtn = transform.Find("customContent/copywxBtn").GetComponent<Button>();
			}
			return copywxBtn;
		}
	}

	Button copygzBtn;
	public Button CopygzBtn
	{
		get
		{
			if (copygzBtn == null)
			{
				copygzBtn = transform.Find("customContent/copygzBtn").GetComponent<Button>();
			}
			return copygzBtn;
		}
	}

	GameObject customContent;
	public GameObject CustomContent
	{
		get
		{
			if (customContent == null)
			{
				customContent = transform.Find("customContent").gameObject;
			}
			return customContent;
		}
	}

	GameObject questionContent;
	public GameObject QuestionContent
	{
		get
		{
			if (questionContent == null)
			{
				questionContent = transform.Find("questionContent").gameObject;
			}
			return questionContent;
		}
	}

	Text questionTxt;
	public Text QuestionTxt
	{
		get
		{
			if (questionTxt == null)
			{
				questionTxt = transform.Find("questionContent/ScrollView/Viewport/Content/questionTxt").GetComponent<Text>();
			}
			return questionTxt;
		}
	}

	RectTransform questionRCT;

	protected override int UIOrder
	{
		get
		{
			return 0;
		}
	}

	protected override EnumAnimationType AnimType
	{
		get
		{
			return EnumAnimationType.None;
		}
	}

	public override EnumUIType GetUIType()
	{
		return EnumUIType.CustomerPanel;
	}

	protected override void OnStart()
	{
		// Kept because SetQuestion rebuilds layout on this RectTransform, which sits on the same
		// object as QuestionTxt.
		this.questionRCT = transform.Find("questionContent/ScrollView/Viewport/Content/questionTxt").GetComponent<RectTransform>();
		// Both toggles share ChangeToggle, which ignores its argument and reads both isOn values,
		// so either toggle's event brings both pages in line.
		CustomTog.onValueChanged.AddListener(ChangeToggle);
		QuestionTog.onValueChanged.AddListener(ChangeToggle);
		// The two contact blocks are exclusive: exactly one is active, depending on IsDefault.
		transform.Find("customContent/gf").gameObject.SetActive(GameManager.IsDefault());
		transform.Find("customContent/qd").gameObject.SetActive(!GameManager.IsDefault());

		CopywxBtn.onClick.AddListener(() => {
			this.Copy("复制微信 sampleid");
		});

		CopygzBtn.onClick.AddListener(() => {
			if (GameManager.IsDefault())
				this.Copy("天天爱消泡无敌版");
			else
				this.Copy("customerservice @support.example");
			// The success tip is shown after either branch has copied.
			Singleton<UIManager>.Instance.ShowTips("复制成功", EnumTipType.Custom_tip);
		});

		this.SetQuestion();
	}

	void ChangeToggle(bool isOn)
	{
		this.CustomContent.SetActive(this.CustomTog.isOn);
		this.QuestionContent.SetActive(this.QuestionTog.isOn);
	}

	void Copy(string str)
	{
		GameManager._Instance.NativeBridge.CopyTextToClipboard(str, false);
	}

	void SetQuestion()
	{
		QuestionTxt.text = Singleton<UITool>.Instance.GetRuleInfoByType(RuleType.CommonProblem) + "\n\n";
		// Forces the layout to recompute now, so the content size matches the new text in this
		// frame rather than at the next layout pass.
		LayoutRebuilder.ForceRebuildLayoutImmediate(questionRCT);
	}

	string defaultQuestionText = "<size=28>一、体验类</size>\n" +
				"<size=26>1、Q：游戏是如何玩的？\n</size>A：点击游戏房间，选择普通模式进入后，点击下方的小球，手指滑动控制发射方向，松开手指即可发射，碰到相同颜色的三个或三个以上的泡泡就会消失。游戏中画面精美，内容丰富，模式多样，是不可多得的一款休闲游戏。";


}
