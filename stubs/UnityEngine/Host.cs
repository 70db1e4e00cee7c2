// Stand-in for the Unity engine: the host's part. Host does what the engine does around the
// scripts: it registers scenes with the code that creates their objects, loads them, steps
// frames (Start, FixedUpdate and physics, Update, coroutines, LateUpdate, visibility, rendering,
// end of frame, destruction, scene loads), sets input and clears everything between tests.
// Nothing in src/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class InvokeEntry { public MonoBehaviour target; public string method; public double at; }
        class SceneEntry { public string name; public Action create; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static Physics2DWorld physics = new Physics2DWorld();
        static List<SceneEntry> scenes = new List<SceneEntry>();
        static List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int buildDepth;
        static List<Component> pendingAwake = new List<Component>();
        static string pendingScene;
        internal static List<AsyncOperation> pendingAsync = new List<AsyncOperation>();
        internal static string activeScene = "";
        internal static int activeSceneIndex = -1;
        static double fixedAccumulator;

        /// <summary>What scripts logged with Debug.LogError, and exceptions thrown by their messages.</summary>
        public static List<string> Errors = new List<string>();
        /// <summary>True once a script called Application.Quit().</summary>
        public static bool Quit;

        /// <summary>The scene an asynchronous load is bringing in, with its progress in percent, or null.</summary>
        public static string Loading()
        {
            return pendingAsync.Count == 0 ? null : pendingAsync[0].sceneName + " " + (int)(pendingAsync[0].progress * 100) + "%";
        }

        /// <summary>Registers a scene; the order of registration is the build index.</summary>
        public static void AddScene(string name, Action create)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneEntry { name = name, create = create });
        }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }

        /// <summary>Loads a registered scene at once (as the engine loads the first scene).</summary>
        public static void LoadScene(string name) { pendingScene = name; DoSceneLoad(); }

        /// <summary>Runs the given code as a scene's creating code would: Awake and OnEnable of
        /// what it creates run once it returns, with the fields it set.</summary>
        public static void Build(Action create)
        {
            buildDepth++;
            try { create(); }
            finally { buildDepth--; }
            if (buildDepth == 0)
            {
                List<Component> list = new List<Component>(pendingAwake);
                pendingAwake.Clear();
                foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Awaken(c);
            }
        }

        /// <summary>Runs one frame that lasted the given real seconds.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            // What the host asked for between frames takes effect first.
            ProcessDestroys();
            if (pendingScene != null) DoSceneLoad();
            Time.unscaledDeltaTime = seconds;
            Time.realtimeD += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.timeD += Time.deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            CallStarts();
            if (Input.mousePressed) MouseDown();

            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7 && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForBehaviours("FixedUpdate");
                physics.Step(Time.fixedDeltaTime);
                RunCoroutines(Phase.Fixed);
                CallStarts();
            }
            Time.deltaTime = frameDelta;

            CallStarts();
            ForBehaviours("Update");
            RunInvokes();
            RunCoroutines(Phase.Update);
            ForBehaviours("LateUpdate");
            CallStarts();
            Rendering.EndFrame();
            RunCoroutines(Phase.EndOfFrame);
            foreach (AsyncOperation op in pendingAsync.ToArray()) op.Advance();
            ProcessDestroys();
            if (pendingScene != null) DoSceneLoad();
        }

        /// <summary>Runs frames of the given length until that much game time has passed
        /// (or, while time is frozen, that much real time).</summary>
        public static void Run(float seconds, float frame = 1f / 60f)
        {
            double endGame = Time.timeD + seconds, endReal = Time.realtimeD + seconds;
            while (Time.timeD < endGame - 1e-6 && (Time.timeScale > 0 || Time.realtimeD < endReal - 1e-6)) Step(frame);
        }

        /// <summary>Destroys every object and clears scenes, input, time and services.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
            destroyQueue.Clear(); pendingAwake.Clear(); pendingScene = null; pendingAsync.Clear();
            physics = new Physics2DWorld();
            activeScene = ""; activeSceneIndex = -1; fixedAccumulator = 0; buildDepth = 0;
            Errors.Clear(); Quit = false;
            Time.Reset(); Input.Reset(); Rendering.Reset(); AudioListener.pause = false; AudioListener.volume = 1;
            SceneManager.sceneLoaded = null;
            Advertisements.Advertisement.Reset(); Social.Reset();
        }

        // ---- input, as the host sets it ----
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetButton(string button, bool down) { if (down) Input.buttons.Add(button); else Input.buttons.Remove(button); }
        public static void SetMouse(Vector3 position, bool button0) { Input.mousePosition = position; if (button0) Input.mouseButtons.Add(0); else Input.mouseButtons.Remove(0); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        // OnMouseDown goes to the objects whose collider lies under the mouse, seen from the main camera.
        static void MouseDown()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 p = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cam.transform.position.z));
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    Bounds b = c is Collider2D c2 && c2.enabledField ? c2.bounds : c is Collider c3 && c3.enabled ? c3.bounds : new Bounds();
                    if (b.size == Vector3.zero || p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
                    foreach (Component m in go.components.ToArray())
                        if (m is MonoBehaviour mb && mb.enabledField && Send(mb, "OnMouseDown") is IEnumerator e) StartCoroutine(mb, e, null);
                    break;
                }
            }
        }

        // ---- lifecycle ----
        internal static void Activated(Component c)
        {
            if (buildDepth > 0) { pendingAwake.Add(c); return; }
            Awaken(c);
        }
        internal static void Activated(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Activated(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }
        static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.destroyed) return;
            if (!b.awakened)
            {
                b.awakened = true;
                Send(b, "Awake");
            }
            if (b.enabledField && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }
        internal static void Deactivating(GameObject go, bool wasActive)
        {
            if (!wasActive) return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awakened && b.enabledField) Send(b, "OnDisable");
                if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivating(child.gameObject, true);
            physics.EndOverlaps(go);
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || b.destroyed || !b.enabledField || !b.awakened || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                object r = Send(b, "Start");
                if (r is IEnumerator e) StartCoroutine(b, e, null);
            }
        }
        static void ForBehaviours(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.enabledField && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message on one behaviour, by name, as the engine does.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return null;
            if (message == "Reset") return null;
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            try { return m.Invoke(c, n == 0 ? null : args.Take(n).ToArray()); }
            catch (TargetInvocationException ex) { ReportException(ex.InnerException); return null; }
        }
        internal static void Send(GameObject go, string message, bool disabledToo, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && (disabledToo || b.enabledField)) Send(b, message, args);
        }
        static void ReportException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            Errors.Add(text);
            Console.Error.WriteLine(text);
        }
        internal static void LogError(string text) { Errors.Add(text); Console.Error.WriteLine(text); }

        // ---- coroutines and invokes ----
        internal enum Phase { Update, Fixed, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { ReportException(e); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.readyFrame = Time.frameCount + 1;
                if (y is WaitForSeconds ws) co.readyAt = Time.timeD + ws.seconds;
                return;
            }
        }
        static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Update) return false;
            if (w is WaitForSeconds) return Time.timeD >= co.readyAt - 1e-6;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            return Time.frameCount >= co.readyFrame;
        }
        static void RunCoroutines(Phase phase)
        {
            // Timed waits that end in the same frame resume in the order of their end times, as
            // the engine's delayed calls do, after the other coroutines (in the order started).
            foreach (Coroutine co in coroutines.OrderBy(c => c.wait is WaitForSeconds ? c.readyAt : double.MinValue).ToArray())
                if (!co.done && Ready(co, phase)) Advance(co);
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (Time.timeD < i.at - 1e-6 || !invokes.Remove(i)) continue;
                if (!i.target.destroyed && i.target.gameObject.activeInHierarchy) Send(i.target, i.method);
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            if ((object)o == null || o.destroyed) return;
            destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.timeD + t));
        }
        static void ProcessDestroys()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (Time.timeD < entry.Value - 1e-6) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivating(go, true);
                DestroyTree(go);
                if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enabledField && b.awakened && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (c is Collider2D col) physics.EndOverlaps(col);
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.target == (object)mb); }
                if (c is Behaviour bb && bb.awakened) Send(bb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m2) behaviours.Remove(m2);
            }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.target == (object)mb); }
                if (c is Behaviour b && b.awakened) Send(b, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour m2) behaviours.Remove(m2);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { if (SceneIndex(name) < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); else pendingScene = name; }
        static void DoSceneLoad()
        {
            string name = pendingScene;
            pendingScene = null;
            int index = SceneIndex(name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentField == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            destroyQueue.RemoveAll(e => e.Key.destroyed);
            activeScene = name;
            activeSceneIndex = index;
            Build(scenes[index].create);
            foreach (AsyncOperation op in pendingAsync.ToArray()) if (op.sceneName == name) op.Complete();
            SceneManager.sceneLoaded?.Invoke(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        }
    }

    public static class Time
    {
        internal static double timeD, realtimeD;
        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        internal static void Reset() { timeD = realtimeD = 0; deltaTime = unscaledDeltaTime = 0; fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogError(object message) { Host.LogError(message?.ToString()); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RimaGame");
        public static void Quit() { Host.Quit = true; }
        public static bool CanStreamedLevelBeLoaded(string levelName) { return Host.SceneIndex(levelName) >= 0; }
        public static bool CanStreamedLevelBeLoaded(int levelIndex) { return Host.SceneName(levelIndex) != null; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal bool done;
        internal int readyFrame;
        internal double readyAt;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float seconds;
        double until = -1;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting { get { if (until < 0) until = Time.realtimeD + seconds; return Time.realtimeD < until - 1e-6; } }
    }
}
