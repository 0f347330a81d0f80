// Stand-in for the Unity player's frame loop (outside code, not rebuilt): the scene's objects, the
// lifecycle messages sent by reflection, coroutines and deferred Destroy. The example and the
// tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The length of one frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;
        static bool endOfFrame;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>
        /// The live objects of the scene, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed).ToArray();
        }

        /// <summary>
        /// Runs one frame: fixed steps, Start, Update, coroutines, LateUpdate, end of frame,
        /// then the objects destroyed during the frame go.
        /// </summary>
        public static void Step()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.unscaledTime += FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    ResumeCoroutines(w => w is WaitForFixedUpdate);
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            RunStarts();
            Broadcast("Update");
            ResumeCoroutines(IsReady);
            Broadcast("LateUpdate");
            Input.EndFrame();
            endOfFrame = true;
            ResumeCoroutines(w => w is WaitForEndOfFrame);
            endOfFrame = false;
            RunDestroys();
        }

        /// <summary>
        /// Runs frames until this much unscaled time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>
        /// Destroys every object of the scene at once and sets the clock back (a new run of the player).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            }
            objects.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            fixedAccumulator = 0f;
            Time.Reset();
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.started && !m.destroyed && m.isActiveAndEnabled && FindMethod(c.GetType(), message) != null)
                    {
                        Call(c, message, null);
                    }
                }
            }
        }

        static void RunStarts()
        {
            while (true)
            {
                Component[] ready = pendingStart.Where(c => c.destroyed || ((Behaviour)c).isActiveAndEnabled).ToArray();
                if (ready.Length == 0) return;
                foreach (Component c in ready)
                {
                    pendingStart.Remove(c);
                    if (c.destroyed || c.started) continue;
                    c.started = true;
                    Call(c, "Start", null);
                }
            }
        }

        /// <summary>
        /// Awake (once) and OnEnable for a component of an active object.
        /// </summary>
        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.enableSent && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enableSent = true;
                Call(c, "OnEnable", null);
            }
            if (c is MonoBehaviour && !c.started && !pendingStart.Contains(c)) pendingStart.Add(c);
        }

        /// <summary>
        /// Sends Awake and OnEnable down a hierarchy that has just become active.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy) Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        /// <summary>
        /// Sends OnDisable down a hierarchy that has just gone inactive and stops its coroutines.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.enableSent)
                {
                    c.enableSent = false;
                    Call(c, "OnDisable", null);
                }
                if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            if (on) Activate(b);
            else if (b.enableSent)
            {
                b.enableSent = false;
                Call(b, "OnDisable", null);
            }
        }

        /// <summary>
        /// The method Unity would call for a message: the most derived declaration, private ones
        /// included, taking no argument or one.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length == 0 ? 1 : 0)
                    .FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message on a component; false when it has no such method. Exceptions are logged, as
        /// Unity does, and the frame goes on.
        /// </summary>
        internal static bool Call(Component c, string name, object arg)
        {
            if (FindMethod(c.GetType(), name) == null) return false;
            object result = Invoke(c, name, arg);
            if (result is IEnumerator routine && c is MonoBehaviour m && m.gameObject.activeInHierarchy)
            {
                m.StartCoroutine(routine);
            }
            return true;
        }

        internal static object Invoke(Component c, string name, object arg)
        {
            MethodInfo method = FindMethod(c.GetType(), name);
            if (method == null)
            {
                Debug.LogError("Method " + name + " not found on " + c.GetType().Name);
                return null;
            }
            ParameterInfo[] ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                return method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(Coroutine c)
        {
            coroutines.Add(c);
            Advance(c);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && match(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static bool IsReady(object waitingFor)
        {
            return !(waitingFor is WaitForEndOfFrame) && !(waitingFor is WaitForFixedUpdate);
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !phase(c.waitingFor)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    continue;
                }
                if (Waiting(c)) continue;
                Advance(c);
            }
        }

        static bool Waiting(Coroutine c)
        {
            object w = c.waitingFor;
            if (w is WaitForSeconds) return Time.time < c.waitUntil;
            if (w is WaitForEndOfFrame) return c.yieldedAtEnd && Time.frameCount == c.waitFrame;
            if (w is WaitForFixedUpdate) return false;
            if (w is CustomYieldInstruction cy) return cy.keepWaiting;
            if (w is AsyncOperation op) return !op.isDone;
            if (w is Coroutine inner) return !inner.done;
            return Time.frameCount <= c.waitFrame;
        }

        /// <summary>
        /// Runs a coroutine to its next yield and notes what it waits for.
        /// </summary>
        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.stack.Clear();
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingFor = y;
                c.waitFrame = Time.frameCount;
                c.yieldedAtEnd = endOfFrame;
                if (y is WaitForSeconds s) c.waitUntil = Time.time + s.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }


        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void RunDestroys()
        {
            foreach (var entry in timedDestroys.ToArray())
            {
                if (entry.Key > Time.time) continue;
                timedDestroys.Remove(entry);
                destroyQueue.Add(entry.Value);
            }
            Object[] queued = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in queued) DestroyNow(o);
            objects.RemoveAll(go => go.destroyed);
        }

        /// <summary>
        /// Sends OnDisable and OnDestroy, takes the object out of its parent and marks it destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.Detach();
                go.destroyed = true;
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) DestroyNow(comp.gameObject);
                else
                {
                    DestroyComponent(comp);
                    comp.gameObject.components.Remove(comp);
                }
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.enableSent)
            {
                c.enableSent = false;
                Call(c, "OnDisable", null);
            }
            if (c.awoken) Call(c, "OnDestroy", null);
            if (c is MonoBehaviour m) StopCoroutines(m, x => true);
            pendingStart.Remove(c);
            c.destroyed = true;
        }
    }
}
