/*
 * Plays a popup's open and close animations with HOTween, either with a completion callback or as
 * a coroutine that waits for it. Awake records the target's starting position and scale and the
 * background colour, and every show starts again from those values, so the target must be assigned
 * before Awake. The show fades the background in from transparent, optionally waits for that fade,
 * then scales the target to 102%, then 99%, then back to its original scale. Closing runs no tween
 * and only invokes the callback. Both animations use the instance ID as their tween ID, so
 * starting one kills the other.
 */
using Holoville.HOTween;
using UnityEngine;

public class CustomPopupAnimation : MonoBehaviour, IAnimationHandler
{
    [SerializeField]
    private Camera cam;

    [SerializeField]
    private GameObject target;

    [SerializeField]
    private tk2dBaseSprite bg;

    /// <summary>
    /// When true, the scale animation waits bgAniTime for the background fade before it starts.
    /// </summary>
    public bool isWaitBgAni;
    public float bgAniTime = 0.1f;

    /// <summary>
    /// World-space size of the camera view, used as the yardstick for the position check at the end
    /// of the show.
    /// </summary>
    private Vector2 screenSize;

    private Vector3 originalPos;

    private Vector3 originalScale;

    private Color originalBGColor;

    public Camera Cam
    {
        get
        {
            return cam;
        }
        set
        {
            cam = value;
        }
    }

    public GameObject Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }

    public tk2dBaseSprite BG
    {
        get
        {
            return bg;
        }
        set
        {
            bg = value;
        }
    }

    private void Awake()
    {
        screenSize = GetScreenSize();
        originalPos = target.transform.localPosition;
        originalScale = target.transform.localScale;
        if (bg != null)
        {
            originalBGColor = bg.color;
        }
    }

    /// <summary>
    /// Wraps AnimateShow for coroutines by checking the callback's flag once per frame.
    /// </summary>
    public System.Collections.IEnumerator CoShowAnimation()
    {
        bool isComplete = false;
        AnimateShow(() =>
        {
            isComplete = true;
        });
        while (isComplete == false)
            yield return null;
    }

    public System.Collections.IEnumerator CoHideAnimation()
    {
        bool isComplete = false;
        AnimateClose(() =>
        {
            isComplete = true;
        });
        while (isComplete == false)
            yield return null;
    }

    public void AnimateShow(System.Action onComplete)
    {
        HOTween.Kill(GetInstanceID());
        // Hidden here and re-enabled by the first scale tween's OnStart, so it only appears once
        // the pop-in begins.
        target.SetActive(false);
        target.transform.localPosition = originalPos;
        var sequence = new Sequence(new SequenceParms().IntId(GetInstanceID()));
        // Overshoots to 102%, dips to 99%, then settles on the original scale, taking 0.12 s +
        // 0.08 s + 0.05 s.
        var vector = new Vector3(originalScale.x * 1.02f, originalScale.y * 1.02f, originalScale.z);
        var tweenParms = new TweenParms().Prop("localScale", vector).Ease(EaseType.EaseOutQuart)
            .OnStart(() =>
        {
            target.SetActive(true);
        });
        if (bg != null)
        {
            bg.gameObject.SetActive(true);
            Color value = originalBGColor;
            value.a = 0f;
            bg.color = value;
            // The fade is a separate tween outside the sequence. Without isWaitBgAni, the scaling
            // starts at the same time as the fade.
            HOTween.To(bg, bgAniTime, "color", originalBGColor);
            if (isWaitBgAni)
            {
                sequence.AppendInterval(bgAniTime);
            }
        }
        sequence.Append(HOTween.To(target.transform, 0.12f, tweenParms));
        vector = new Vector3(originalScale.x * 0.99f, originalScale.y * 0.99f, originalScale.z);
        tweenParms = new TweenParms().Prop("localScale", vector).Ease(EaseType.EaseOutQuart);
        sequence.Append(HOTween.To(target.transform, 0.08f, tweenParms));
        sequence.Append(HOTween.To(target.transform, 0.05f, "localScale", originalScale));
        sequence.AppendCallback(delegate(TweenEvent tweenEvent)
        {
            // If the target is further than a tenth of the screen diagonal from its recorded
            // position, the callback is delayed by two frames through TaskManager.
            if (Vector3.Distance(target.transform.localPosition, originalPos) > screenSize.magnitude * 0.1f)
            {
                UnityEngine.Debug.Log("FIXME : PopupAnimation Wait 2 frame");
                TaskManager.DoNextFrame(delegate
                {
                    if (onComplete != null)
                        onComplete();
                }, 2);
            }
            else if (onComplete != null)
            {
                onComplete();
            }
        });
        sequence.Play();
    }

    /// <summary>
    /// No visual hide happens. The sequence holds only the callback, so onComplete runs as soon as
    /// HOTween processes it.
    /// </summary>
    public void AnimateClose(System.Action onComplete)
    {
        HOTween.Kill(GetInstanceID());
        var sequence = new Sequence(new SequenceParms().IntId(GetInstanceID()));
        var tweenParms = new TweenParms();
        sequence.AppendCallback(delegate(TweenEvent tweenEvent)
        {
            if (onComplete != null)
                onComplete();
        });
        sequence.Play();
    }

    /// <summary>
    /// The difference between the viewport corners at the near clip plane. For example, an
    /// orthographic camera of size 5 at 16:9 gives about 17.8 by 10.
    /// </summary>
    private Vector2 GetScreenSize()
    {
        var vector = cam.ViewportToWorldPoint(new Vector3(0f, 0f, cam.nearClipPlane));
        var vector2 = cam.ViewportToWorldPoint(new Vector3(1f, 1f, cam.nearClipPlane));
        return new Vector2(vector2.x - vector.x, vector2.y - vector.y);
    }
}
