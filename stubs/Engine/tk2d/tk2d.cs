// Stand-in for 2D Toolkit: sprites, text meshes, cameras, UI items and scroll areas as plain data; the host feeds input.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSpriteAnimator : MonoBehaviour { }

public class tk2dUIMask : MonoBehaviour { }

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    public string spriteName;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
    public Anchor anchor;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    // The real text mesh rebuilds its geometry here; plain data has nothing to rebuild.
    public void Commit() { }
}

[Serializable]
public class tk2dCameraSettings
{
    public enum OrthographicOrigin { BottomLeft, Center }

    public OrthographicOrigin orthographicOrigin = OrthographicOrigin.Center;
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();
    public tk2dCamera InheritConfig;

    // The visible area in world units: from the Camera's orthographic size and aspect (or the screen in pixels).
    public Rect ScreenExtents
    {
        get
        {
            var cam = GetComponent<Camera>();
            float h = cam != null ? 2f * cam.orthographicSize : Screen.height;
            float w = cam != null ? h * cam.aspect : Screen.width;
            var settings = (InheritConfig != null ? InheritConfig : this).CameraSettings;
            return settings.orthographicOrigin == tk2dCameraSettings.OrthographicOrigin.BottomLeft
                ? new Rect(0f, 0f, w, h) : new Rect(-w * 0.5f, -h * 0.5f, w, h);
        }
    }
}

public class tk2dCameraAnchor : MonoBehaviour
{
    public tk2dBaseSprite.Anchor AnchorPoint;
}

public static class tk2dUITime
{
    public static float deltaTime { get { return Time.deltaTime; } }
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown, OnUp, OnRelease;
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "", SendMessageOnUpMethodName = "",
        SendMessageOnClickMethodName = "", SendMessageOnReleaseMethodName = "";

    public void Press()
    {
        if (OnDown != null) OnDown();
        Send(SendMessageOnDownMethodName);
    }

    // A release over the item: up, click, release.
    public void Release()
    {
        if (OnUp != null) OnUp();
        Send(SendMessageOnUpMethodName);
        Send(SendMessageOnClickMethodName);
        if (OnRelease != null) OnRelease();
        Send(SendMessageOnReleaseMethodName);
    }

    public void SimulateClick()
    {
        Press();
        Release();
    }

    void Send(string method)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
            sendMessageTarget.SendMessage(method, this);
    }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent;
}

// A vertical scroll area: Value (0..1) places contentContainer between top and bottom. A change of Value sends
// SendMessageOnScrollMethodName to SendMessageTarget. A drag (the mouse held and moved) scrolls it with the finger:
// a finger moving down by a world unit pulls the content down, showing a unit more of what lies above.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public GameObject contentContainer;
    public float ContentLength, VisibleAreaLength;
    public GameObject SendMessageTarget;
    public string SendMessageOnScrollMethodName = "";
    float value, dragY;
    bool dragging;

    public float Value
    {
        get { return value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            bool changed = clamped != this.value;
            this.value = clamped;
            if (contentContainer != null)
            {
                var p = contentContainer.transform.localPosition;
                p.y = this.value * Mathf.Max(0f, ContentLength - VisibleAreaLength);
                contentContainer.transform.localPosition = p;
            }
            if (changed && SendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
                SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this);
        }
    }

    void Update()
    {
        Camera cam = Camera.main;
        if (cam == null || !Input.GetMouseButton(0)) { dragging = false; return; }
        float y = cam.ScreenToWorldPoint(Input.mousePosition).y;
        float range = ContentLength - VisibleAreaLength;
        if (dragging && range > 0f && y != dragY) Value -= (y - dragY) / range;
        dragY = y;
        dragging = true;
    }

    // Content length is the span of the active items' local heights in the container.
    public void CalculateContentAndVisibleLength()
    {
        if (contentContainer == null) return;
        float min = 0f, max = 0f;
        bool any = false;
        var t = contentContainer.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            float y = child.localPosition.y;
            min = any ? Mathf.Min(min, y) : y;
            max = any ? Mathf.Max(max, y) : y;
            any = true;
        }
        ContentLength = max - min;
    }
}
