/*
 * Base class for buttons that turns EventTrigger pointer events into paired hover-over and
 * hover-out callbacks for subclasses. Awake registers four listeners on the trigger that Reset
 * cached, then calls the Initialize hook.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public abstract class UButton : MonoBehaviour
{
    // Variables
    [SerializeField, HideInInspector]
    private EventTrigger et;

    private bool isIn;
    private bool isDown;

	abstract protected void OnHoverOver();
    abstract protected void OnHoverOut();
    private void Awake()
    {
        AddEvent(EventTriggerType.PointerEnter, OnPointerEnter);
        AddEvent(EventTriggerType.PointerDown, OnPointerDown);
        AddEvent(EventTriggerType.PointerUp, OnPointerUp);
        AddEvent(EventTriggerType.PointerExit, OnPointerExit);

        Initialize();
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it stores the required
    /// EventTrigger for Awake to use.
    /// </summary>
    private void Reset()
    {
        et = GetComponent<EventTrigger>();
    }

    private void AddEvent(EventTriggerType eventType, UnityEngine.Events.UnityAction<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(callback);

        et.triggers.Add(entry);
    }

    /// <summary>
    /// Pressing calls OnHoverOver. Dragging out while pressed calls OnHoverOut, and dragging back
    /// in calls OnHoverOver again. Releasing inside calls OnHoverOut, while releasing outside calls
    /// nothing, because the exit already did.
    /// </summary>
    private void OnPointerEnter(BaseEventData data)
    {
        isIn = true;

        if (isDown)
        {
            OnHoverOver();
        }
    }

    private void OnPointerDown(BaseEventData data)
    {
        isDown = true;

        OnHoverOver();
    }

    private void OnPointerUp(BaseEventData data)
    {
        isDown = false;

        if (isIn) { OnHoverOut(); }
    }

    private void OnPointerExit(BaseEventData data)
    {
        isIn = false;

        if (isDown) { OnHoverOut(); }
    }

	// Virtual
	virtual protected void Initialize() { }
}
