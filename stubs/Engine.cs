// Stand-in for the Unity engine (not Unity's code): the host's frame loop, scenes, messages and coroutines.
// The host (example/, tests) registers scene builders, loads a scene and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static int activeScene = -1, sceneCount;
        static int? pendingScene;
        public static int frame { get; private set; }

        /// <summary>Host: the scene's objects, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Registers the builder that makes the objects of the scene with this build index.</summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
            sceneCount = scenes.Keys.Max() + 1;
        }

        /// <summary>Forgets every scene, object, prefab, input and the time: a fresh engine.</summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            sceneCount = 0;
            activeScene = -1;
            pendingScene = null;
            frame = 0;
            Time.Reset();
            Input.Hold();
            Input.EndFrame();
            Resources.assets.Clear();
            Application.quit = false;
        }

        /// <summary>Loads the scene now: the old objects go, the builder makes the new ones, then Awake runs.</summary>
        public static void LoadScene(int buildIndex)
        {
            Unload();
            activeScene = buildIndex;
            loading = true;
            try { scenes[buildIndex](); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToList()) Awaken(g);
        }

        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        static void Unload()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics2D.Clear();
        }

        /// <summary>Marks the object as an asset (a prefab): out of the scene, never run, only copied.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.isAsset = true;
            foreach (Transform t in Tree(g.transform)) objects.Remove(t.gameObject);
            return g;
        }

        /// <summary>Steps whole frames of 0.02 s; stops early once the game has quit.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Application.quit; i++) Frame();
        }

        /// <summary>
        /// Each frame runs FixedUpdate and the physics step exactly once while Time.timeScale is
        /// above zero, where Unity runs them zero or more times per frame as fixed time adds up;
        /// LateUpdate is never sent here, though Unity sends it after Update.
        /// </summary>
        static void Frame()
        {
            frame++;
            Time.Advance();
            Input.BeginFrame();
            RunStarts();
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            Renderer.UpdateVisibility();
            foreach (Object o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene.HasValue)
            {
                int next = pendingScene.Value;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.enabled && !b.destroyed).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        /// <summary>Sends a message to every behaviour of an active object, found by name on private methods too.</summary>
        internal static void SendMessage(GameObject g, string message, object arg = null)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed) Send(b, message, arg);
            }
        }

        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            return messages[(type, name)] = m;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Transform t in Tree(g.transform).ToList())
            {
                if (t.gameObject.activeInHierarchy) t.gameObject.components.ToList().ForEach(Awake);
            }
        }

        internal static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        /// <summary>Makes a component as Unity would: its serialized arrays, strings and plain classes are never null.</summary>
        internal static Component Create(Type type)
        {
            Component c = null;
            foreach (ConstructorInfo ctor in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(k => k.GetParameters().Length))
            {
                try
                {
                    c = (Component)ctor.Invoke(ctor.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
                    break;
                }
                catch (TargetInvocationException) { }
            }
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            return c;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type) => OwnFields(type).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
            }
        }

        /// <summary>Copies an object with its children and components; references inside the copy point at the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                foreach (FieldInfo f in OwnFields(c.GetType()))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copied = (Array)a.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copied.SetValue(m, i);
                        }
                        f.SetValue(c, copied);
                    }
                }
            }
            Awaken(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.SetActiveQuietly(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component copy = (Component)c.ShallowCopy();
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                if (copy is Renderer r) r.visible = false;
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>
        /// Destroyed objects are only marked and unlinked here, with no OnDisable or OnDestroy
        /// sent, while Unity sends both to the behaviours it destroys.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in Tree(g.transform).ToList())
                {
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(k => k.owner == (object)c);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Coroutines stop when their object is deactivated.</summary>
        internal static void StopInactiveCoroutines() => coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);

        /// <summary>Runs the coroutine to its next yield; a nested IEnumerator runs inside it.</summary>
        static void Advance(Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = top.Current;
                co.resumeFrame = frame + 1;
                if (top.Current is WaitForSeconds w) co.resumeTime = Time.now + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitingFor is Coroutine other) return other.done;
            if (frame < co.resumeFrame) return false;
            return !(co.waitingFor is WaitForSeconds) || Time.now >= co.resumeTime - 1e-6;
        }

        static void RunCoroutines()
        {
            bool progress = true;
            while (progress)
            {
                progress = false;
                foreach (Coroutine co in coroutines.ToList())
                {
                    if (co.done || !coroutines.Contains(co) || !Ready(co)) continue;
                    if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                    Advance(co);
                    progress = true;
                }
            }
        }
    }
}
