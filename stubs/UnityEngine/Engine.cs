// Stand-in for Unity's player loop, which the console player and the tests drive: scenes built in
// code, the life cycle (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI,
// OnDisable, OnDestroy), deferred Destroy, trigger messages and application pause.
// This class is not part of Unity's API; it is what the engine does behind the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke
        {
            public readonly MonoBehaviour Target;
            public readonly string Method;
            public readonly double Time;
            public PendingInvoke(MonoBehaviour target, string method, double time) { Target = target; Method = method; Time = time; }
        }

        private class PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        /// <summary>
        /// Raised when a fresh world starts, so stand-ins can clear what they keep in static fields.
        /// </summary>
        public static event Action WorldReset;

        public static TextWriter Output = Console.Out;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
        private static readonly List<PendingDestroy> _destroyQueue = new List<PendingDestroy>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly HashSet<string> _reported = new HashSet<string>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static int _suspend;
        private static string _pendingScene;
        private static double _fixedTime;

        /// <summary>
        /// Exceptions thrown by scripts, as Unity's console would show them; the game goes on.
        /// </summary>
        public static readonly List<string> Errors = new List<string>();

        public static string CurrentScene { get; private set; }

        #region World
        /// <summary>
        /// Destroys everything, clears time, input and errors, and loads PlayerPrefs from the file
        /// (none keeps them in memory only).
        /// </summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in _objects.ToArray()) DestroyNow(go);
            _objects.Clear();
            _behaviours.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            _destroyQueue.Clear();
            _scenes.Clear();
            Errors.Clear();
            _reported.Clear();
            _pendingScene = null;
            CurrentScene = null;
            _suspend = 0;
            _fixedTime = 0;
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            GUILayout.Reset();
            Application.Reset();
            PlayerPrefs.Load(prefsFile);
            if (WorldReset != null) WorldReset();
        }

        public static void RegisterScene(string sceneName, Action build) { _scenes[sceneName] = build; }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject root in _objects.Where(o => o.transform._parent == null && !o._isPrefab).ToArray())
                foreach (GameObject go in Walk(root)) yield return go;
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform._children.ToArray())
                foreach (GameObject inner in Walk(child.gameObject)) yield return inner;
        }

        /// <summary>
        /// Keeps an object and its children out of the scene: no life cycle, not found, and its
        /// clones are live.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            go._isPrefab = true;
            go._dontDestroyOnLoad = true;
        }

        /// <summary>
        /// Unloads the current scene (all but DontDestroyOnLoad objects), builds the named one with
        /// every object and field in place, then wakes it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            _pendingScene = sceneName;
            while (_pendingScene != null)
            {
                string next = _pendingScene;
                _pendingScene = null;
                Action build;
                if (!_scenes.TryGetValue(next, out build))
                {
                    Debug.LogError("Scene '" + next + "' couldn't be loaded because it has not been added to the build settings");
                    return;
                }
                foreach (GameObject go in _objects.Where(o => o.transform._parent == null && !o._dontDestroyOnLoad).ToArray()) DestroyNow(go);
                CurrentScene = next;
                List<GameObject> before = _objects.ToList();
                BeginSuspend();
                try
                {
                    build();
                }
                finally
                {
                    EndSuspend();
                }
                foreach (GameObject go in _objects.Except(before).Where(o => o.transform._parent == null).ToArray()) Activate(go);
            }
        }

        /// <summary>
        /// Application.LoadLevel: the scene loads once the current frame, or the current load, ends.
        /// </summary>
        internal static void RequestScene(string sceneName) { _pendingScene = sceneName; }
        #endregion

        #region Registration and life cycle
        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static void BeginSuspend() { _suspend++; }
        internal static void EndSuspend() { _suspend--; }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) _behaviours.Add(mb);
            ParticleSystem ps = c as ParticleSystem;
            if (ps != null) ParticleSystem.All.Add(ps);
            if (_suspend == 0 && !c.gameObject.InPrefab && c.gameObject.activeInHierarchy && mb != null) Wake(mb);
        }

        /// <summary>
        /// Awake (once) and OnEnable for every behaviour of an active object and its active
        /// children.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (_suspend > 0 || go.InPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb._destroyed && go.activeInHierarchy) Wake(mb);
            }
            foreach (Transform child in go.transform._children.ToArray()) Activate(child.gameObject);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb._awoken)
            {
                mb._awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb._enabled && !mb._onEnabled && !mb._destroyed && mb.gameObject.activeInHierarchy)
            {
                mb._onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                mb.StopAllCoroutines();
                if (mb._onEnabled)
                {
                    mb._onEnabled = false;
                    Call(mb, "OnDisable", null);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
                if (child.gameObject._activeSelf) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (_suspend > 0 || go.InPrefab) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || _suspend > 0 || !mb._awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb._enabled) Wake(mb);
            else if (mb._onEnabled)
            {
                mb._onEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (_destroyQueue.Exists(d => ReferenceEquals(d.Target, obj))) return;
            _destroyQueue.Add(new PendingDestroy { Target = obj, Time = Time.timeAsDouble + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy && !go.InPrefab) Deactivate(go);
                foreach (Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go._components.ToArray()) DestroyComponent(c);
                go._destroyed = true;
                if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
                _objects.Remove(go);
            }
            else if (comp != null)
            {
                if (comp is Transform) return;
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb._onEnabled)
                {
                    mb._onEnabled = false;
                    Call(mb, "OnDisable", null);
                }
                DestroyComponent(comp);
                comp.gameObject._components.Remove(comp);
            }
            else obj._destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                Invokes.RemoveAll(i => i.Target == mb);
                if (mb._awoken) Call(mb, "OnDestroy", null);
                _behaviours.Remove(mb);
            }
            c._destroyed = true;
        }
        #endregion

        #region Messages
        private static MethodInfo FindMethod(Type type, string methodName)
        {
            Dictionary<string, MethodInfo> cache;
            if (!_methods.TryGetValue(type, out cache)) _methods[type] = cache = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (cache.TryGetValue(methodName, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                if (found != null) break;
            }
            cache[methodName] = found;
            return found;
        }

        /// <summary>
        /// Calls a message method by name; an IEnumerator result runs as a coroutine. Exceptions
        /// are reported and the game goes on, as in Unity.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string methodName, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                if (routine != null) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException);
            }
            return true;
        }

        internal static void ReportException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message;
            Errors.Add(text + "\n" + e.StackTrace);
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0];
            if (_reported.Add(text + where)) Output.WriteLine(text);
        }
        #endregion

        #region Frames
        private static bool Runs(MonoBehaviour mb)
        {
            return !mb._destroyed && mb._awoken && mb._enabled && !mb.gameObject.InPrefab && mb.gameObject.activeInHierarchy;
        }

        private static void Broadcast(string methodName, object arg, bool startedOnly)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
                if (Runs(mb) && (!startedOnly || mb._started)) Call(mb, methodName, arg);
        }

        /// <summary>
        /// One frame of the given length: the destroys left by commands typed since the last frame,
        /// fixed steps with triggers, Start, Update, Invoke, coroutines, Start of what they created,
        /// LateUpdate, OnGUI, then the deferred destroys and scene loads.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            DestroyDue();
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            while (_fixedTime + Time.fixedDeltaTime <= Time.timeAsDouble + 1e-9)
            {
                _fixedTime += Time.fixedDeltaTime;
                Time._inFixedStep = true;
                Broadcast("FixedUpdate", null, true);
                Physics2D.Step();
                Time._inFixedStep = false;
            }
            RunStarts();
            // A behaviour created or switched on during the Update pass gets its first Update in
            // the next frame; its Start and LateUpdate still run in this one.
            foreach (MonoBehaviour mb in _behaviours.Where(b => Runs(b) && b._started).ToArray())
                if (Runs(mb)) Call(mb, "Update", null);
            foreach (PendingInvoke invoke in Invokes.Where(i => i.Time <= Time.timeAsDouble).OrderBy(i => i.Time).ToArray())
            {
                Invokes.Remove(invoke);
                if (invoke.Target) Call(invoke.Target, invoke.Method, null);
            }
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c._done || !c._owner || !c._owner.gameObject.activeInHierarchy) c._done = true;
                else if (c.Ready) c.Step();
            }
            RunStarts();
            Broadcast("LateUpdate", null, true);
            ParticleSystem.StepAll(Time.deltaTime);
            GUILayout.BeginFrame();
            Broadcast("OnGUI", null, true);
            Coroutines.RemoveAll(c => c._done);
            foreach (MonoBehaviour mb in _behaviours) mb._coroutines.RemoveAll(c => c._done);
            DestroyDue();
            if (_pendingScene != null) LoadScene(_pendingScene);
        }

        private static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour mb in _behaviours.ToArray())
                {
                    if (!Runs(mb) || mb._started) continue;
                    mb._started = started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        /// <summary>
        /// Carries out the destroys that are due; a command typed between frames is part of the
        /// frame before, so what it destroyed is gone before the next frame's scripts run.
        /// </summary>
        private static void DestroyDue()
        {
            foreach (PendingDestroy d in _destroyQueue.Where(x => x.Time <= Time.timeAsDouble + 1e-9).ToArray())
            {
                _destroyQueue.Remove(d);
                if (d.Target) DestroyNow(d.Target);
            }
        }

        /// <summary>
        /// Frames at the target frame rate (60 when it is not set) for the given seconds of game
        /// time.
        /// </summary>
        public static void Run(float seconds)
        {
            float step = FrameLength;
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / step));
            for (int i = 0; i < frames; i++) Frame(step);
        }

        public static float FrameLength
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }
        }

        /// <summary>
        /// The application going to the background (true) or coming back (false).
        /// </summary>
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused, false);
            Broadcast("OnApplicationFocus", !paused, false);
        }
        #endregion
    }
}
