// Stand-in for the Unity player loop. Not part of Unity's API: the console player and the tests
// drive it. Engine.Step(dt) runs one frame: what was posted to the main thread, Start, Update, coroutines, LateUpdate, end-of-frame
// coroutines, then pending Destroy calls. Engine.Click(go) does what NGUI does on a tap;
// Engine.Dump prints the active tree; Engine.Reset clears everything for a fresh test.
// MonoBehaviour messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy and
// SendMessage targets) are found by reflection, whatever their access modifier, like Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        internal static readonly Stopwatch Clock = Stopwatch.StartNew();

        /// <summary>Set by Application.Quit(); the console player stops when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Where Debug.Log/LogWarning/LogError/LogException write (standard error by default).</summary>
        public static TextWriter LogWriter { get; set; } = Console.Error;

        /// <summary>Folder holding the prefab JSON files and text assets for Resources.Load.</summary>
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Scene root objects (a copy).</summary>
        public static GameObject[] SceneRoots => Roots.Where(g => g).ToArray();

        // ------------------------------------------------------------------ frame loop

        // Unity's main-thread SynchronizationContext: what is posted to it (e.g. a task continuation on
        // TaskScheduler.FromCurrentSynchronizationContext()) runs in a frame, on the thread that runs the frames.
        sealed class FrameContext : System.Threading.SynchronizationContext
        {
            internal readonly System.Collections.Concurrent.ConcurrentQueue<(System.Threading.SendOrPostCallback, object)> Posted = new();
            public override void Post(System.Threading.SendOrPostCallback d, object state) => Posted.Enqueue((d, state));
        }
        static readonly FrameContext frameContext = new FrameContext();

        /// <summary>Runs one frame of deltaTime (unscaled) seconds.</summary>
        public static void Step(float deltaTime)
        {
            if (System.Threading.SynchronizationContext.Current == null) System.Threading.SynchronizationContext.SetSynchronizationContext(frameContext);
            while (frameContext.Posted.TryDequeue(out var posted)) posted.Item1(posted.Item2);
            Time.Advance(Math.Max(0f, deltaTime));
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (var mb in Behaviours())
                    if (Runnable(mb) && !mb.m_started && mb.m_awoken)
                    {
                        mb.m_started = true; any = true;
                        CallLife(mb, "Start");
                    }
                if (!any) break;
            }
            foreach (var mb in Behaviours()) if (Runnable(mb) && mb.m_started) CallLife(mb, "Update");
            RunCoroutines(false);
            foreach (var mb in Behaviours()) if (Runnable(mb) && mb.m_started) CallLife(mb, "LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
        }

        /// <summary>Runs frames of dt seconds until `seconds` of game time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        static bool Runnable(MonoBehaviour mb) => !mb.m_destroyed && mb.m_enabled && mb.m_go != null && mb.m_go.m_live;

        static List<MonoBehaviour> Behaviours()
        {
            var r = new List<MonoBehaviour>();
            foreach (var g in Roots.ToArray()) CollectLive(g, r);
            return r;
        }
        static void CollectLive(GameObject g, List<MonoBehaviour> r)
        {
            if (!g.m_live) return;
            foreach (var c in g.m_components) if (c is MonoBehaviour mb && !mb.m_destroyed) r.Add(mb);
            foreach (var ch in g.m_transform.m_children.ToArray()) CollectLive(ch.m_go, r);
        }

        // ------------------------------------------------------------------ activation

        /// <summary>Recomputes "live" (active in the scene) for go and its subtree and sends Awake/OnEnable/OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            var changed = new List<GameObject>();
            Recompute(go, changed);
            foreach (var g in changed)
            {
                foreach (var c in g.m_components.ToArray())
                {
                    if (g.m_live) Activate(c);
                    else Deactivate(c);
                }
            }
        }
        static void Recompute(GameObject g, List<GameObject> changed)
        {
            var p = g.m_transform.m_parent;
            bool live = !g.m_destroyed && !g.m_dying && !g.m_asset && g.m_activeSelf && (p == null || p.m_go.m_live);
            if (live == g.m_live) return;
            g.m_live = live;
            changed.Add(g);
            foreach (var c in g.m_transform.m_children.ToArray()) Recompute(c.m_go, changed);
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; CallLife(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_onEnableCalled && !mb.m_destroyed && mb.m_go.m_live)
            {
                mb.m_onEnableCalled = true;
                CallLife(mb, "OnEnable");
            }
        }
        static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; CallLife(mb, "OnDisable"); }
            StopAllCoroutines(mb);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_go == null || !mb.m_go.m_live || !mb.m_awoken) return;
            if (mb.m_enabled && !mb.m_onEnableCalled) { mb.m_onEnableCalled = true; CallLife(mb, "OnEnable"); }
            else if (!mb.m_enabled && mb.m_onEnableCalled) { mb.m_onEnableCalled = false; CallLife(mb, "OnDisable"); }
        }

        // ------------------------------------------------------------------ messages by reflection

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name), out var ms)) return ms;
                var list = new List<MethodInfo>();
                var seen = new HashSet<string>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                            && seen.Add(string.Join(",", m.GetParameters().Select(p => p.ParameterType.FullName))))
                            list.Add(m);
                return methodCache[(type, name)] = list.ToArray();
            }
        }

        static void CallLife(MonoBehaviour mb, string name)
        {
            foreach (var m in Methods(mb.GetType(), name))
                if (m.GetParameters().Length == 0) { Call(mb, m, Array.Empty<object>()); return; }
        }

        static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e && mb.m_go != null && mb.m_go.m_live) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        static bool Fits(Type p, object arg, out object conv)
        {
            conv = arg;
            if (arg == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
            if (p.IsInstanceOfType(arg)) return true;
            try
            {
                if (p.IsEnum && (arg is int || arg is byte || arg is short || arg is long)) { conv = Enum.ToObject(p, arg); return true; }
                if (p.IsPrimitive && arg.GetType().IsPrimitive && p != typeof(bool) && !(arg is bool))
                { conv = Convert.ChangeType(arg, p); return true; }
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>Calls methodName on one behaviour like SendMessage does; false if it has no such method.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var ms = Methods(mb.GetType(), name);
            if (ms.Length == 0) return false;
            if (hasArg)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && Fits(ps[0].ParameterType, arg, out var conv)) { Call(mb, m, new[] { conv }); return true; }
                }
            foreach (var m in ms)
                if (m.GetParameters().Length == 0) { Call(mb, m, Array.Empty<object>()); return true; }
            foreach (var m in ms)
            {
                var pt = m.GetParameters()[0].ParameterType;
                if (!hasArg) { Call(mb, m, new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null }); return true; }
            }
            Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the argument " + arg?.GetType().Name + " does not fit");
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            bool any = false;
            if (go)
                foreach (var c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed) any |= Invoke(mb, name, arg, hasArg);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        internal static void Broadcast(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            var all = new List<GameObject>();
            void Walk(GameObject g) { all.Add(g); foreach (var c in g.m_transform.m_children) if (c.m_go.m_activeSelf) Walk(c.m_go); }
            Walk(go);
            bool any = false;
            foreach (var g in all) any |= Send(g, name, arg, hasArg, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + name + " has no receiver!");
        }

        // ------------------------------------------------------------------ coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.m_go == null || !owner.m_go.m_live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co, IEnumerator routine)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner && (c == (object)co || (routine != null && c.routine == routine))) c.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-5f && Time.frameCount >= co.resumeFrame;
                case WaitForEndOfFrame _: return true;
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                case Coroutine c: return c.done;
                default: return Time.frameCount >= co.resumeFrame;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                var o = co.owner;
                if (o.m_destroyed || o.m_go == null || !o.m_go.m_live) { co.done = true; continue; }
                if (endOfFrame != co.wait is WaitForEndOfFrame) continue;
                if (Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ------------------------------------------------------------------ destruction

        internal static void ScheduleDestroy(Object o, float t)
        {
            lock (pendingDestroy) pendingDestroy.Add((o, Time.time + Math.Max(0, t)));
        }

        static void ProcessDestroys()
        {
            List<Object> due;
            lock (pendingDestroy)
            {
                due = pendingDestroy.Where(p => p.due <= Time.time + 1e-5f).Select(p => p.obj).ToList();
                pendingDestroy.RemoveAll(p => p.due <= Time.time + 1e-5f);
            }
            foreach (var o in due) if (o) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            switch (o)
            {
                case GameObject g: DestroyObject(g); break;
                case Transform _: Debug.LogError("Destroying the transform component is not allowed."); break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; CallLife(mb, "OnDisable"); }
                        if (mb.m_awoken) CallLife(mb, "OnDestroy");
                        StopAllCoroutines(mb);
                    }
                    c.m_go?.m_components.Remove(c);
                    c.m_destroyed = true;
                    break;
                default: o.m_destroyed = true; break;
            }
        }

        static void DestroyObject(GameObject g)
        {
            if (g.m_destroyed || g.m_dying) return;
            g.m_dying = true;
            Refresh(g);
            void CallDestroy(GameObject x)
            {
                foreach (var c in x.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) CallLife(mb, "OnDestroy");
                foreach (var ch in x.m_transform.m_children.ToArray()) CallDestroy(ch.m_go);
            }
            CallDestroy(g);
            var p = g.m_transform.m_parent;
            if (p != null) p.m_children.Remove(g.m_transform); else Roots.Remove(g);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.m_destroyed = true; g.m_live = false;
            foreach (var c in g.m_components)
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour mb) StopAllCoroutines(mb);
            }
            foreach (var ch in g.m_transform.m_children) MarkDestroyed(ch.m_go);
        }

        // ------------------------------------------------------------------ find

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            var parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            GameObject found = null;
            bool Matches(Transform t)
            {
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    if (t == null || t.m_go.name != parts[i]) return false;
                    t = t.m_parent;
                }
                return !rootOnly || t == null;
            }
            void Walk(GameObject g)
            {
                if (found != null || !g.m_live || g.m_destroyed) return;
                if (g.name == parts[parts.Length - 1] && Matches(g.m_transform)) { found = g; return; }
                foreach (var c in g.m_transform.m_children) Walk(c.m_go);
            }
            foreach (var r in Roots.ToArray()) Walk(r);
            return found;
        }

        // ------------------------------------------------------------------ Instantiate

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneObject(g, pos, rot);
            if (original is Component c)
            {
                var copy = CloneObject(c.m_go, pos, rot);
                return copy.m_components[c.m_go.m_components.IndexOf(c)];
            }
            return original.CloneAsset();
        }

        static GameObject CloneObject(GameObject src, Vector3? pos, Quaternion? rot)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = Build(src, map, pairs);
            root.name = src.name + "(Clone)";
            root.m_transform.m_localPosition = pos ?? src.m_transform.position;
            root.m_transform.m_localRotation = rot ?? src.m_transform.rotation;
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            void Unasset(GameObject x) { x.m_asset = false; foreach (var ch in x.m_transform.m_children) Unasset(ch.m_go); }
            Unasset(root);
            Roots.Add(root);
            Refresh(root);
            return root;
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            g.m_activeSelf = src.m_activeSelf;
            map[src] = g;
            map[src.m_transform] = g.m_transform;
            g.m_transform.m_localPosition = src.m_transform.m_localPosition;
            g.m_transform.m_localRotation = src.m_transform.m_localRotation;
            g.m_transform.m_localScale = src.m_transform.m_localScale;
            foreach (var c in src.m_components)
            {
                // iTween components are left out of the copy, unlike Unity's Instantiate, which
                // copies every component of the object and of its children.
                if (c is Transform || c.m_destroyed || c is iTween) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = g;
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                g.m_components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in src.m_transform.m_children)
            {
                if (ch.m_destroyed) continue;
                var cg = Build(ch.m_go, map, pairs);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static readonly Assembly StubAssembly = typeof(Object).Assembly;

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool stub = t.Assembly == StubAssembly;
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!stub && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, stub));
                }
            }
        }

        /// <summary>Would Unity serialize a field of this type?</summary>
        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType
                && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool stub)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is string || t.IsPrimitive || t.IsEnum) return v;
            if (v is Array arr)
            {
                var n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(CopyValue(arr.GetValue(i), map, stub), i);
                return n;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in list) n.Add(CopyValue(x, map, stub));
                return n;
            }
            if (t.IsValueType || stub || t.Assembly == typeof(object).Assembly) return v;
            // a [Serializable] class of the game: deep copy of its serialized fields
            var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            try { copy = Activator.CreateInstance(t, true); } catch (Exception) { }
            CopyFields(v, copy, map);
            return copy;
        }

        // ------------------------------------------------------------------ player helpers

        /// <summary>
        /// A tap on go, as NGUI delivers it: OnPress(true), OnPress(false), OnClick (no receiver needed).
        /// Refused (false) if go is not active or its collider / UIButton is disabled.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (!go || !go.m_live) return false;
            var col = go.GetComponent<Collider>();
            if (col != null && !col.enabled) return false;
            var btn = go.GetComponent<UIButton>();
            if (btn != null && !btn.isEnabled) return false;
            UICamera.lastHit = new RaycastHit { collider = col, point = go.transform.position, m_transform = go.transform };
            UICamera.hoveredObject = go;
            UICamera.selectedObject = go;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            if (go) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (go) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>Path of go from its scene root, e.g. "RootofALLUI/Camera/LogIn".</summary>
        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (var t = go.m_transform; t != null; t = t.m_parent) parts.Insert(0, t.m_go.name);
            return string.Join("/", parts);
        }

        /// <summary>Prints every scene root's active tree.</summary>
        public static void Dump(TextWriter w) { foreach (var r in SceneRoots) Dump(r, w); }

        /// <summary>
        /// Prints the active tree under root, indented two spaces a level: name, then the components
        /// (Transform left out) with their values: UILabel "text", UISprite:spriteName, UIInput "value",
        /// UITexture:texture, UIProgressBar/UIScrollBar value, AudioSource:clip ("playing");
        /// "alpha 0.5" a widget or panel drawn faded (0: not seen); "(off)" marks a disabled behaviour.
        /// </summary>
        public static void Dump(GameObject root, TextWriter w)
        {
            if (root == null) { Dump(w); return; }
            if (!root) return;
            void Walk(GameObject g, int depth)
            {
                var sb = new StringBuilder();
                sb.Append(' ', depth * 2).Append(g.name);
                if (!g.activeInHierarchy) sb.Append(" (inactive)");
                var comps = g.m_components.Where(c => !(c is Transform) && !c.m_destroyed && !(c is iTween)).Select(Describe).ToList();
                if (comps.Count > 0) sb.Append(" [").Append(string.Join(", ", comps)).Append(']');
                w.WriteLine(sb.ToString());
                if (!g.activeInHierarchy) return;
                foreach (var c in g.m_transform.m_children.ToArray())
                    if (c.m_go.m_activeSelf && !c.m_destroyed) Walk(c.m_go, depth + 1);
            }
            Walk(root, 0);
        }

        static string Quote(string s) => "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";

        static string Describe(Component c)
        {
            var s = c.GetType().Name;
            if (c is Behaviour b && !b.enabled) s += "(off)";
            switch (c)
            {
                case UILabel l: s += " " + Quote(l.text); break;
                case UISprite sp: s += ":" + sp.spriteName; break;
                case UITexture tx: s += ":" + (tx.mainTexture ? tx.mainTexture.name : "none"); break;
                case UIProgressBar pb: s += " " + pb.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); break;
                case UIInput inp: s += " " + Quote(inp.value); break;
                case AudioSource au when au.clip != null: s += ":" + au.clip.name + (au.isPlaying ? " playing" : ""); break;
                case UIButton btn when !btn.isEnabled: s += "(disabled)"; break;
            }
            float alpha = c is UIWidget wa ? wa.alpha : c is UIPanel pa ? pa.alpha : 1f;   // faded/hidden widgets and panels
            if (alpha < 1f) s += " alpha " + alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
            return s;
        }

        /// <summary>Clears the scene, coroutines, pending destroys, time, PlayerPrefs cache, loaded prefabs, pools.</summary>
        public static void Reset()
        {
            foreach (var r in Roots.ToArray()) MarkDestroyed(r);
            Roots.Clear();
            coroutines.Clear();
            lock (pendingDestroy) pendingDestroy.Clear();
            Time.ResetClock();
            Clock.Restart();
            QuitRequested = false;
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            PathologicalGames.PoolManager.Pools.Clear();
            UICamera.lastHit = default;
            UICamera.hoveredObject = UICamera.selectedObject = null;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitUntil;
        internal int resumeFrame;
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// An operation counts as finished from the moment it exists, and progress only reports 0
        /// or 1, unlike Unity, where an asynchronous operation completes over later frames and
        /// progress passes through values in between.
        /// </summary>
        public bool isDone { get; internal set; } = true;
        public float progress => isDone ? 1f : 0f;
        /// <summary>
        /// Setting this to false changes nothing in this stub, while in Unity a scene load holds at
        /// progress 0.9 with isDone false until it is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
