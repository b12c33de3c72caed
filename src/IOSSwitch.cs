/*
 * Drives a sliding on/off toggle built from tk2d sprites: a front background that scales away, a
 * back background whose color marks the state, and a handler knob that slides between sides. Awake
 * measures the sprites once, OnEnable wires the uiItem down and up events, and Update follows the
 * pointer while pressed so that a horizontal drag past a threshold flips the state. Pressing
 * stretches the handler through a coroutine and releasing shrinks it again, while HOTween moves
 * the handler and recolors the back. Handler move tweens carry the id "iOSSwitch", and IsOn
 * ignores new values until the current handler move has finished.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class IOSSwitch : tk2dUIBaseItemControl
{
    public bool canButtonBeHeldDown = true;
    /// <summary>
    /// Chooses which uiItem event ends a press; OnEnable and OnDisable read it to attach and detach
    /// ButtonUp, and only when canButtonBeHeldDown is true.
    /// </summary>
    [SerializeField] private bool useOnReleaseInsteadOfOnUp = true;
    public bool UseOnReleaseInsteadOfOnUp
    {
        get { return useOnReleaseInsteadOfOnUp; }
    }
    public Color frontBgColor = Color.white;
    public Color bgBackOffColor = Color.gray;
    public Color bgBackOnColor = new Color(76f / 255f, 215f / 255f, 100f / 255f, 1);

    public tk2dSprite bgFront;
    public tk2dSprite bgBack;
    public tk2dSlicedSprite handler;

    public bool showOffScaleTween = true;
    public float handlerMovingTweenSec = 0.2f;
    public float handlerOffsetX = 0.1f;

    public bool useOnOverlay = false;

    private Camera cam = null;
    /// <summary>
    /// Drag origin in world space; OUTOFSCREEN_POS means none is recorded, so GetSwitchState takes
    /// the next pointer position as the origin.
    /// </summary>
    private Vector3 startTouchPos = OUTOFSCREEN_POS;
    private bool isOn;
    public bool IsOn
    {
        get { return isOn; }
        set
        {
            // Changes are dropped while the handler's move tween is still running, and setting the
            // current value does nothing, so only a real change starts AnimateSwitchHandler.
            if (tweener == null || tweener.isComplete)
            {
                if (value != isOn)
                {
                    isOn = value;
                    AnimateSwitchHandler(isOn);
                }
                    
            }
        }
    }
    private bool isPressed;
    /// <summary>
    /// Guards ScaleTween so only one coroutine runs; later presses only retarget tweenStartingScale
    /// and tweenTargetScale, which the running loop reads every frame.
    /// </summary>
    private bool internalTweenInProgress;
    private tk2dBaseSprite.Anchor anchorML = tk2dBaseSprite.Anchor.MiddleLeft;
    private tk2dBaseSprite.Anchor anchorMR = tk2dBaseSprite.Anchor.MiddleRight;
    private float handlerWidePosX;
    private float handlerSmallPosX;
    private float tweenTimeElapsed;
    private float handlerScaleTweenSec = 0.05f;
    /// <summary>
    /// Duration the active ScaleTween uses: the base value on press, eight times the base value on
    /// release.
    /// </summary>
    private float _handlerScaleTweenSec = 0.05f;

    private Vector2 handlerSmallSize;
    private Vector2 handlerWideSize;

    private Vector2 tweenTargetScale;
    private Vector2 tweenStartingScale;
    private Vector3 handlerPos;
    private Tweener tweener;

    void Awake()
    {
        InitData();
    }

    void Start()
    {
        // Picks the camera that turns the pointer into world coordinates: overlay first, then
        // popup, then scene. If none applies, cam stays null and GetSwitchState tries again.
        if (useOnOverlay)
        {
            PriveLio.Diagnostics.Debugger.Assert(Scene.TopOverlayCamera != null, "You don't have Overlay Camera.");
            cam = Scene.TopOverlayCamera;
        }
        else if (Scene.CurrentPopup() != null)
        {
            cam = Scene.PopupCamera;
        }
        else if (Scene.CurrentScene() != null)
        {
            cam = Scene.SceneCamera;
        }
    }

    void Update()
    {
        TrackingTouchForSwitch();
    }
    #region ButtonDown_ButtonUp
    void OnEnable()
    {
        if (uiItem)
        {
            uiItem.OnDown += ButtonDown;
            if (canButtonBeHeldDown)
            {
                if (useOnReleaseInsteadOfOnUp)
                {
                    uiItem.OnRelease += ButtonUp;
                }
                else
                {
                    uiItem.OnUp += ButtonUp;
                }
            }
        }
        // A scale coroutine stopped by deactivation never reaches the line that clears the flag,
        // so it is reset here and the handler goes back to its resting size measured in Awake.
        internalTweenInProgress = false;
        tweenTimeElapsed = 0f;
        handler.dimensions = handlerSmallSize;
    }

    void OnDisable()
    {
        if (!uiItem)
        {
            return;
        }
        // Removes the same handlers OnEnable added, following the same canButtonBeHeldDown and
        // release-event choice.
        uiItem.OnDown -= ButtonDown;
        if (canButtonBeHeldDown)
        {
            if (useOnReleaseInsteadOfOnUp)
            {
                uiItem.OnRelease -= ButtonUp;
            }
            else
            {
                uiItem.OnUp -= ButtonUp;
            }
        }
    }

    void ButtonDown()
    {
        isPressed = true;

        // A press uses the base 0.05 s so the handler widens quickly; a value of zero or less
        // snaps it straight to the wide size.
        _handlerScaleTweenSec = handlerScaleTweenSec;

        if (_handlerScaleTweenSec <= 0f)
        {
            handler.dimensions = handlerWideSize;
        }
        else
        {
            // Each stretch starts from the small size, so it always runs from the resting width to
            // 1.2 times that width.
            handler.dimensions = handlerSmallSize;
            tweenTargetScale = handlerWideSize;
            tweenStartingScale = handler.dimensions;
            if (!internalTweenInProgress)
            {
                StartCoroutine(ScaleTween());
                internalTweenInProgress = true;
            }
        }

        // Scales the front background to zero so the back color shows while the switch is pressed.
        AnimateBgFrontToDownSize(true);
    }

    void ButtonUp()
    {
        isPressed = false;

        // Clearing the origin makes the next press record a fresh drag start.
        startTouchPos = OUTOFSCREEN_POS;
        FixHandlerColliderBounds();

        // Restores the handler's message target, which GetSwitchState clears once a drag decides
        // the state.
        handler.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;

        // A release shrinks eight times slower than a press widens: 0.05 * 8 gives 0.4 s back to
        // the resting size.
        _handlerScaleTweenSec = handlerScaleTweenSec * 8;

        if (_handlerScaleTweenSec <= 0f)
        {
            handler.dimensions = handlerSmallSize;
            // With no shrink time, the handler snaps to the resting anchor and position that
            // AnimateSwitchHandler would otherwise set when its move completes.
            handler.anchor = isOn ? anchorMR : anchorML;
            Vector3 pos = handlerPos;
            pos.x = isOn ? handlerSmallPosX : -handlerSmallPosX;
            handler.transform.localPosition = pos;
        }
        else
        {
            tweenTargetScale = handlerSmallSize;
            tweenStartingScale = handler.dimensions;
            if (!internalTweenInProgress)
            {
                StartCoroutine(ScaleTween());
                internalTweenInProgress = true;
            }
        }

        // The front background returns only when the switch ends up off; while on it stays hidden
        // so the on color remains visible.
        if (!isOn)
        {
            AnimateBgFrontToDownSize(false);
        }
    }
    #endregion

    public void InitWithOnState(bool enable = false)
    {
        // Setting the field to the opposite value first makes the IsOn setter see a change and run
        // the handler animation. Completing tweens with id iOSSwitch then jumps the handler move
        // to its end, while the background tweens keep running.
        isOn = !enable;
        IsOn = enable;
        AnimateBgFrontToDownSize(enable);
        Holoville.HOTween.HOTween.Complete("iOSSwitch");
    }

    public void Switch()
    {
        // Unlike the IsOn setter, this flips the state even while a handler tween is running, and
        // starts a new tween over the old one.
        isOn = !isOn;
        AnimateSwitchHandler(isOn);
    }

    #region TrackingTouchForSwitch

    private void TrackingTouchForSwitch()
    {
        if (!isPressed)
        {
            return;
        }

        // Runs every frame while pressed; a state that matches the current value is skipped so the
        // animation is not restarted.
        SWITCH_STATE state = GetSwitchState();

        if ((IsOn && state == SWITCH_STATE.ON) || (!IsOn && state == SWITCH_STATE.OFF))
        {
            return;
        }

        switch (state)
        {
            case SWITCH_STATE.NOTHING:
                break;
            case SWITCH_STATE.ON:
                IsOn = true;
                break;
            case SWITCH_STATE.OFF:
                IsOn = false;
                break;
        }
    }

    /// <summary>
    /// Sentinel for "no drag start recorded", placed far from any real pointer position.
    /// </summary>
    private static Vector3 OUTOFSCREEN_POS = Vector3.one * -9999f;

    private enum SWITCH_STATE
    {
        NOTHING,
        ON,
        OFF
    }

    private SWITCH_STATE GetSwitchState()
    {
        if (cam == null)
        {
            if (useOnOverlay)
            {
                PriveLio.Diagnostics.Debugger.Assert(Scene.TopOverlayCamera != null, "You don't have Overlay Camera.");
                cam = Scene.TopOverlayCamera;
            }
            else if (Scene.CurrentPopup() != null)
            {
                cam = Scene.PopupCamera;
            }
            else if (Scene.CurrentScene() != null)
            {
                cam = Scene.SceneCamera;
            }
        }
        Vector3 currentTouchPos = cam.ScreenToWorldPoint(Input.mousePosition);

        if (startTouchPos == OUTOFSCREEN_POS)
        {
            startTouchPos = currentTouchPos;
        }

        // A drag counts only after the pointer moves more than 0.3 world units horizontally from
        // the origin; the pointer's x relative to the switch's own position then picks the side.
        // Example: origin x 1.0, pointer x 1.4 and switch at x 1.2 give a 0.4 move and a positive
        // offset, so the result is ON. Clearing the handler's message target keeps the drag from
        // also counting as a click on the handler.
        if (Mathf.Abs(currentTouchPos.x - startTouchPos.x) > 0.3f)
        {
            if (currentTouchPos.x - transform.position.x > 0)
            {
                handler.GetComponent<tk2dUIItem>().sendMessageTarget = null;
                return SWITCH_STATE.ON;
            }
            if (currentTouchPos.x - transform.position.x < 0)
            {
                handler.GetComponent<tk2dUIItem>().sendMessageTarget = null;
                return SWITCH_STATE.OFF;
            }

            // Reached only when the pointer sits exactly at the switch's x.
            return SWITCH_STATE.NOTHING;
        }

        return SWITCH_STATE.NOTHING;
    }
    #endregion


    private void AnimateBgFrontToDownSize(bool state)
    {
        // True shrinks the front background to zero scale and false restores it, over 0.3 s.
        // Nothing happens when showOffScaleTween is off, since InitData hides the front background
        // in that case.
        if (showOffScaleTween)
        {
            Vector3 scaleValue = state ? Vector3.zero : Vector3.one;
            TweenParms tp = new TweenParms().Prop("localScale", scaleValue).Ease(EaseType.EaseOutQuad);
            Holoville.HOTween.HOTween.To(bgFront.transform, 0.3f, tp);
        }
    }

    private const float ANIMATION_SEC = 0.15f;
    /// <summary>
    /// The handler first tweens to the wide x, negated for off. On completion it is re-anchored to
    /// the matching side and snapped to the small x, so its resting spot depends on the anchor
    /// change. The collider is realigned at both ends because the sprite's drawn area moves
    /// relative to its transform.
    /// </summary>
    private void AnimateSwitchHandler(bool _isOn)
    {
        Vector3 pos = handlerPos;
        pos.x = _isOn ? handlerWidePosX : -handlerWidePosX;

        TweenParms tp = new TweenParms().Prop("localPosition", pos)
            .Id("iOSSwitch")
            .Ease(EaseType.EaseInOutQuad)
            .OnStart(delegate()
        {
            FixHandlerColliderBounds();
        })
            .OnComplete(delegate()
        {
            handler.anchor = _isOn ? anchorMR : anchorML;
            pos.x = _isOn ? handlerSmallPosX : -handlerSmallPosX;
            handler.transform.localPosition = pos;
            FixHandlerColliderBounds();
        });
        tweener = Holoville.HOTween.HOTween.To(handler.transform, handlerMovingTweenSec, tp);

        // The back color tween is shorter than the move and has no id, so completing iOSSwitch
        // does not finish it.
        tp = new TweenParms().Prop("color", _isOn ? bgBackOnColor : bgBackOffColor).Ease(EaseType.EaseInOutQuad);
        Holoville.HOTween.HOTween.To(bgBack, ANIMATION_SEC, tp);
    }

    private void FixHandlerColliderBounds()
    {
        // Centers the box collider on the rendered sprite by taking the renderer's world bounds
        // center relative to the handler's world position.
        Vector3 offset = handler.gameObject.GetComponent<Renderer>().bounds.center;
        offset -= handler.transform.position;
        handler.GetComponent<BoxCollider>().center = offset;
    }

    #region ScaleTween
    private const float SCALE_UP_TWEEN_MULTIPLE = 8f;

    private IEnumerator ScaleTween()
    {
        // The size is interpolated linearly by elapsed / _handlerScaleTweenSec. The first frame
        // uses zero progress, and time advances by tk2dUITime.deltaTime after each yield. Example
        // with 0.05 s and 0.02 s frames: fractions 0, 0.4 and 0.8, then the loop exits and the
        // target size is set exactly.
        tweenTimeElapsed = 0f;
        while (tweenTimeElapsed < _handlerScaleTweenSec)
        {
            handler.dimensions = Vector2.Lerp(tweenStartingScale, tweenTargetScale, tweenTimeElapsed / _handlerScaleTweenSec);
            yield return null;
            tweenTimeElapsed += tk2dUITime.deltaTime;
        }
        handler.dimensions = tweenTargetScale;
        internalTweenInProgress = false;
        // Without hold support ButtonUp is never attached, so the handler shrinks itself back
        // right after it grows.
        if (!canButtonBeHeldDown)
        {
            if (_handlerScaleTweenSec <= 0f)
            {
                handler.dimensions = handlerSmallSize;
            }
            else
            {
                tweenTargetScale = handlerSmallSize;
                tweenStartingScale = handler.dimensions;
                StartCoroutine(ScaleTween());
                internalTweenInProgress = true;
            }
        }

        yield break;
    }
    #endregion


    private void InitData()
    {
        // Measures render widths once; the background width comes from bgBack.
        float handlerWidth = Scene.GetRenderBound(handler.gameObject).size.x;
        float bgFrontWidth = Scene.GetRenderBound(bgBack.gameObject).size.x;
        handlerPos = handler.transform.localPosition;
        // Example: a background 2.0 wide, a handler 0.8 wide and an offset of 0.1 give a wide x of
        // 2.0 - 1.6 - 0.2 = 0.2 and a small x of 2.0 - 0.8 - 0.1 = 1.1; both are negated for off.
        handlerWidePosX = bgFrontWidth - (handlerWidth * 2) - (Mathf.Abs(handlerOffsetX) * 2);
        handlerSmallPosX = bgFrontWidth - handlerWidth - handlerOffsetX;

        bgFront.gameObject.SetActive(showOffScaleTween);

        // The handler's size at Awake is its resting size; the wide size stretches the width by
        // 1.2.
        handlerSmallSize = handler.dimensions;
        handlerWideSize = new Vector2(handler.dimensions.x * 1.2f, handler.dimensions.y);

        tweenTargetScale = handler.dimensions;
        tweenStartingScale = handler.dimensions;
    }

    /// <summary>
    /// Takes effect at the next OnEnable, where the event subscription is chosen.
    /// </summary>
    public void InternalSetUseOnReleaseInsteadOfOnUp(bool state)
    {
        useOnReleaseInsteadOfOnUp = state;
    }
}
