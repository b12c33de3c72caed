/*
 * Exercises the popup path of Scene end to end. A layout file written to a temporary Resources
 * folder is loaded by ShowPopup, and the handler receives the opening parameter. The value given
 * to ClosePopup then reaches the opener's callback once the player loop has run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SceneProbePopupHandler : MonoBehaviour, IPopupWnd
    {
        /// <summary>
        /// Records the parameter passed in OnEnterPopup, so the test can read it back from the open
        /// popup's component.
        /// </summary>
        public object param;
        public void DoDataExchange() { }
        public void OnEnterPopup(object param) { this.param = param; }
        public void OnLeavePopup() { }
    }

    public class SceneTests
    {
        [Fact]
        public void ClosePopupHandsResultToOpenersCallback()
        {
            // The popup prefab is a one-line layout in a Resources folder of its own.
            string data = Path.Combine(Path.GetTempPath(), "scene-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "Resources", "Popups"));
            File.WriteAllText(Path.Combine(data, "Resources", "Popups", "SceneProbePopup.layout"), "SceneProbePopup | SceneProbePopupHandler\n");
            bool answered = false;
            object result = null;
            string assets = Application.dataPath;
            // Application.dataPath points at the temporary folder only while ShowPopup runs, so
            // the layout is found there; the finally block restores it even if ShowPopup throws.
            Application.dataPath = data;
            try { Scene.ShowPopup("SceneProbePopup", "param", r => { answered = true; result = r; }); }
            finally { Application.dataPath = assets; }

            Assert.True(Scene.IsPopupOpen("SceneProbePopup"));
            Assert.Equal("param", Scene.CurrentPopup().GetComponent<SceneProbePopupHandler>().param);
            Scene.ClosePopup("SceneProbePopup", 42);
            // Pumps the player loop until the callback has set answered, bounded by 60. This way
            // the test holds whether the close is delivered at once or in a later pass.
            PlayerLoop.RunUntil(() => answered, 60);
            Assert.Equal(42, result);
            Assert.False(Scene.IsPopupOpen("SceneProbePopup"));
            Directory.Delete(data, true);
        }
    }
}
