// Stand-in for the Unity engine's runtime: the life of scripts (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate,
// OnDisable, OnDestroy, OnApplicationPause), coroutines, Invoke, Destroy at the end of the frame, Instantiate,
// scene loading and the filling of serialized fields that a scene would hold. The host program drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Assembly engineAssembly = typeof(Engine).Assembly;
        internal static bool loading;
        static readonly List<Component> loaded = new List<Component>();

        class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        // ---- Messages ----
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name);
                if (m != null) break;
            }
            return methods[(type, name)] = m;
        }

        internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name) != null;

        // Calls a message on a script, as Unity does: a missing method is skipped, an exception is logged.
        public static void Message(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Find(mb.GetType(), name);
            if (m != null) Call(mb, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e) StartCoroutine(mb, e, m.Name);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Message(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (loading) { loaded.Add(c); return; }
            if (c.gameObject.isPlaceholder) Fill(new List<Component> { c });
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Awake(mb);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (loading) return;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active)
                {
                    if (!mb.awoken) Awake(mb);
                    else if (mb.enabled) Message(mb, "OnEnable");
                }
                else
                {
                    if (mb.awoken && mb.enabled) Message(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        // ---- Destroy ----
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) Teardown(c, active);
                go.transform.parentValue?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                Teardown(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // A script's last messages (OnDisable where it was live, OnDestroy), its coroutines stopped, and it is gone.
        static void Teardown(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    if (active && mb.enabled) Message(mb, "OnDisable");
                    Message(mb, "OnDestroy");
                }
                mb.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        static void DestroyQueued()
        {
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        // Runs work as script code on the loop's thread: task continuations that it hangs on a task run on the loop.
        static void OnLoop(Action work)
        {
            SynchronizationContext.SetSynchronizationContext(EngineLoop.Context);
            var task = new Task(work);
            task.RunSynchronously(EngineLoop.Scheduler);
            if (task.Exception != null) Debug.LogException(task.Exception.InnerException);
        }

        // ---- Find ----
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || go.isAsset || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object that is neither a GameObject nor a component is copied shallowly, so
                // any list or array it holds is shared with the original. Unity copies its
                // serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            var root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            root.isAsset = false;
            foreach (var pair in map) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (place) { root.transform.position = position; root.transform.rotation = rotation; }
            loading = wasLoading;
            var added = map.Values.OfType<Component>().ToList();
            loaded.RemoveAll(added.Contains);
            if (!loading)
                foreach (var mb in added.OfType<MonoBehaviour>())
                    if (mb.gameObject.activeInHierarchy) Awake(mb);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name)
            {
                activeSelfValue = src.activeSelfValue, tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder
            };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == engineAssembly;
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engineType) continue;
                    if (!engineType && !Serialized(f)) continue;
                    if (t == typeof(Transform) && f.Name == "parentValue") continue;
                    var v = f.GetValue(from);
                    // A UnityEvent comes out of the copy empty, so listeners set on the original
                    // are lost. Unity's Instantiate keeps persistent listeners.
                    if (v is Events.UnityEventBase ev) v = Activator.CreateInstance(ev.GetType());
                    else v = Remap(v, map);
                    // A readonly list on an engine component keeps the copy's own list, as its
                    // constructor built it, and the original's items are not carried over.
                    if (f.IsInitOnly) { if (!(v is IList)) f.SetValue(to, v); }
                    else f.SetValue(to, v);
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return (object)o != null && map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        // ---- Scene content: serialized fields that the scene leaves empty ----
        // A field of one of the game's script types gets the scene's object of that type; any other UnityEngine.Object
        // field gets a blank placeholder of its type on an object of its own (a sound source with a blank clip); a list or
        // array gets an empty one, a string an empty string and a serializable class a new instance, as Unity never leaves
        // them null.
        internal static void Fill(List<Component> components)
        {
            var work = new Queue<Component>(components);
            while (work.Count > 0)
            {
                var c = work.Dequeue();
                if (!(c is MonoBehaviour) || c.GetType().Assembly == engineAssembly || c.destroyed) continue;
                for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Serialized(f) || !IsNull(f.GetValue(c))) continue;
                        try
                        {
                            var v = Blank(f.FieldType, f.Name, c, work);
                            if (v != null) f.SetValue(c, v);
                        }
                        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                    }
            }
        }

        static bool IsNull(object v) => v == null || (v is Object o && o == null);

        static object Blank(Type type, string name, Component owner, Queue<Component> work)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (!typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type)
                    && type.GetConstructor(Type.EmptyTypes) != null)
                    return Activator.CreateInstance(type);
                return null;
            }
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != engineAssembly)
            {
                var found = FindObjects(type, true).FirstOrDefault();
                if (found != null) return found;
                // Not held by the scene: a prefab asset that carries the script.
                var prefab = Placeholder(name, null);
                prefab.isAsset = true;
                var comp = prefab.AddComponent(type);
                work.Enqueue(comp);
                return comp;
            }
            // Placeholders hang under the owner's transform, so they move, activate and are
            // destroyed together with the script that holds them.
            if (type == typeof(GameObject)) return Placeholder(name, owner.transform);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // An abstract Collider2D field gets a BoxCollider2D and an abstract Renderer field
                // gets a SpriteRenderer. Any other abstract type stays null.
                if (type.IsAbstract) type = type == typeof(Collider2D) ? typeof(BoxCollider2D) : type == typeof(Renderer) ? typeof(SpriteRenderer) : type;
                if (type.IsAbstract) return null;
                var comp = Placeholder(name, owner.transform).GetComponent(type);
                if (comp is AudioSource source) source.clip = new AudioClip { name = name };
                return comp;
            }
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static GameObject Placeholder(string name, Transform parent)
        {
            var go = new GameObject(name) { isPlaceholder = true };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        // Marks an object as a prefab asset: it is not in the scene until it is instantiated.
        public static GameObject Prefab(GameObject go) { go.isAsset = true; return go; }

        // ---- Scenes ----
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<string> BuildScenes = new List<string>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (!Scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            pendingScene = name;
            pendingOperation = op;
        }

        public static void LoadScene(string name)
        {
            // Runs at once. The old root objects are destroyed without waiting for the end of the
            // frame, and the new scene's Awake and OnEnable run inside this call. Unity's
            // SceneManager.LoadScene takes effect on the next frame.
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.persistent && !go.isAsset) DestroyNow(go);
            SceneManagement.SceneManager.activeName = name;
            Time.timeSinceLevelLoadValue = 0;
            loading = true;
            loaded.Clear();
            try { Scenes[name](); }
            finally { loading = false; }
            var created = loaded.ToList();
            Fill(created);
            created.AddRange(loaded.Where(c => !created.Contains(c)));
            loaded.Clear();
            foreach (var mb in created.OfType<MonoBehaviour>())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
            // What destroyed itself in Awake (a duplicate of a kept manager) is gone before any Start.
            DestroyQueued();
        }

        // ---- Coroutines, timers, Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void AddTimer(float delay, Action action) => timers.Add((Time.time + delay, action));

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));

        // ---- The frame ----
        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy)
                   .SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
                   .Where(mb => !mb.destroyed && mb.enabled && mb.awoken);

        // Runs one frame of game time: posted work, FixedUpdate and 2D contacts, Start, Update, coroutines, Invoke,
        // LateUpdate, the stand-ins' frame work, destruction at the end of the frame, and a pending scene load.
        public static void Frame() => OnLoop(FrameBody);

        static void FrameBody()
        {
            Time.Advance();
            EngineLoop.RunPosted();
            foreach (var mb in Live().ToList()) if (!mb.started) { mb.started = true; Message(mb, "Start"); }
            // FixedUpdate runs exactly once per frame, however long the frame is. Unity runs it
            // zero or more times to keep a fixed time step.
            foreach (var mb in Live().ToList()) if (mb.started && Has(mb, "FixedUpdate")) Message(mb, "FixedUpdate");
            Physics2D.Step();
            foreach (var mb in Live().ToList()) if (mb.started && Has(mb, "Update")) Message(mb, "Update");
            foreach (var co in coroutines.ToArray()) if (!co.stopped && !co.done) co.Step();
            foreach (var co in coroutines.Where(c => c.stopped || c.done).ToList()) { coroutines.Remove(co); co.owner.coroutines.Remove(co); }
            foreach (var t in timers.Where(t => t.due <= Time.time).ToList()) { timers.Remove(t); EngineLoop.Guard(t.action); }
            foreach (var inv in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                Message(inv.owner, inv.method);
            }
            foreach (var mb in Live().ToList()) if (mb.started && Has(mb, "LateUpdate")) Message(mb, "LateUpdate");
            EngineLoop.RaiseFrame();
            Input.EndFrame();
            DestroyQueued();
            if (pendingScene != null && (pendingOperation == null || pendingOperation.allowSceneActivation))
            {
                var name = pendingScene;
                var op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(name);
                op?.Done();
            }
        }

        // The phone sends the game to the background (true) and back (false).
        public static void ApplicationPause(bool paused) =>
            OnLoop(() => { foreach (var mb in Live().ToList()) Message(mb, "OnApplicationPause", paused); });

        // Calls a public method of the scene's object of that type, as a button's onClick does.
        public static bool Press(string typeName, string method, string[] args)
        {
            var target = Target(typeName);
            if (target == null) return false;
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null && args.Length == 0 && Show(target, method)) return true;
            if (m == null && args.Length == 2 && args[0] == "=" && Set(target, method, args[1])) return true;
            if (m == null) { Debug.LogWarning("No " + typeName + "." + method + " taking " + args.Length + " argument(s)"); return false; }
            var values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            OnLoop(() =>
            {
                var r = Call(target, m, values);
                if (m.ReturnType != typeof(void) && !(r is IEnumerator)) Debug.Log(typeName + "." + method + " = " + r);
            });
            return true;
        }

        static MonoBehaviour Target(string typeName)
        {
            var target = objects.ToArray().Where(go => !go.destroyed && !go.isAsset)
                .SelectMany(go => go.components).OfType<MonoBehaviour>()
                .Where(c => c.GetType().Name == typeName && !c.destroyed)
                .OrderByDescending(c => c.gameObject.activeInHierarchy).FirstOrDefault();
            if (target == null) Debug.LogWarning("No " + typeName + " in the scene");
            return target;
        }

        // Types text into the input field held in a field of the scene's object of that type, replacing what it holds,
        // as the phone's keyboard does.
        public static bool TypeText(string typeName, string member, string text)
        {
            var target = Target(typeName);
            if (target == null) return false;
            if (!(target.GetType().GetField(member, AnyMember)?.GetValue(target) is UI.InputField field))
            {
                Debug.LogWarning("No input field " + typeName + "." + member);
                return false;
            }
            OnLoop(() => field.text = text);
            return true;
        }

        // Says what a field or property of the object holds, as the inspector shows it.
        const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

        static bool Show(MonoBehaviour target, string member)
        {
            var f = target.GetType().GetField(member, AnyMember);
            var p = f == null ? target.GetType().GetProperty(member, AnyMember) : null;
            if (f == null && p == null) return false;
            var v = f != null ? f.GetValue(target) : p.GetValue(target);
            if (v is IEnumerable e && !(v is string) && !(v is Transform)) v = "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]";
            Debug.Log(target.GetType().Name + "." + member + " = " + Describe(v));
            return true;
        }

        // Sets a field of the object, as the inspector edits a scene value.
        static bool Set(MonoBehaviour target, string member, string value)
        {
            var f = target.GetType().GetField(member, AnyMember);
            if (f == null) return false;
            f.SetValue(target, Convert(value, f.FieldType));
            return Show(target, member);
        }

        static object Describe(object v) =>
            v is UI.Text text ? "\"" + text.text + "\"" : v is TextMesh mesh ? "\"" + mesh.text + "\"" :
            v is Component c && c ? c.name + "@" + c.transform.position : v;

        static object Convert(string s, Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, s);
            if (typeof(Object).IsAssignableFrom(t)) return s == "null" ? null : FindObjects(t, true).FirstOrDefault(o => o.name == s);
            return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
