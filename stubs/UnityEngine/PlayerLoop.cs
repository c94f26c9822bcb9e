// Stand-in of the Unity engine (not Unity): the player loop, scene loading and coroutines, driven by the host.
// Per frame: a pending scene load, Awake then Start of new behaviours, FixedUpdate, coroutines, the
// end-of-frame coroutines, the pending destroys; then Time.time moves on by FrameTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static string activeScene = "";
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static string pendingScene;
        private static int frameCount;
        private static bool endOfFrame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
            public bool atEndOfFrame;
        }

        // The builder makes the scene's objects, as the editor holds them.
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // A fresh start of the app: nothing left of a former run, then the first scene's first frame.
        public static void Launch(string scene)
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            fresh.Clear();
            destroys.Clear();
            routines.Clear();
            PlayerPrefs.values.Clear();
            AndroidJavaObject.Calls.Clear();
            Time.time = 0;
            RequestLoad(scene);
            Frame();
        }

        // As in Unity, the name is matched without regard to case, and the load completes at the next frame.
        internal static void RequestLoad(string name)
        {
            pendingScene = scenes.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            if (pendingScene != null)
            {
                foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList()) Remove(go);
                activeScene = pendingScene;
                pendingScene = null;
                Console.WriteLine("[Scene] " + activeScene);
                scenes[activeScene]();
            }
            List<MonoBehaviour> starting = fresh.Where(b => b.gameObject.activeInHierarchy).ToList();
            fresh.RemoveAll(starting.Contains);
            foreach (MonoBehaviour b in starting) Call(b, "Awake", null);
            // Start runs here even on a disabled behaviour, unlike Unity, which calls Start only
            // once the script is enabled.
            foreach (MonoBehaviour b in starting) Call(b, "Start", null);
            // FixedUpdate is the only per-frame message here, once a frame; Unity also calls
            // Update and LateUpdate every frame and may call FixedUpdate a different number of
            // times.
            foreach (MonoBehaviour b in Running()) Call(b, "FixedUpdate", null);
            Resume(false);
            Resume(true);
            foreach (Object obj in destroys.ToList())
            {
                if (obj is GameObject go) Remove(go);
                else if (obj is Component component && component.gameObject.components.Remove(component)) component.destroyed = true;
            }
            destroys.Clear();
            Input.held.Clear();
            frameCount++;
            Time.time += FrameTime;
        }

        // Holds the key for the next frame.
        public static void Hold(KeyCode key) { Input.held.Add(key); }

        public static void Pause(bool status)
        {
            foreach (MonoBehaviour b in Running()) Call(b, "OnApplicationPause", status);
        }

        private static List<MonoBehaviour> Running()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !fresh.Contains(b)).ToList();
        }

        private static void Remove(GameObject go)
        {
            if (go.transform.parent != null) go.transform.SetParent(null, false);
            Forget(go);
        }

        private static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform) Forget(child.gameObject);
            foreach (Component component in go.components) component.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
        {
            MethodInfo method = behaviour == null ? null
                : behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            try
            {
                if (method.Invoke(behaviour, args) is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        // Runs the coroutine at once up to its first yield, as Unity does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Advance(new Routine { owner = owner, body = body }); }

        private static void Advance(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.atEndOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.wakeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routine.frame = frameCount + (routine.atEndOfFrame && !endOfFrame ? 0 : 1);
            routines.Add(routine);
        }

        private static void Resume(bool atEndOfFrame)
        {
            endOfFrame = atEndOfFrame;
            foreach (Routine routine in routines.ToList())
            {
                // A coroutine stops here only when its owner is destroyed, unlike Unity, which
                // also stops it when the GameObject is deactivated.
                if (routine.owner == null) routines.Remove(routine);
                else if (routine.atEndOfFrame == atEndOfFrame && routine.frame <= frameCount && Time.time >= routine.wakeAt) Advance(routine);
            }
            endOfFrame = false;
        }
    }
}
