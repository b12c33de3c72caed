using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

// Base of every panel that UIManager opens. Order: Awake -> OnAwake, SetUIWhenOpening -> SetUI, Start -> OnStart,
// then OnUpdate every frame while Ready. A Button named "closeBtn" anywhere in the panel calls OnBtnRelease.
public abstract class BaseUI : MonoBehaviour
{
    EnumObjectState state = EnumObjectState.None;

    public event StateChangeEvent StateChanged;

    public EnumObjectState State
    {
        get { return state; }
        protected set
        {
            if (value == state) return;
            EnumObjectState old = state;
            state = value;
            if (StateChanged != null) StateChanged(this, state, old);
        }
    }

    public abstract EnumUIType GetUIType();

    protected virtual int UIOrder { get { return 0; } }

    protected virtual EnumAnimationType AnimType { get { return EnumAnimationType.Scale; } }

    void Awake()
    {
        State = EnumObjectState.Initial;
        Transform close = UIUtil.FindTransform(transform, "closeBtn");
        Button closeBtn = close != null ? close.GetComponent<Button>() : null;
        if (closeBtn != null) closeBtn.onClick.AddListener(OnBtnRelease);
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        if (State == EnumObjectState.Ready) OnUpdate(Time.deltaTime);
    }

    protected virtual void OnAwake() { }

    protected virtual void OnStart() { }

    protected virtual void OnUpdate(float deltaTime) { }

    protected virtual void SetUI(params object[] uiParams) { }

    // The close/back action; panels add to it (guide steps, callbacks).
    protected virtual void OnBtnRelease()
    {
        CloseUI();
    }

    // Called by UIManager once per open. Panels live under GameManager's UIParent, so they outlive a scene change
    // until UIManager closes them.
    public void SetUIWhenOpening(params object[] uiParams)
    {
        transform.SetParent(GameManager._Instance.UIParent, false);
        State = EnumObjectState.Loading;
        SetUI(uiParams ?? new object[0]);
        if (State != EnumObjectState.Loading) return;
        State = EnumObjectState.Ready;
        if (AnimType == EnumAnimationType.None) return;
        transform.localScale = AnimType == EnumAnimationType.Scale ? Vector3.one * 0.8f : Vector3.zero;
        HOTween.To(transform, 0.2f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
    }

    protected void CloseUI()
    {
        Singleton<UIManager>.Instance.CloseUI(GetUIType());
    }

    protected Transform Find(string path)
    {
        return transform.Find(path);
    }

    // Raises Closing before returning (UIManager drops its record then), and the object goes at the end of the frame.
    public void Release()
    {
        State = EnumObjectState.Closing;
        Destroy(gameObject);
    }
}
