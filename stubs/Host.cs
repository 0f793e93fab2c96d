// Stand-in for the Unity engine (UnityEngine): the host's part, which Unity itself plays. A run builds
// a scene's objects, sets their fields as the inspector would, then steps frames: pending Awake and
// OnEnable, Start, FixedUpdate, Update, due invokes and coroutines, end-of-frame destroys and a
// pending level load; Chartboost's answers come at the start of a frame. It also records what the
// engine was asked to do outside the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ChartboostSDK;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;

        /// <summary>Each Debug message, as "Log: ", "Warning: " or "Error: " and the text.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool HasQuit;

        /// <summary>Steps one frame of the given length in seconds, before Time.timeScale.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Chartboost.Deliver();
            // Unity runs Awake and OnEnable as soon as a script is created on an active object.
            // This stub defers them to the next Step and loops, so scripts created during an Awake
            // are awoken in the same Step.
            for (List<MonoBehaviour> pending = Scripts(s => !s.awoken); pending.Count > 0; pending = Scripts(s => !s.awoken))
            {
                foreach (MonoBehaviour s in pending)
                {
                    if (!s || !s.gameObject.activeInHierarchy) continue;
                    s.awoken = true;
                    Call(s, "Awake", null);
                    if (s && s.enabled && s.gameObject.activeInHierarchy) Call(s, "OnEnable", null);
                }
            }
            foreach (MonoBehaviour s in Scripts(s => s.awoken && !s.started && s.enabled))
            {
                s.started = true;
                IEnumerator routine = Call(s, "Start", null) as IEnumerator;
                if (routine != null) StartCoroutine(s, routine);
            }
            Send("FixedUpdate");
            // Each Step sends FixedUpdate once whatever its length and sends no LateUpdate. Unity
            // runs FixedUpdate on its own fixed timestep, zero or more times a frame, and sends
            // LateUpdate after Update.
            Send("Update");
            RunTimers();
            foreach (Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
            destroyQueue.Clear();
            if (Application.levelToLoad != null)
            {
                foreach (GameObject g in objects.ToArray())
                    if (g && !g.transform.parent && !g.keepOnLoad && !g.isPrefab) g.DestroyNow();
                Application.loadedLevelName = Application.levelToLoad;
                Application.levelToLoad = null;
                Time.timeSinceLevelLoad = 0f;
            }
            keys.Clear();
        }

        /// <summary>The key is down, and up, during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>Keeps the object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static void HoldPrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
        }

        /// <summary>Clears every object, PlayerPrefs, the clocks, the records and the ad stand-ins.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g && !g.transform.parent) g.DestroyNow();
            objects.Clear();
            destroyQueue.Clear();
            timers.Clear();
            keys.Clear();
            Logs.Clear();
            OpenedUrls.Clear();
            HasQuit = false;
            frame = 0;
            PlayerPrefs.prefs.Clear();
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0f;
            Time.timeScale = 1f;
            Application.loadedLevelName = string.Empty;
            Application.levelToLoad = null;
            AudioListener.pause = false;
            Screen.SetResolution(800, 480, true);
            Chartboost.Reset();
            AdColony.Reset();
            Advertisement.Reset();
        }

        static List<MonoBehaviour> Scripts(Predicate<MonoBehaviour> match)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour && match((MonoBehaviour)c)) found.Add((MonoBehaviour)c);
            return found;
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour s in Scripts(s => s.started && s.enabled))
                if (s && s.enabled && s.gameObject.activeInHierarchy) Call(s, message, null);
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                // Here, timers and coroutines keep running while their object is inactive, whereas
                // Unity stops an object's coroutines when it is deactivated.
                if (!timers.Contains(t) || frame < t.readyFrame || Time.time < t.due) continue;
                if (!t.owner) timers.Remove(t);
                else if (t.routine != null) Resume(t);
                else
                {
                    if (t.repeat < 0f) timers.Remove(t);
                    else t.due += t.repeat;
                    Call(t.owner, t.method, null);
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Resume(new Timer(owner, null, routine, 0f, -1f));
        }

        static void Resume(Timer c)
        {
            timers.Remove(c);
            if (!c.routine.MoveNext()) return;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.due = Time.time + (wait != null ? wait.seconds : 0f);
            c.readyFrame = frame + 1;
            timers.Add(c);
        }

        internal static void ActiveChanged(Transform t, bool active)
        {
            foreach (Component c in t.gameObject.components.ToArray())
            {
                MonoBehaviour s = c as MonoBehaviour;
                if (s && s.awoken && s.enabled) Call(s, active ? "OnEnable" : "OnDisable", null);
            }
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) ActiveChanged(child, active);
        }

        internal static bool Deliver(GameObject target, string message, object value)
        {
            bool received = false;
            foreach (Component c in target.components.ToArray())
            {
                MonoBehaviour s = c as MonoBehaviour;
                if (s && Find(s.GetType(), message) != null)
                {
                    received = true;
                    Call(s, message, value);
                }
            }
            return received;
        }

        /// <summary>Calls a message by name, private ones too, with the value when it takes one.</summary>
        internal static object Call(MonoBehaviour script, string message, object value)
        {
            MethodInfo m = Find(script.GetType(), message);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
            return m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MethodInfo Find(Type type, string message)
        {
            string key = type.FullName + ":" + message;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == message && m.GetParameters().Length <= 1) found = m;
            methods[key] = found;
            return found;
        }

        internal sealed class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly IEnumerator routine;
            internal readonly float repeat;
            internal float due;
            internal int readyFrame;

            internal Timer(MonoBehaviour owner, string method, IEnumerator routine, float delay, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.routine = routine;
                this.repeat = repeat;
                due = Time.time + delay;
                readyFrame = frame + 1;
            }
        }
    }
}
