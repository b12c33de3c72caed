// Stand-in for UnityEngine.Events, UnityEngine.EventSystems and UnityEngine.UI: events, buttons, toggles,
// input fields, sliders, texts, images, canvases. The host presses a button or toggle, or types into a field,
// through the same calls a pointer would reach (Button.Press, Toggle.Press, InputField.Type).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);

    public abstract class UnityEventBase
    {
        // Persistent calls, as a layout wires them: "@path" objects' method names.
        public List<KeyValuePair<Object, string>> persistentCalls = new List<KeyValuePair<Object, string>>();
        /// <summary>
        /// Persistent calls are delivered by SendMessage with the event's argument, so a GameObject
        /// target reaches every component with that method name, and a missing method is skipped
        /// silently. Unity instead binds each call to one target object's method.
        /// </summary>
        protected void InvokePersistent(object arg)
        {
            foreach (var call in persistentCalls.ToArray())
                if (call.Key is GameObject g) g.SendMessage(call.Value, arg, SendMessageOptions.DontRequireReceiver);
                else if (call.Key is Component c) c.SendMessage(call.Value, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();
        List<UnityAction> Calls => calls ?? (calls = new List<UnityAction>());
        public void AddListener(UnityAction a) => Calls.Add(a);
        public void RemoveAllListeners() => Calls.Clear();
        public void Invoke() { InvokePersistent(null); foreach (UnityAction a in Calls.ToArray()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        List<UnityAction<T0>> Calls => calls ?? (calls = new List<UnityAction<T0>>());
        public void AddListener(UnityAction<T0> a) => Calls.Add(a);
        public void Invoke(T0 v) { InvokePersistent(v); foreach (UnityAction<T0> a in Calls.ToArray()) a(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem es) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem es) : base(es) { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() { if (current == null) current = this; }
        void OnDisable() { if (current == this) current = null; }
        /// <summary>
        /// Unlike Unity, which answers whether the pointer is over UI, both overloads here always
        /// return false.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int id) => false;

        // What a finger does on a UI object: Down, then Up (up and click); Tap is both at once. Each returns whether
        // any handler took it.
        public static bool Tap(GameObject target) => Down(target) | Up(target);
        public static bool Down(GameObject target)
        {
            var e = new PointerEventData(current);
            foreach (var h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
            return target.GetComponents<IPointerDownHandler>().Length > 0;
        }
        public static bool Up(GameObject target)
        {
            var e = new PointerEventData(current);
            foreach (var h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
            foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
            return target.GetComponents<IPointerUpHandler>().Length + target.GetComponents<IPointerClickHandler>().Length > 0;
        }
    }

    /// <summary>
    /// Only five of Unity's trigger types are defined here; drag, scroll, select and the others
    /// have no value.
    /// </summary>
    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();
        void Execute(EventTriggerType id, BaseEventData e) { foreach (Entry en in triggers.ToArray()) if (en.eventID == id) en.callback.Invoke(e); }
        public virtual void OnPointerDown(PointerEventData e) => Execute(EventTriggerType.PointerDown, e);
        public virtual void OnPointerUp(PointerEventData e) => Execute(EventTriggerType.PointerUp, e);
        public virtual void OnPointerClick(PointerEventData e) => Execute(EventTriggerType.PointerClick, e);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        /// <summary>
        /// Unlike Unity, which resizes the rect to the sprite's size, this does nothing here.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>()) { if (!g.interactable) return false; if (g.ignoreParentGroups) break; }
            return true;
        }
        public virtual void OnPointerDown(PointerEventData e) { }
        public virtual void OnPointerUp(PointerEventData e) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData e) => Press();
        // What a tap does: nothing unless the button is active and interactable.
        public void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                // Unlike Unity, which fades the graphic's alpha, this stub switches the graphic's
                // enabled flag.
                if (graphic != null) graphic.enabled = value;
                if (value && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }
        public virtual void OnPointerClick(PointerEventData e) => Press();
        // In a group that allows none off, a tap on the toggle that is on leaves it on.
        public void Press() { if (IsActive() && IsInteractable() && !(isOn && group != null && !group.allowSwitchOff)) isOn = !isOn; }
    }

    // Toggles whose group is this one: turning one on turns the others off.
    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal void NotifyToggleOn(Toggle on)
        {
            foreach (Toggle t in FindObjectsOfType<Toggle>()) if (t != on && t.group == this) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public int characterLimit;
        public Text textComponent;
        public bool readOnly;
        [SerializeField] string m_Text = "";
        public string text
        {
            get => m_Text;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        // What a user's typing does: the text changes, then editing ends.
        public void Type(string value)
        {
            if (!IsActive() || !IsInteractable() || readOnly) return;
            text = value;
            onEndEdit.Invoke(text);
        }
    }

    public class GraphicRaycaster : UIBehaviour { }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Unlike Unity, which recalculates layout at once, this does nothing, so no sizes or
        /// positions change.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform r) { }
    }
}
