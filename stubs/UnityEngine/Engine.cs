// Stand-in for Unity's player loop, which the real engine runs natively: the objects of the loaded
// scenes, the component life cycle, the simulated clock, coroutines, InvokeRepeating, end-of-frame Destroy
// and the scene swap. Scenes are not written: the player (and the tests) register the root
// components each scene holds, and the fields Unity's inspector would set are filled here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time that one frame advances.</summary>
        public const float FrameStep = 0.02f;
        /// <summary>Work that other stand-ins (the game server, tweens) do once a frame.</summary>
        public static event Action FrameHooks;

        static readonly Dictionary<string, object[]> scenes = new Dictionary<string, object[]>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static int fillDepth;
        internal static Scene ActiveScene = new Scene("");
        internal static readonly Scene DontDestroyScene = new Scene("DontDestroyOnLoad");

        class InvokeEntry { public MonoBehaviour Target; public string Method; public float Due; public float Repeat; }

        static readonly Dictionary<Type, Action<Component>> inspectorValues = new Dictionary<Type, Action<Component>>();

        /// <summary>Values the scene's inspector gives every component of type T (beyond the filled fields).</summary>
        public static void SetInspectorValues<T>(Action<T> set) where T : Component { inspectorValues[typeof(T)] = c => set((T)c); }

        /// <summary>What a scene holds: each root is a component type, or an array of the types one object carries.</summary>
        public static void RegisterScene(string name, params object[] roots) { scenes[name] = roots; }

        /// <summary>Destroys every object and clears the clock, the queues and PlayerPrefs (a fresh start).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingScene = null; pendingOperation = null;
            Time.Reset();
            PlayerPrefs.Clear();
            ActiveScene = new Scene("");
            Resetting?.Invoke();
        }
        /// <summary>Other stand-ins clear their own state here.</summary>
        public static event Action Resetting;

        /// <summary>Loads the first scene at once, as the engine does on start.</summary>
        public static void StartScene(string name) { SwapScene(name); }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameStep);
            if (pendingScene != null)
            {
                string name = pendingScene; var op = pendingOperation;
                pendingScene = null; pendingOperation = null;
                SwapScene(name);
                op?.Complete();
            }
            foreach (var b in Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList())
            {
                if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
            }
            // FixedUpdate runs exactly once per frame, just before Update, whatever
            // Time.fixedDeltaTime holds; Unity runs it once for each fixed step that has passed,
            // which may be zero or several times in one frame.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in Behaviours().Where(b => b.started && b.isActiveAndEnabled).ToList())
                    if (!b.destroyed && b.isActiveAndEnabled) Call(b, message);
            FrameHooks?.Invoke();
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && c.Ready()) Step(c);
            foreach (var e in invokes.ToList())
            {
                if (!invokes.Contains(e) || Time.time < e.Due) continue;
                if (e.Target == null) { invokes.Remove(e); continue; }
                e.Due += e.Repeat;
                Call(e.Target, e.Method);
            }
            foreach (var d in destroyQueue.ToList())
                if (Time.time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        public static void Quit()
        {
            foreach (var b in Behaviours().ToList()) Call(b, "OnApplicationQuit");
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>();
        }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
            pendingScene = name; pendingOperation = op;
        }

        static void SwapScene(string name)
        {
            if (!scenes.TryGetValue(name, out var roots)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && go.scene.name != DontDestroyScene.name) DestroyNow(go);
            ActiveScene = new Scene(name);
            foreach (var root in roots)
            {
                var types = root as Type[] ?? new[] { (Type)root };
                // A root whose first component type is already on a live object, such as one kept
                // in DontDestroyOnLoad, is skipped; Unity would load the scene's copy of that
                // object as well.
                if (objects.Any(g => !g.destroyed && g.components.Any(c => c.GetType() == types[0]))) continue;
                var go = new GameObject(types[0].Name);
                foreach (var type in types) go.AddComponent(type);
            }
        }

        // ---------- components and the life cycle ----------

        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (fill)
            {
                // Empty serialized fields are filled as the scene would set them. A field of a
                // scene-object type gets a new child object or component named after the field,
                // or, for a game component type, a component that is already loaded. Arrays and
                // lists of such types get nine elements. Unity leaves an unassigned reference
                // null.
                Fill(c, c, go, 0);
                if (inspectorValues.TryGetValue(type, out var set)) set(c);
            }
            if (c is Behaviour b && go.activeInHierarchy) Wake(b);
            return c;
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (var g in go.Descendants(true).ToList())
            {
                if (g.activeInHierarchy != active) continue;
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (active) Wake(b);
                    else { Sleep(b); if (b is MonoBehaviour m) StopCoroutines(m); }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.Descendants(true).Reverse().ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                Sleep(b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour m) { StopCoroutines(m); invokes.RemoveAll(e => e.Target == m); }
        }

        // ---------- calling the game's messages ----------

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }

        /// <summary>Calls the component's message method of that name (with no parameters), as Unity does.</summary>
        static object Call(Component target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null || m.GetParameters().Length > 0) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---------- coroutines and Invoke ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { Owner = owner };
            c.Stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.Wait = null;
            c.ResumeAt = Time.frameCount + 1;
            while (c.Stack.Count > 0)
            {
                var top = c.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!moved) { c.Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
                c.Wait = y;
                if (y is WaitForSeconds w) c.WakeTime = Time.time + w.seconds - 1e-4f;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c) { c.Done = true; coroutines.Remove(c); }

        internal static void StopCoroutine(Coroutine c) { if (c != null) Finish(c); }
        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => ReferenceEquals(c.Owner, owner)).ToList()) Finish(c);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { Target = target, Method = method, Due = Time.time + time, Repeat = repeat });
        }

        // ---------- the inspector's part: filling serialized fields (a hidden one holds no scene object) ----------

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericType
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        static bool IsSceneObjectType(Type t) { return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract; }

        static void Fill(Component owner, object target, GameObject go, int depth)
        {
            // Nested serializable classes are filled only down to three levels below the
            // component; Unity's serializer goes ten levels deep.
            if (depth > 3) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var ft = f.FieldType;
                var value = f.GetValue(target);
                if (value != null && !(value is Object o && o.destroyed))
                {
                    if (IsSerializableClass(ft)) Fill(owner, value, go, depth + 1);
                    continue;
                }
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (IsSceneObjectType(ft)) { if (!f.IsDefined(typeof(HideInInspector), false)) f.SetValue(target, Make(ft, f.Name, go)); }
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    var et = ft.GetElementType();
                    // Each of the nine array elements is a separate new child, even for a game
                    // component type, because passing inArray skips the reuse of an already loaded
                    // component.
                    var arr = Array.CreateInstance(et, IsSceneObjectType(et) ? 9 : 0);
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Make(et, f.Name, go, true), i);
                    f.SetValue(target, arr);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var et = ft.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(ft);
                    if (IsSceneObjectType(et)) for (int i = 0; i < 9; i++) list.Add(Make(et, f.Name, go, true));
                    f.SetValue(target, list);
                }
                else if (IsSerializableClass(ft))
                {
                    var inst = Activator.CreateInstance(ft, true);
                    f.SetValue(target, inst);
                    Fill(owner, inst, go, depth + 1);
                }
            }
        }

        static object Make(Type t, string name, GameObject parent, bool inArray = false)
        {
            if (t == typeof(GameObject)) return Child(name, parent);
            if (typeof(Transform).IsAssignableFrom(t)) return Child(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (!IsEngineType(t) && !inArray)
                {
                    // The first live component of exactly this type on any loaded object is
                    // reused, where Unity would leave the field null.
                    var existing = objects.Where(g => !g.destroyed).SelectMany(g => g.components)
                        .FirstOrDefault(c => c.GetType() == t && !c.destroyed);
                    if (existing != null) return existing;
                }
                if (!IsEngineType(t) && fillDepth >= 4) return null;
                fillDepth++;
                try { return AddComponent(Child(name, parent), t, true); }
                finally { fillDepth--; }
            }
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        static GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
