// Stand-in of the native Android ad and settings side (not the real Java activity): each call that reaches it
// is printed as "[Android] <method>(<args>)" and kept in order in Calls; it answers nothing. Its replies reach
// the game as messages by GameObject name (GameObject.SendMessage), sent by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Console.WriteLine("[Android] " + call);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
