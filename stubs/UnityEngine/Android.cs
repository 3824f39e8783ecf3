// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject). There is no phone:
// UnityPlayer's current activity answers the calls the scripts make. getUID answers by SendMessage
// with the identity from this machine's setting (AndroidBridge.Uid); every call is recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public static class AndroidBridge
    {
        /// <summary>The phone's identity, "uid~gameVer~cid~gameUid~merchant", set by the host from its settings.</summary>
        public static string Uid = "";
        /// <summary>Every call made on the activity, e.g. "moreGame".</summary>
        public static readonly List<string> Calls = new List<string>();
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args)
        {
            AndroidBridge.Calls.Add(method);
            if (method == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable r) { AndroidBridge.Calls.RemoveAt(AndroidBridge.Calls.Count - 1); r(); }
            else if (method == "moreGame") Console.WriteLine("[phone] moreGame: the store's page of more games");
            else if (method == "getUID" && args.Length == 2)
                GameObject.Find((string)args[0])?.SendMessage((string)args[1], AndroidBridge.Uid);
        }
        public T Call<T>(string method, params object[] args) { Call(method, args); return default; }
        public T GetStatic<T>(string field) =>
            field == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("currentActivity") : default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
