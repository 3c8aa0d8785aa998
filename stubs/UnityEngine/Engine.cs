// Stand-in for the Unity engine's player loop: the frame loop on a fixed 1/60 s clock, messages
// by name, coroutines, 2D physics overlaps, animator clips with events, destroys and scene builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool makingPrefab;
        internal static int frameCount;

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        static Dictionary<FieldInfo, object> initialStatics;
        static readonly List<(int frame, Action action)> later = new List<(int, Action)>();

        /// <summary>Runs an answer at the start of the next frame, as an outside service's reply arrives.</summary>
        internal static void Later(Action action) { later.Add((frameCount, action)); }

        internal static List<GameObject> SceneObjects()
        {
            return objects.Where(g => g.inScene && !g.pendingDestroy).ToList();
        }

        /// <summary>Builds a scene: objects made inside come alive together, as a loaded scene does.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            bool was = makingPrefab;
            makingPrefab = true;
            try { build(); }
            finally { makingPrefab = was; }
            var made = objects.Skip(first).Where(g => g.isPrefab && !g.markedPrefab).ToList();
            foreach (GameObject g in made) g.isPrefab = false;
            foreach (GameObject g in made)
                if (g.transform.parent == null && g.activeSelf && !g.destroyed) ActivateTree(g);
        }

        /// <summary>Keeps an object made inside Build out of the scene, as an asset.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject g in Tree(root)) { g.isPrefab = true; g.markedPrefab = true; }
            return root;
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
            return true;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        internal static void Fail(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        /// <summary>Sends a message to every live script, as Unity does for application events.</summary>
        public static void Broadcast(string name, object arg = null)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>()) Send(mb, name, arg);
        }

        internal static List<T> Live<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (GameObject g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is T t && t.enabled) list.Add(t);
            return list;
        }

        internal static void Activate(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enableSent = true; Send(mb, "OnEnable"); }
            }
            else if (c is Animator anim) anim.Restart();
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) ActivateTree(child.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
            foreach (Coroutine co in coroutines) if (co.owner.gameObject == go) co.done = true;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.enableSent) { mb.enableSent = true; Send(mb, "OnEnable"); }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (mb.enableSent) { mb.enableSent = false; Send(mb, "OnDisable"); }
        }

        // ---- the frame ----

        /// <summary>Runs one frame of the player loop.</summary>
        public static void RunFrame()
        {
            frameCount++;
            Time.Advance();
            SceneManagement.SceneManager.Tick();
            foreach (var item in later.Where(l => l.frame < frameCount).ToList())
            {
                later.Remove(item);
                try { item.action(); } catch (Exception e) { Fail(e); }
            }
            StartPending();
            // FixedUpdate and the physics step run exactly once a frame here, unlike Unity, which
            // runs them zero or more times per frame to keep pace with its fixed timestep.
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour mb in Live<MonoBehaviour>()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "FixedUpdate");
                Physics();
            }
            StartPending();
            // No LateUpdate is ever sent, unlike Unity, which calls it after every Update and the
            // animation step.
            foreach (MonoBehaviour mb in Live<MonoBehaviour>()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            RunCoroutines();
            foreach (Animator anim in Live<Animator>()) anim.Tick();
            // Audio time follows the scaled deltaTime, so it halts at a timeScale of 0; Unity's
            // audio plays on regardless of timeScale.
            foreach (AudioSource au in Live<AudioSource>()) if (au.isPlaying) au.time += Time.deltaTime;
            ProcessDestroys();
            Input.EndFrame();
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
        }

        // ---- coroutines ----

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (!co.Ready()) return;
                co.wait = null;
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) co.stack.Push(nested);
                else co.Wait(y);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- physics ----

        static void Physics()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject g in SceneObjects())
            {
                Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
                if (rb == null || !g.activeInHierarchy) continue;
                // There is no mass or drag: force acts directly as acceleration, as if every body
                // had a mass of 1, whereas Unity divides force by mass.
                if (!rb.isKinematic) rb.velocity += (rb.force + Physics2D.gravity * rb.gravityScale) * dt;
                rb.force = Vector2.zero;
                g.transform.position += (Vector3)(rb.velocity * dt);
            }
            var colliders = new List<Collider2D>();
            foreach (GameObject g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider2D col && col.enabled) colliders.Add(col);
            // Overlap tests produce messages only; no solver pushes overlapping bodies apart, so
            // solid bodies pass through each other, unlike Unity.
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    if (Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (contacts.ContainsKey((a, b))) continue;
                    contacts[(a, b)] = trigger;
                    if (trigger)
                    {
                        SendTo(a, "OnTriggerEnter2D", b);
                        SendTo(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // Each collision gets one contact point, midway between the two boxes'
                        // centres; Unity reports the actual points where the shapes touch.
                        Vector3 point = (a.bounds.center + b.bounds.center) * 0.5f;
                        SendTo(a, "OnCollisionEnter2D", new Collision2D(b, point));
                        SendTo(b, "OnCollisionEnter2D", new Collision2D(a, point));
                    }
                }
            foreach (var pair in contacts.Keys.ToList())
            {
                if (now.Contains(pair)) continue;
                bool trigger = contacts[pair];
                contacts.Remove(pair);
                // Separating solid pairs send no OnCollisionExit2D, and no Stay messages are sent
                // for either kind, unlike Unity, which sends both.
                if (!trigger) continue;
                SendTo(pair.Item1, "OnTriggerExit2D", pair.Item2);
                SendTo(pair.Item2, "OnTriggerExit2D", pair.Item1);
            }
        }

        static void SendTo(Collider2D target, string message, object arg)
        {
            if (target.destroyed) return;
            foreach (Component c in target.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Send(mb, message, arg);
        }

        // ---- destroys ----

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var queue = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.inScene && go.activeInHierarchy) DeactivateTree(go);
                foreach (GameObject g in Tree(go).ToList())
                {
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && g.inScene) Send(mb, "OnDestroy");
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Action<GameObject> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = makingPrefab;
            makingPrefab = true;
            GameObject root = CloneTree(source, null, map);
            makingPrefab = was;
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            if (parent != null) root.transform.SetParent(parent, worldSpace);
            place?.Invoke(root);
            foreach (GameObject g in Tree(root)) g.isPrefab = false;
            if (root.activeInHierarchy) ActivateTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            Transform t = go.transform;
            if (src.transform is RectTransform rsrc)
            {
                var rt = new RectTransform { sizeDelta = rsrc.sizeDelta };
                rt.gameObject = go;
                go.components[0] = rt;
                t = rt;
            }
            t.localPosition = src.transform.localPosition;
            t.localScale = src.transform.localScale;
            t.localRotation = src.transform.localRotation;
            map[src.transform] = t;
            if (parent != null) { t.SetParent(parent, false); t.localPosition = src.transform.localPosition; }
            foreach (Component c in src.components.Skip(1))
            {
                Component copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                copy.destroyed = copy.pendingDestroy = false;
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.enableSent = false; }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    object mapped = MapValue(value, map);
                    if (!ReferenceEquals(mapped, value)) f.SetValue(target, mapped);
                }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                    return copy;
                case UnityEventBase ev:
                    return ev.Remapped(d => d.Target is Object t && map.TryGetValue(t, out Object m2) ? Delegate.CreateDelegate(d.GetType(), m2, d.Method) : d);
                case ValueType v when v.GetType().IsDefined(typeof(SerializableAttribute), false) && !v.GetType().IsPrimitive && !v.GetType().IsEnum:
                    object boxed = v;
                    foreach (FieldInfo f in boxed.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(boxed, MapValue(f.GetValue(boxed), map));
                    return boxed;
            }
            return value;
        }

        // ---- a clean world ----

        /// <summary>
        /// Ends every object and restores the scripts' static fields to their first values, as
        /// Unity's reload does when play starts; time, input, settings and the services start over.
        /// </summary>
        public static void Reset(params Assembly[] scripts)
        {
            var snapshotNeeded = initialStatics == null;
            if (snapshotNeeded) initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Assembly asm in scripts)
                foreach (Type type in asm.GetTypes())
                {
                    if (type.ContainsGenericParameters) continue;
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral || f.IsInitOnly) continue;
                        if (!initialStatics.ContainsKey(f)) initialStatics[f] = f.GetValue(null);
                        else f.SetValue(null, initialStatics[f]);
                    }
                }
            foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            contacts.Clear();
            later.Clear();
            frameCount = 0;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            Physics2D.Reset();
            PlayerPrefs.Reload();
            SceneManagement.SceneManager.Reset();
            GameSparks.Core.GS.Reset();
            Facebook.Unity.FB.Reset();
            Purchasing.UnityPurchasing.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        int readyFrame;
        float until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Wait(object y)
        {
            wait = y ?? this;
            readyFrame = Engine.frameCount + 1;
            if (y is WaitForSeconds w) until = Time.time + w.seconds;
            else if (y is WaitForSecondsRealtime r) until = Time.realtimeSinceStartup + r.seconds;
        }

        internal bool Ready()
        {
            if (wait == null) return true;
            if (Engine.frameCount < readyFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= until;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= until;
                case WaitUntil w: return w.predicate();
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                case WWW www: return www.isDone;
            }
            return true;
        }
    }

    public class YieldInstruction { }
    /// <summary>
    /// Empty and not an IEnumerator, unlike Unity's, whose keepWaiting property drives the wait;
    /// here Coroutine.Ready checks each subclass by type instead.
    /// </summary>
    public class CustomYieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s of game time, and fixed and variable steps have the
        /// same length; Unity's frames vary and its default fixed step is 0.02 s.
        /// </summary>
        internal const float fixedDeltaTime = 1f / 60f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        internal static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;

        internal static void Advance()
        {
            deltaTime = fixedDeltaTime * timeScale;
            time += deltaTime;
            // Real time advances by one fixed step per frame regardless of timeScale, not by the
            // wall clock as in Unity.
            realtimeSinceStartup += fixedDeltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }
}
