// Stand-in for Unity's player loop: the scene's objects, the life cycle of scripts (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy), coroutines, Invoke, 2D triggers, animators and Destroy, one fixed step a frame.
// The start (example/) builds a scene between NewScene and Play, then calls Step or Run; this class is not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float StepSeconds = 0.02f;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        /// <summary>Exceptions thrown by the game's scripts, logged as Unity logs them; the loop goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        static int frameCount;

        /// <summary>Unloads the scene (OnDisable, OnDestroy) and clears the clock; objects made until Play are the scene's, not yet awake.</summary>
        public static void NewScene()
        {
            foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null).ToList())
                DestroyObject(g);
            sceneObjects.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Errors.Clear();
            Physics2D.Reset();
            Input.Reset();
            frameCount = 0;
            Time.time = 0f;
            loading = true;
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
        }

        /// <summary>Takes an object and its children out of the scene: a prefab, found by nothing until instantiated.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (GameObject g in Subtree(prefab))
            {
                g.inScene = false;
                sceneObjects.Remove(g);
            }
        }

        /// <summary>Loads the built scene: Awake and OnEnable for every active object, Start before the first frame.</summary>
        public static void Play()
        {
            loading = false;
            foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null).ToList())
                Activate(g);
        }

        public static void Run(float seconds)
        {
            int steps = (int)Math.Round(seconds / StepSeconds);
            for (int i = 0; i < steps; i++)
                Step();
        }

        /// <summary>One frame: Start, physics and triggers, Update, coroutines, Invoke, animators, LateUpdate, Destroy.</summary>
        public static void Step()
        {
            frameCount++;
            // Time.time and deltaTime come from the frame count alone, 0.02 s a frame, so frame 50
            // reads 1.0 s. Unity's values follow real frame time and Time.timeScale.
            Time.time = (float)(frameCount * (double)StepSeconds);
            Time.deltaTime = StepSeconds;
            RunStarts();
            Physics2D.Step(StepSeconds);
            ResumeCoroutines(true);
            Input.NextFrame();
            // No FixedUpdate message is sent. Unity calls FixedUpdate on scripts each fixed step,
            // but the fixed step here only moves Physics2D and resumes WaitForFixedUpdate
            // coroutines.
            CallAll("Update");
            MainThread.RunPosted();
            ResumeCoroutines(false);
            RunInvokes();
            foreach (Animator a in Live<Animator>())
                a.Advance(StepSeconds);
            CallAll("LateUpdate");
            RunDestroys();
            coroutines.RemoveAll(c => c.done);
        }

        internal static IReadOnlyList<GameObject> SceneObjects() => sceneObjects;

        /// <summary>The enabled components of that type on active objects of the scene, as a list taken now.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var live = new List<T>();
            foreach (GameObject g in sceneObjects)
            {
                if (!g.activeInHierarchy)
                    continue;
                foreach (Component c in g.components)
                    if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                        live.Add(t);
            }
            return live;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in Subtree(child.gameObject))
                    yield return d;
        }

        internal static void Register(GameObject g)
        {
            foreach (GameObject d in Subtree(g))
            {
                if (d.inScene)
                    continue;
                d.inScene = true;
                sceneObjects.Add(d);
            }
        }

        /// <summary>Brings the life cycle of an object and its children up to date with their activation.</summary>
        internal static void Activate(GameObject g)
        {
            if (loading || !g.inScene)
                return;
            foreach (GameObject d in Subtree(g).ToList())
            {
                bool active = d.activeInHierarchy;
                if (d.wasActive && !active)
                    StopCoroutines(c => c.owner.go == d);
                d.wasActive = active;
                foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().ToList())
                    UpdateLife(b);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && !loading && m.go != null && m.go.inScene)
                UpdateLife(m);
        }

        static void UpdateLife(MonoBehaviour b)
        {
            if (b.destroyed)
                return;
            bool active = b.go.activeInHierarchy && !b.go.destroyed;
            if (active && !b.awoken)
            {
                b.awoken = true;
                CallMessage(b, "Awake", null);
            }
            if (active && b.enabled && !b.onEnableCalled)
            {
                b.onEnableCalled = true;
                CallMessage(b, "OnEnable", null);
                if (!b.started && !pendingStart.Contains(b))
                    pendingStart.Add(b);
            }
            else if ((!active || !b.enabled) && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                CallMessage(b, "OnDisable", null);
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    if (b.started || b.destroyed || !b.isActiveAndEnabled)
                        continue;
                    b.started = true;
                    MethodInfo start = FindMethod(b.GetType(), "Start");
                    if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
                        StartCoroutine(b, (IEnumerator)Call(b, start, null), "Start");
                    else if (start != null)
                        Call(b, start, null);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    MethodInfo m = FindMethod(b.GetType(), message);
                    if (m != null)
                        Call(b, m, null);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length)
                    .FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message (Awake, OnTriggerEnter2D, an animation event ...) by name, if the script has it.</summary>
        internal static void CallMessage(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null)
                return;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            object result = Call(b, m, args);
            // Any message whose method returns IEnumerator is run as a coroutine here, Awake
            // included; Unity does not run Awake as a coroutine.
            if (result is IEnumerator routine && b.go.activeInHierarchy)
                StartCoroutine(b, routine, null);
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void EmptySerializedFields(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f) || f.GetValue(c) != null)
                        continue;
                    if (f.FieldType == typeof(string))
                        f.SetValue(c, string.Empty);
                    else if (f.FieldType.IsArray)
                        f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        /// <summary>Unity's main-thread context: work posted to it (a task continuation scheduled with
        /// TaskScheduler.FromCurrentSynchronizationContext) runs in the next frame, on the game's thread.</summary>
        static readonly MainThreadContext MainThread = new MainThreadContext();

        sealed class MainThreadContext : System.Threading.SynchronizationContext
        {
            readonly System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)> posted = new System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)>();

            public override void Post(System.Threading.SendOrPostCallback d, object state) => posted.Enqueue((d, state));

            public void RunPosted()
            {
                int count = posted.Count;
                while (count-- > 0 && posted.TryDequeue(out var work))
                {
                    try
                    {
                        work.Item1(work.Item2);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }
            }
        }

        // Coroutines ---------------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.go.activeInHierarchy || !owner.go.inScene)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToList())
                c.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                co.waitFrame = frameCount;
                co.waitFor = top.Current;
                switch (top.Current)
                {
                    case WaitForSeconds w:
                        co.resumeTime = Time.time + w.seconds;
                        return;
                    case Coroutine _:
                    case WaitForFixedUpdate _:
                        return;
                    case IEnumerator nested:
                        co.waitFor = null;
                        co.stack.Push(nested);
                        continue;
                    // Any other yielded value, null included, resumes in the pass after the next
                    // frame's Update. A type Unity times specially, such as WaitForEndOfFrame,
                    // gets no such timing here, whereas Unity resumes WaitForEndOfFrame at the end
                    // of the same frame.
                    default:
                        co.waitFor = null;
                        return;
                }
            }
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || co.waitFrame >= frameCount)
                    continue;
                bool ready = co.waitFor switch
                {
                    WaitForFixedUpdate _ => fixedStep,
                    WaitForSeconds _ => !fixedStep && Time.time >= co.resumeTime - 1e-4f,
                    Coroutine other => !fixedStep && other.done,
                    _ => !fixedStep,
                };
                if (ready)
                    Advance(co);
            }
        }

        // Invoke -------------------------------------------------------------------------------------------

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => Time.time >= i.time - 1e-4f).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed)
                {
                    MethodInfo m = FindMethod(due.owner.GetType(), due.method);
                    if (m != null)
                        Call(due.owner, m, null);
                }
            }
        }

        // Destroy ------------------------------------------------------------------------------------------

        internal static void QueueDestroy(Object target, float delay) => destroyQueue.Add((target, Time.time + delay));

        static void RunDestroys()
        {
            foreach (var due in destroyQueue.Where(d => Time.time >= d.time - 1e-4f).ToList())
            {
                destroyQueue.Remove(due);
                if (due.target.destroyed)
                    continue;
                if (due.target is GameObject g)
                    DestroyObject(g);
                else if (due.target is Component c)
                    DestroyComponent(c);
                else
                    due.target.destroyed = true;
            }
        }

        static void DestroyObject(GameObject g)
        {
            var all = Subtree(g).ToList();
            foreach (GameObject d in all)
                foreach (Component c in d.components.ToList())
                    DestroyComponent(c);
            foreach (GameObject d in all)
            {
                d.destroyed = true;
                sceneObjects.Remove(d);
            }
            g.transform.AttachTo(null);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.onEnableCalled)
                {
                    b.onEnableCalled = false;
                    CallMessage(b, "OnDisable", null);
                }
                if (b.awoken)
                    CallMessage(b, "OnDestroy", null);
                StopCoroutines(co => co.owner == b);
                CancelInvoke(b);
            }
            c.destroyed = true;
            if (!(c is Transform))
                c.go.components.Remove(c);
        }
    }
}
