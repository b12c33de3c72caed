using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio.Diagnostics;
using UnityEngine;

// The game's own scenes, popups and overlays inside a Unity scene.
// A scene is the child of the root "3.GameScene" named like it: placed by the Unity scene's layout, or made from the
// Resources prefab "Scenes/<name>". One is current; a scene left is kept inactive for the next visit. A scene left
// active in the layout is entered when its Unity scene loads (Scene hooks Unity scene loads from its first use).
// A popup is made from the Resources prefab "Popups/<name>" under the root "4.Popup" and destroyed when it closes.
// An overlay is found or made like a scene, from "Overlays/<name>", under the root "5.Overlay".
// Handlers get DoDataExchange, then OnEnterScene / OnEnterPopup / OnEnterUIOveray(param). A popup gets the message
// OnDidEnterPopup after its show animation (an IAnimationHandler on it), OnLeavePopup when its closing starts, and the
// opener's callback gets the close result after the hide animation. The back key sends OnEscape to the top popup.
public static class Scene
{
    const string SceneRoot = "3.GameScene", PopupRoot = "4.Popup", OverlayRoot = "5.Overlay";
    const float TransitionTime = 0.3f;

    class Popup
    {
        public string name;
        public object param;
        public Action<object> onClose;
        public GameObject go;
        public IPopupWnd handler;
    }

    static GameObject currentScene;
    static readonly List<string> history = new List<string>();
    static readonly Queue<KeyValuePair<string, object>> sceneRequests = new Queue<KeyValuePair<string, object>>();
    static bool changing;
    static int generation;
    static readonly Transition transition = new FadeTransition();
    static readonly List<Popup> popups = new List<Popup>();
    static readonly Queue<Popup> popupQueue = new Queue<Popup>();
    static readonly List<GameObject> overlays = new List<GameObject>();
    static MessageBlock block;

    static Scene()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (loaded, mode) => OnUnitySceneLoaded();
        TaskManager.StartCoroutine(CoBackKey());
    }

    public static Camera SceneCamera { get { return CameraOf(currentScene); } }

    public static Camera PopupCamera { get { return CameraOf(CurrentPopup()); } }

    public static Camera TopOverlayCamera { get { return CameraOf(overlays.Count > 0 ? overlays[overlays.Count - 1] : null); } }

    public static GameObject CurrentScene() { return currentScene; }

    public static GameObject CurrentPopup() { return popups.Count > 0 ? popups[popups.Count - 1].go : null; }

    // Changes scene after the caller has finished, one request after another: the transition covers the old scene,
    // which is left, then the new one is entered and uncovered.
    public static void ChangeTo(string name, object param = null)
    {
        sceneRequests.Enqueue(new KeyValuePair<string, object>(name, param));
        if (!changing)
        {
            changing = true;
            TaskManager.StartCoroutine(CoChangeScenes(generation));
        }
    }

    public static void ClearHistory() { history.Clear(); }

    // Synchronous: the first active T takes the message now.
    public static void SendMessage<T>(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) where T : Component
    {
        T target = UnityEngine.Object.FindObjectOfType<T>();
        if (target != null)
            target.SendMessage(method, value, options);
        else if (options == SendMessageOptions.RequireReceiver)
            Debugger.LogError("Scene.SendMessage " + method + " : no " + typeof(T).Name);
    }

    // Opens the popup now, above any open one.
    public static void ShowPopup(string name, object param = null, Action<object> onClose = null)
    {
        Open(new Popup { name = name, param = param, onClose = onClose });
    }

    // Opens the popup once no popup is open and those queued before it have had their turn.
    public static void QueuePopup(string name, object param = null, Action<object> onClose = null)
    {
        var popup = new Popup { name = name, param = param, onClose = onClose };
        if (popups.Count == 0 && popupQueue.Count == 0)
            Open(popup);
        else
            popupQueue.Enqueue(popup);
    }

    public static void ClosePopup(string name, object result = null)
    {
        Popup popup = popups.FindLast(p => p.name == name);
        if (popup == null)
        {
            Debugger.LogWarning("Scene.ClosePopup : " + name + " is not open");
            return;
        }
        popups.Remove(popup);
        if (popup.handler != null)
            Safe(popup.handler.OnLeavePopup);
        IAnimationHandler animation = popup.go.GetComponentInChildren<IAnimationHandler>(true);
        if (animation == null)
            Closed(popup, result, generation);
        else
            TaskManager.StartCoroutine(CoClose(popup, animation, result, generation));
    }

    public static bool IsPopupOpen(string name) { return popups.Exists(p => p.name == name); }

    // Closes every popup at once, without answering their openers, and forgets the queue.
    public static void ClearAllPop()
    {
        popupQueue.Clear();
        for (int i = popups.Count - 1; i >= 0; i--)
        {
            Popup popup = popups[i];
            popups.RemoveAt(i);
            if (popup.handler != null)
                Safe(popup.handler.OnLeavePopup);
            UnityEngine.Object.Destroy(popup.go);
        }
    }

    public static void ShowOverlay(string name, object param = null)
    {
        GameObject overlay = FindOrMake(OverlayRoot, "Overlays/", name);
        if (overlay == null)
        {
            Debugger.LogError("Scene.ShowOverlay : no overlay " + name);
            return;
        }
        overlay.SetActive(true);
        overlays.Remove(overlay);
        overlays.Add(overlay);
        IUIOverlay handler = overlay.GetComponentInChildren<IUIOverlay>(true);
        if (handler != null)
            Safe(() => { handler.DoDataExchange(); handler.OnEnterUIOveray(param); });
    }

    public static void CloseOverlay(string name)
    {
        GameObject overlay = overlays.Find(o => o != null && o.name == name);
        if (overlay == null)
        {
            Debugger.LogWarning("Scene.CloseOverlay : " + name + " is not shown");
            return;
        }
        overlays.Remove(overlay);
        IUIOverlay handler = overlay.GetComponentInChildren<IUIOverlay>(true);
        if (handler != null)
            Safe(handler.OnLeaveUIOveray);
        overlay.SetActive(false);
    }

    // Covers the topmost view with the "MessageBlock" prefab (with the text, if given) until Unlock.
    // Not counted: one Unlock lifts any number of Locks.
    public static void Lock(string message = null)
    {
        Camera cam = TopOverlayCamera;
        if (cam == null) cam = PopupCamera;
        if (cam == null) cam = SceneCamera;
        if (cam == null)
            return;
        if (block == null)
        {
            MessageBlock prefab = Resources.Load<MessageBlock>("MessageBlock");
            if (prefab == null)
                return;
            block = UnityEngine.Object.Instantiate(prefab);
        }
        block.gameObject.SetActive(true);
        if (message != null)
            block.Text = message;
        block.Show(cam);
    }

    public static void Unlock()
    {
        if (block != null && block.gameObject.activeSelf)
            block.Hide();
    }

    // The object under the scene root that holds the scene of this object.
    public static GameObject FindSceneRoot(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<IGameScene>() != null)
                return t.gameObject;
        return null;
    }

    // The box around the object's renderers, starting from its own position.
    public static Bounds GetRenderBound(GameObject go)
    {
        var bound = new Bounds(go.transform.position, Vector3.zero);
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
            bound.Encapsulate(r.bounds);
        return bound;
    }

    // The back key goes to the top popup's OnEscape.
    static IEnumerator CoBackKey()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && popups.Count > 0)
                popups[popups.Count - 1].go.SendMessage("OnEscape", SendMessageOptions.DontRequireReceiver);
            yield return null;
        }
    }

    static IEnumerator CoChangeScenes(int gen)
    {
        yield return null;
        while (gen == generation && sceneRequests.Count > 0)
        {
            KeyValuePair<string, object> request = sceneRequests.Dequeue();
            GameObject next = FindOrMake(SceneRoot, "Scenes/", request.Key);
            if (next == null)
            {
                Debugger.LogError("Scene.ChangeTo : no scene " + request.Key);
                continue;
            }
            if (currentScene != null)
            {
                yield return transition.CoTransitionOut(TransitionTime);
                if (gen != generation)
                    yield break;
                GameObject left = currentScene;
                IGameScene leaving = left.GetComponent<IGameScene>();
                if (leaving != null)
                    Safe(leaving.OnLeaveScene);
                history.Add(left.name);
                left.SetActive(false);
            }
            currentScene = next;
            next.SetActive(true);
            IGameScene entering = next.GetComponent<IGameScene>();
            if (entering != null)
                Safe(() => { entering.DoDataExchange(); entering.OnEnterScene(request.Value); });
            yield return transition.CoTransitionIn(TransitionTime);
        }
        if (gen == generation)
            changing = false;
    }

    static void Open(Popup popup)
    {
        GameObject prefab = Resources.Load<GameObject>("Popups/" + popup.name);
        if (prefab == null)
        {
            Debugger.LogError("Scene : no popup prefab Popups/" + popup.name);
            return;
        }
        popup.go = UnityEngine.Object.Instantiate(prefab, Root(PopupRoot), false);
        popup.go.name = popup.name;
        popup.handler = popup.go.GetComponentInChildren<IPopupWnd>(true);
        popups.Add(popup);
        if (popup.handler != null)
            Safe(() => { popup.handler.DoDataExchange(); popup.handler.OnEnterPopup(popup.param); });
        TaskManager.StartCoroutine(CoDidEnter(popup, popup.go.GetComponentInChildren<IAnimationHandler>(true)));
    }

    static IEnumerator CoDidEnter(Popup popup, IAnimationHandler animation)
    {
        if (animation != null)
            yield return animation.CoShowAnimation();
        if (popups.Contains(popup))
            popup.go.SendMessage("OnDidEnterPopup", SendMessageOptions.DontRequireReceiver);
    }

    static IEnumerator CoClose(Popup popup, IAnimationHandler animation, object result, int gen)
    {
        yield return animation.CoHideAnimation();
        Closed(popup, result, gen);
    }

    static void Closed(Popup popup, object result, int gen)
    {
        UnityEngine.Object.Destroy(popup.go);
        if (gen != generation)
            return;
        if (popup.onClose != null)
            Safe(() => popup.onClose(result));
        if (popups.Count == 0 && popupQueue.Count > 0)
            Open(popupQueue.Dequeue());
    }

    static void OnUnitySceneLoaded()
    {
        generation++;
        changing = false;
        currentScene = null;
        sceneRequests.Clear();
        history.Clear();
        popups.Clear();
        popupQueue.Clear();
        overlays.Clear();
        GameObject root = GameObject.Find(SceneRoot);
        if (root == null)
            return;
        foreach (Transform child in root.transform)
            if (child.gameObject.activeSelf && child.GetComponent<IGameScene>() != null)
            {
                ChangeTo(child.name);
                return;
            }
    }

    static Transform Root(string name)
    {
        GameObject root = GameObject.Find(name);
        return (root != null ? root : new GameObject(name)).transform;
    }

    static GameObject FindOrMake(string rootName, string folder, string name)
    {
        Transform root = Root(rootName);
        Transform placed = root.Find(name);
        if (placed != null)
            return placed.gameObject;
        GameObject prefab = Resources.Load<GameObject>(folder + name);
        if (prefab == null)
            return null;
        GameObject made = UnityEngine.Object.Instantiate(prefab, root, false);
        made.name = name;
        return made;
    }

    static Camera CameraOf(GameObject go)
    {
        return go == null ? null : go.GetComponentInChildren<Camera>(true);
    }

    // A handler's exception is logged, as Unity does, and does not stop the framework.
    static void Safe(Action action)
    {
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }
}
