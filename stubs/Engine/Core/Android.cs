// Stand-in for the phone's Java side (AndroidJavaClass/AndroidJavaObject) and Android permissions.
// Every call is recorded; the answers that the Java side would send back through UnitySendMessage are
// made by handlers registered in AndroidPhone.Answers (by Java method name). With no handler a call
// returns the default of its type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidPhone
    {
        public struct Call { public string target, method; public object[] args; }
        public static readonly List<Call> Calls = new List<Call>();
        public static readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
        static AndroidPhone() { Phone.Install(); }

        // As the Java side's UnityPlayer.UnitySendMessage: delivered on the main thread in the next frame.
        public static void UnitySendMessage(string objectName, string method, string message) =>
            PlayerLoop.Post(() => GameObject.Find(objectName)?.SendMessage(method, message, SendMessageOptions.DontRequireReceiver));

        internal static object Invoke(string target, string method, object[] args)
        {
            Calls.Add(new Call { target = target, method = method, args = args });
            return Answers.TryGetValue(method, out Func<object[], object> answer) ? answer(args) : null;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args) => AndroidPhone.Invoke(className, method, args);
        public T Call<T>(string method, params object[] args) => Convert<T>(AndroidPhone.Invoke(className, method, args));
        public T GetStatic<T>(string field)
        {
            object v = AndroidPhone.Invoke(className, field, new object[0]);
            if (v == null && typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) v = new AndroidJavaObject(className + "." + field);
            return Convert<T>(v);
        }
        static T Convert<T>(object v) => v == null ? default : (T)v;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        static readonly HashSet<string> granted = new HashSet<string>();
        public static bool HasUserAuthorizedPermission(string p) => granted.Contains(p);
        // The stand-in user grants what is asked.
        public static void RequestUserPermission(string p) { AndroidPhone.Invoke("Permission", "RequestUserPermission", new object[] { p }); granted.Add(p); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The game only imports this namespace.
    internal class NamespaceMarker { }
}
