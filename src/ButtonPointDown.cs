/*
 * Tracks press and release on a UI element through Unity's pointer events, calling onPressDown on
 * press and onPressUp with the held time on release; IsPointerDown reports the current state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ButtonPointDown : MonoBehaviour, IPointerDownHandler,IEventSystemHandler,IPointerUpHandler
{
    private bool pointDown;
    private float m_startTime = 0;
    public UnityAction onPressDown = null;
    public UnityAction<float> onPressUp = null;

    public void OnPointerDown(PointerEventData eventData)
    {
        pointDown = true;
        m_startTime = Time.realtimeSinceStartup;

        if (onPressDown != null)
        {
            onPressDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointDown = false;

        if (onPressUp != null)
        {
            // Real time since startup ignores Time.timeScale, so down at 12.0 and up at 12.75
            // reports 0.75 seconds even while the game is paused.
            var pressTime = Time.realtimeSinceStartup - m_startTime;
            onPressUp(pressTime);
        }
    }

    public bool IsPointerDown()
    {
        return pointDown; 
    }
}
