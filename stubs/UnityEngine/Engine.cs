// Stand-in for Unity's player loop, scene loading and serialization, with the API the host and tests drive it by (engine stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 1f / 30f;   // Time.deltaTime each frame (times Time.timeScale)

        internal static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<GameObject> loadingObjects = new List<GameObject>();
        static readonly List<Component> loadingComponents = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static int loading, hold, templateMode;   // hold: messages held back while a tree is being built
        static bool inFrame;
        static string pendingLoad;
        const int MaxFillDepth = 4;

        // Every live GameObject, in creation order (prefab templates excluded).
        public static List<GameObject> objects => new List<GameObject>(live);

        // ---------------- host API ----------------

        public static void Reset()
        {
            // the player quits: OnDisable to what is enabled, as Unity sends it
            foreach (GameObject go in live.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
            foreach (GameObject go in live)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            live.Clear(); loadingObjects.Clear(); loadingComponents.Clear(); pendingDestroy.Clear();
            Coroutine.running.Clear();
            loading = hold = templateMode = 0;
            inFrame = false;
            pendingLoad = null;
            Time.time = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = frameTime;
            Input.Reset();
            Debug.errors.Clear();
            Resources.Reset();
            Application.loadedLevelName = "";
        }

        // Between BeginScene and EndScene objects are "loading": no Awake/OnEnable until EndScene.
        public static void BeginScene()
        {
            if (loading++ > 0) return;
            loadingObjects.Clear();
            loadingComponents.Clear();
        }

        // Fills the new roots as serialization would, then Awake+OnEnable in creation order.
        public static void EndScene()
        {
            if (loading == 0 || --loading > 0) return;
            loading = 1;
            var created = new HashSet<GameObject>(loadingObjects);
            foreach (GameObject go in loadingObjects.ToArray())
                if (!go.destroyed && (go.transform.parent == null || !created.Contains(go.transform.parent.gameObject))) Fill(go);
            loading = 0;
            Component[] comps = loadingComponents.ToArray();
            loadingObjects.Clear();
            loadingComponents.Clear();
            foreach (Component c in comps)
                if (!c.destroyed && c.owner.activeInHierarchy) Wake(c);
        }

        public static void Frame()
        {
            inFrame = true;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Time is simulated: realtimeSinceStartup grows by exactly frameTime each frame
            // whatever timeScale is, and deltaTime is always frameTime times timeScale, whereas
            // Unity reads the real clock and measures each frame.
            Time.realtimeSinceStartup += frameTime;
            Time.frameCount++;

            var behaviours = new List<Behaviour>();
            foreach (GameObject go in live.ToArray())
                foreach (Component c in go.components)
                    if (c is Behaviour b) behaviours.Add(b);
            foreach (Behaviour b in behaviours)
                if (!b.destroyed && !b.started && b.awoken && b.enabled && b.owner.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Only Start and Update are sent in a frame, so no component receives the FixedUpdate,
            // LateUpdate and rendering messages that Unity also sends each frame.
            foreach (Behaviour b in behaviours)
                if (!b.destroyed && b.started && b.enabled && b.owner.activeInHierarchy) Send(b, "Update");
            Coroutine.ResumeDue();

            inFrame = false;
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.AfterFrame();
            if (pendingLoad != null)
            {
                string level = pendingLoad;
                pendingLoad = null;
                LoadNow(level);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / frameTime - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        // The n-th live GameObject of that name that is active in hierarchy, else null.
        public static GameObject Find(string name, int n = 0)
        {
            foreach (GameObject go in live)
                if (go.name == name && go.activeInHierarchy && n-- == 0) return go;
            return null;
        }

        // Calls the message method on every component of every active object.
        public static void Broadcast(string method, params object[] args)
        {
            foreach (GameObject go in live.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed) Send(c, method, args);
        }

        // ---------------- serialization placeholders ----------------

        // For every component in the tree: null strings -> "", null arrays and lists -> empty,
        // null [Serializable] objects -> new instances, null GameObject/Transform/component fields -> a blank
        // child object named after the field holding that component (itself filled the same way).
        public static void Fill(GameObject root)
        {
            var created = new List<GameObject>();
            hold++;
            try
            {
                foreach (GameObject go in Tree(root).ToArray())
                    foreach (Component c in go.components.ToArray())
                        if (!(c is Transform)) FillFields(c, go, new List<Type> { c.GetType() }, 0, created);
            }
            finally { hold--; }
            foreach (GameObject go in created) Activate(go);
        }

        static void FillFields(object target, GameObject host, List<Type> chain, int depth, List<GameObject> created)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (t.IsArray || IsList(t))
                {
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (v == null) f.SetValue(target, t.IsArray ? Array.CreateInstance(et, 0) : Activator.CreateInstance(t));
                    else
                    {
                        var list = (IList)v;
                        for (int i = 0; i < list.Count; i++)
                            list[i] = FillValue(list[i], et, host, chain, depth, created);
                    }
                }
                else if (typeof(Object).IsAssignableFrom(t))
                {
                    if (v == null) f.SetValue(target, Placeholder(t, f.Name, host, chain, depth, created));
                }
                else f.SetValue(target, FillValue(v, t, host, chain, depth, created));
            }
        }

        // A string or [Serializable] object, filled; other values as they are.
        static object FillValue(object v, Type t, GameObject host, List<Type> chain, int depth, List<GameObject> created)
        {
            if (t == typeof(string)) return v ?? "";
            // Nested [Serializable] objects stop at MaxFillDepth (4) levels, or at a type already
            // in the chain, and are left as they are; Unity's own limit is ten levels of nesting.
            if (!IsSerializableClass(t) || t.IsValueType || chain.Contains(t) || depth >= MaxFillDepth) return v;
            v = v ?? New(t);
            FillFields(v, host, new List<Type>(chain) { t }, depth + 1, created);
            return v;
        }

        static Object Placeholder(Type t, string fieldName, GameObject host, List<Type> chain, int depth, List<GameObject> created)
        {
            if (depth >= MaxFillDepth) return null;
            bool isComponent = typeof(Component).IsAssignableFrom(t) && t != typeof(Transform);
            if (t != typeof(GameObject) && t != typeof(Transform) && !isComponent) return null;   // assets stay null
            if (isComponent && (t.IsAbstract || chain.Contains(t))) return null;

            // Unity leaves an unassigned GameObject, Transform or component field null, but this
            // stub makes a blank child under the host, named after the field, and returns that
            // object, its Transform or a new component on it.
            var go = new GameObject(fieldName);
            go.transform.Attach(host.transform);
            created.Add(go);
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform)) return go.transform;
            Component c = go.AddComponent(t);
            FillFields(c, go, new List<Type>(chain) { t }, depth + 1, created);
            return c;
        }

        // A prefab for Resources: an object that is not in the scene, holding the script (if any), filled.
        internal static GameObject MakeTemplate(string name, Type script)
        {
            templateMode++;
            try
            {
                var go = new GameObject(name);
                if (script != null) go.AddComponent(script);
                Resources.prefabBuilder?.Invoke(go);
                Fill(go);
                return go;
            }
            finally { templateMode--; }
        }

        // ---------------- Instantiate ----------------

        internal static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject root;
            hold++;
            try
            {
                root = CloneObject(source, null, map, pairs);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                foreach (var (from, to) in pairs) CopySerialized(from, to, map);
            }
            finally { hold--; }
            Activate(root);
            return map[original];
        }

        static GameObject CloneObject(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.Attach(parent.transform);
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                Component n = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneObject(child.gameObject, go, map, pairs);
            return go;
        }

        static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Objects inside the cloned tree -> their clones; arrays, lists and [Serializable] objects -> copies.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object clone) ? clone : o;
            Type t = v.GetType();
            if (t.IsArray)
            {
                var src = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) copy.SetValue(CopyValue(src.GetValue(i), map), i);
                return copy;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(CopyValue(e, map));
                return copy;
            }
            object inst = New(t);
            CopySerialized(v, inst, map);
            return inst;
        }

        // ---------------- what Unity serializes ----------------

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Public (or [SerializeField]) instance fields, not readonly or [NonSerialized], of a serializable type.
        // Auto-property fields of the stand-ins in this assembly count too (they hold what Unity would serialize).
        static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializedType(f.FieldType)) continue;
                    bool stubProperty = t.Assembly == typeof(Engine).Assembly && f.Name.EndsWith("k__BackingField");
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || stubProperty) fields.Add(f);
                }
            return fieldCache[type] = fields.ToArray();
        }

        static bool IsSerializedType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            if (t.IsArray || IsList(t))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                return (!t.IsArray || t.GetArrayRank() == 1) && !e.IsArray && !IsList(e) && IsSerializedType(e);
            }
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t) =>
            !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false)
            && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // ---------------- object life ----------------

        internal static void Register(GameObject go)
        {
            if (templateMode > 0) { go.template = true; return; }
            live.Add(go);
            if (loading > 0) loadingObjects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.owner.template) return;
            if (loading > 0) loadingComponents.Add(c);
            else if (hold == 0 && c.owner.activeInHierarchy) Wake(c);
        }

        static bool Quiet => loading > 0 || hold > 0;

        // Awake once, then OnEnable if enabled (both skipped once done).
        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!c.destroyed && c.isEnabled && !c.onEnabled && c.owner.activeInHierarchy)
            {
                c.onEnabled = true;
                Send(c, "OnEnable");
            }
        }

        static void Activate(GameObject go)
        {
            if (Quiet || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        // OnDisable for what was enabled; coroutines stop.
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
                (c as MonoBehaviour)?.StopAllRoutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.owner == null || Quiet) return;
            if (b.enabled && b.awoken && !b.onEnabled && b.owner.activeInHierarchy)
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
            else if (!b.enabled && b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        // Removed at the end of the frame, or at once outside a frame.
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Outside a frame the object goes at once, as with DestroyImmediate, whereas Unity's
            // Destroy always waits until the end of the current frame's update loop.
            if (!inFrame) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>
        /// No OnDestroy message is ever sent, whether for a GameObject, for a component or on
        /// Reset, whereas Unity calls OnDestroy, after OnDisable, on each awoken MonoBehaviour of
        /// what is destroyed.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.Detach();
                Kill(go);
            }
            else if (obj is Component c)
            {
                // Unity logs an error when asked to destroy a Transform, but here the request is
                // dropped without a message.
                if (c is Transform) return;
                if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
                (c as MonoBehaviour)?.StopAllRoutines();
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            foreach (Component c in go.components)
            {
                (c as MonoBehaviour)?.StopAllRoutines();
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        internal static void RequestLoad(string level) => pendingLoad = level;

        // Destroys the scene's roots (not those kept by DontDestroyOnLoad) and builds the named scene.
        static void LoadNow(string level)
        {
            foreach (GameObject go in live.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = level;
            if (Application.levelBuilder == null) { Debug.LogError("No level builder for scene " + level); return; }
            BeginScene();
            try { Application.levelBuilder(level); }
            finally { EndScene(); }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
        }

        // ---------------- messages ----------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of that name and parameter count, private ones and base classes' too.
        public static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methodCache.TryGetValue((type, name, argCount), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            return methodCache[(type, name, argCount)] = m;
        }

        // Calls a message method if the component has it; an exception is logged as Unity does, and play goes on.
        public static void Send(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(c.GetType(), method, 0); args = Array.Empty<object>(); }
            if (m == null) return;
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError((e.InnerException ?? e).ToString()); return; }
            // Any message method that returns an IEnumerator is run as a coroutine here, Update
            // included, whereas Unity refuses Update, LateUpdate and FixedUpdate as coroutines
            // with a script error.
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        }
    }
}
