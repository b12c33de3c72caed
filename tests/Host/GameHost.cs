using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Tests
{
    // Starts the game as the example does (repository root as working directory, a fresh data folder, scene 0),
    // with the stand-in game server in-process on a free loopback port.
    public sealed class GameHost : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly GameServer.Server Server;

        public GameHost(bool agreed = true, string phoneUser = "qa1")
        {
            Directory.SetCurrentDirectory(Root);
            Application.dataPath = Path.Combine(Root, "Assets");
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bubble-tests", Guid.NewGuid().ToString("N"));
            Phone.UserId = phoneUser;
            Server = new GameServer.Server(Path.Combine(Root, "stubs", "GameServer", "seed.json"));
            Server.Start(0);
            PlayerPrefs.SetString("bubble_ip", "127.0.0.1");
            PlayerPrefs.SetString("bubble_post", Server.Port.ToString());
            UnityEngine.Networking.WebHosts.Send(Path.Combine(Root, "stubs", "GameServer", "hosts.txt"), "127.0.0.1:" + Server.Port);
            if (agreed) { PlayerPrefs.SetInt("popAgreeMent", 1); PlayerPrefs.SetInt("Agree_XiYi", 1); }
            SceneManager.Load("0");
            Frames(3);
        }

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        // Runs frames at the pace of wall time (the server answers in wall time) until the condition holds.
        public bool Until(Func<bool> condition, float seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            return true;
        }

        public void Frames(int n) { for (int i = 0; i < n; i++) { PlayerLoop.RunFrame(); Thread.Sleep(2); } }

        public static T Open<T>() where T : BaseUI => UnityEngine.Object.FindObjectOfType<T>();

        // An object by its path from a panel's (or any active object's) name; a clone "X(Clone)" answers to "X".
        public static GameObject Find(string path)
        {
            string head = path.Split('/')[0];
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.name.Replace("(Clone)", "") != head) continue;
                Transform found = path == head ? t : t.Find(path.Substring(head.Length + 1));
                if (found != null) return found.gameObject;
            }
            throw new Exception("no object " + path);
        }

        // A tap on a panel's button or toggle, by its path from the panel's prefab root.
        public void Press(string path)
        {
            Assert(EventSystem.current != null && EventSystem.current.isActiveAndEnabled, "the UI takes no input now");
            EventSystem.Tap(Find(path));
            Frames(1);
        }

        // A click on a tk2d UI item (the buttons of the game's scenes and popups), by its path.
        public void Click(string path) { Find(path).GetComponent<tk2dUIItem>().SimulateClick(); Frames(1); }

        // A touch at a screen point: pressed for a frame, then released (the example's "touch x y").
        public void Touch(Vector3 screen) { Input.SetMouse(screen, true); Frames(1); Input.SetMouse(screen, false); Frames(1); }

        // The login button, then frames until the hall has opened and started.
        public void LogIn()
        {
            Press("LoginPanel/loginBtn");
            Assert(Until(() => Open<HallPanelHandler>() != null), "the hall did not open");
            Frames(2);
        }

        public void Type(string path, string text) { Find(path).GetComponent<InputField>().Type(text); Frames(1); }

        public string Text(string path) => Find(path).GetComponent<Text>().text;

        static void Assert(bool ok, string why) { if (!ok) throw new Exception(why); }

        public void Dispose()
        {
            Server.Stop();
            PlayerLoop.Reset();
            Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
