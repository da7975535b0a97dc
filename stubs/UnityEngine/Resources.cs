// Stand-in for Unity's Resources folder.
//
// Prefabs are JSON files under Engine.ResourcesRoot (by default <AppContext.BaseDirectory>/Resources/):
// Resources.Load("UI/LogIn") reads Resources/UI/LogIn.json. A missing file gives null, like Unity.
// A loaded prefab is a GameObject outside the scene (GameObject.Find does not see it, it gets no
// Awake/Start); Instantiate clones it into the scene. Format of one object:
//
//   { "name": "LogIn", "active": true,                      // "active" defaults to true
//     "position": [0, 0, 0], "scale": [1, 1, 1], "rotation": [0, 0, 0],   // local, all optional
//     "components": [ { "type": "LogInView", "mTitle": "@Title", "speed": 2 },
//                     { "type": "BaseButtonMessager", "SendFunName": "OnClikLogin" },
//                     { "type": "UILabel", "text": "登录" } ],
//     "children": [ { "name": "Title", "components": [ { "type": "UILabel", "text": "" } ] } ] }
//
// "type" is a class name looked up in all loaded assemblies (global namespace first, then any
// namespace; "Ns.Type" also works). Every other key sets a public field or property, or a
// [SerializeField] private field, of that component, before any Awake:
//   - "@path" is an object of the same prefab by path from its root ("@" alone is the root); it
//     becomes the GameObject, its Transform, or the component of the field's type found on it;
//   - any other string for a GameObject/Transform/component field names another prefab file
//     ("UI/Item" loads Resources/UI/Item.json);
//   - a JSON array fills an array or a List<>;
//   - numbers, strings, bools and enum names (or numbers) convert to the field's type;
//     Vector3/Vector2 as [x, y, z], Color as [r, g, b, a] (or [r, g, b]);
//   - a string for a Texture/Texture2D/AudioClip/Sprite/Material field is a blank placeholder of that name.
//
// Non-prefab assets: Load of a path with a .txt/.json/.bytes file gives a TextAsset when asked for
// one (Load<TextAsset>, or Load(path) when there is no prefab); AudioClip/Texture2D/Sprite/Material
// requests give a placeholder named after the path; an untyped Load(path) of a path under an
// "audio"/"sound"/"music" folder gives a placeholder AudioClip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            path = (path ?? "").Replace('\\', '/').Trim('/');
            var key = type.FullName + ":" + path;
            lock (cache)
            {
                if (cache.TryGetValue(key, out var hit) && hit) return hit;
                var o = LoadUncached(path, type);
                if (o != null) cache[key] = o;
                return o;
            }
        }

        // Every prefab in a folder (the console player hands them to HK_ResLoader, as the scene did).
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Engine.ResourcesRoot, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(o => o != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void ClearCache() { lock (cache) cache.Clear(); }

        static Object LoadUncached(string path, Type type)
        {
            var baseFile = Path.Combine(Engine.ResourcesRoot, path);
            bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsObject && File.Exists(baseFile + ".json") && type != typeof(TextAsset))
            {
                var go = LoadPrefab(baseFile + ".json");
                if (go == null) return null;
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
                foreach (var ext in new[] { ".txt", ".json", ".bytes", ".xml", ".csv" })
                    if (File.Exists(baseFile + ext))
                        return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(baseFile + ext));
            var name = Path.GetFileName(path);
            if (type == typeof(AudioClip)) return new AudioClip(name);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(name);
            if (type == typeof(Sprite)) return new Sprite(name);
            if (type == typeof(Material)) return new Material(name);
            if (type == typeof(Object))
            {
                var first = path.Split('/')[0].ToLowerInvariant();
                if (first.Contains("audio") || first.Contains("sound") || first.Contains("music")) return new AudioClip(name);
                if (first.Contains("material")) return new Material(name);
            }
            return null;
        }

        // ------------------------------------------------------------------ prefab loader

        static GameObject LoadPrefab(string file)
        {
            JObject json;
            try { json = JObject.Parse(File.ReadAllText(file)); }
            catch (Exception e) { Debug.LogError("Resources: bad prefab " + file + ": " + e.Message); return null; }
            var pending = new List<(Component comp, JObject data)>();
            var root = BuildObject(json, null, pending, file);
            foreach (var (comp, data) in pending) SetMembers(comp, data, root, file);
            return root;
        }

        static GameObject BuildObject(JObject j, Transform parent, List<(Component, JObject)> pending, string file)
        {
            var go = new GameObject((string)j["name"] ?? "GameObject", true);
            go.m_activeSelf = j["active"]?.Type != JTokenType.Boolean || (bool)j["active"];
            if (j["tag"] != null) go.tag = (string)j["tag"];
            var t = go.m_transform;
            if (j["position"] != null) t.m_localPosition = (Vector3)Convert(j["position"], typeof(Vector3), null, null);
            if (j["scale"] != null) t.m_localScale = (Vector3)Convert(j["scale"], typeof(Vector3), null, null);
            if (j["rotation"] != null) t.m_localRotation = Quaternion.Euler((Vector3)Convert(j["rotation"], typeof(Vector3), null, null));
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            if (j["components"] is JArray comps)
                foreach (var cj in comps.OfType<JObject>())
                {
                    var typeName = (string)cj["type"];
                    var type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogError("Resources: " + file + ": no component type '" + typeName + "' (object " + go.name + ")");
                        continue;
                    }
                    Component c;
                    if (type == typeof(Transform)) c = t;
                    else
                    {
                        c = (Component)Activator.CreateInstance(type, true);
                        c.m_go = go;
                        go.m_components.Add(c);
                    }
                    pending.Add((c, cj));
                }
            if (j["children"] is JArray kids)
                foreach (var kj in kids.OfType<JObject>()) BuildObject(kj, t, pending, file);
            return go;
        }

        static void SetMembers(Component c, JObject data, GameObject root, string file)
        {
            foreach (var prop in data.Properties())
            {
                if (prop.Name == "type") continue;
                if (prop.Name == "enabled" && c is Behaviour b) { b.m_enabled = (bool)prop.Value; continue; }
                try
                {
                    var (memberType, set) = FindMember(c.GetType(), prop.Name);
                    if (set == null)
                    {
                        Debug.LogWarning("Resources: " + file + ": " + c.GetType().Name + " has no serialized field or property '" + prop.Name + "'");
                        continue;
                    }
                    set(c, Convert(prop.Value, memberType, root, file));
                }
                catch (Exception e)
                {
                    Debug.LogError("Resources: " + file + ": cannot set " + c.GetType().Name + "." + prop.Name + ": " + e.Message);
                }
            }
        }

        static (Type, Action<object, object>) FindMember(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    return (f.FieldType, f.SetValue);
                var p = t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                    return (p.PropertyType, (o, v) => p.SetValue(o, v));
            }
            return (null, null);
        }

        static object Convert(JToken v, Type type, GameObject root, string file)
        {
            if (v == null || v.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (v.Type == JTokenType.String && ((string)v).StartsWith("@") && root != null)
                return Reference(((string)v).Substring(1), type, root, file);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
            {
                var f = v is JArray a ? a.Select(x => (float)x).ToArray()
                      : new[] { "x", "y", "z", "r", "g", "b", "a" }.Where(k => v[k] != null).Select(k => (float)v[k]).ToArray();
                float F(int i, float d) => i < f.Length ? f[i] : d;
                if (type == typeof(Vector3)) return new Vector3(F(0, 0), F(1, 0), F(2, 0));
                if (type == typeof(Vector2)) return new Vector2(F(0, 0), F(1, 0));
                return new Color(F(0, 1), F(1, 1), F(2, 1), F(3, 1));
            }
            if (type.IsEnum)
                return v.Type == JTokenType.String ? Enum.Parse(type, (string)v, true) : Enum.ToObject(type, (long)v);
            if (type.IsArray && v is JArray arr)
            {
                var et = type.GetElementType();
                var n = Array.CreateInstance(et, arr.Count);
                for (int i = 0; i < arr.Count; i++) n.SetValue(Convert(arr[i], et, root, file), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && v is JArray larr)
            {
                var et = type.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(type);
                foreach (var x in larr) n.Add(Convert(x, et, root, file));
                return n;
            }
            if (v.Type == JTokenType.String && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                var other = Load((string)v, typeof(GameObject)) as GameObject;
                if (other == null) { Debug.LogError("Resources: " + file + ": no prefab '" + (string)v + "'"); return null; }
                return type == typeof(GameObject) ? other : (object)other.GetComponent(type);
            }
            if (v.Type == JTokenType.String && typeof(Object).IsAssignableFrom(type))
                return Load((string)v, type) ?? Placeholder((string)v, type);
            return v.ToObject(type);
        }

        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(AudioClip)) return new AudioClip(name);
            if (type == typeof(Sprite)) return new Sprite(name);
            if (type == typeof(Material)) return new Material(name);
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(name);
            return null;
        }

        static object Reference(string path, Type type, GameObject root, string file)
        {
            var t = path.Length == 0 ? root.m_transform : root.m_transform.Find(path);
            if (t == null)
            {
                Debug.LogError("Resources: " + file + ": no object '@" + path + "' in the prefab");
                return null;
            }
            if (type == typeof(GameObject) || type == typeof(object) || type == typeof(Object)) return t.m_go;
            if (type == typeof(Transform)) return t;
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                var c = t.m_go.GetComponent(type);
                if (c == null) Debug.LogError("Resources: " + file + ": '@" + path + "' has no " + type.Name);
                return c;
            }
            throw new InvalidOperationException("a reference '@" + path + "' cannot fill a " + type.Name);
        }

        // ------------------------------------------------------------------ type lookup

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>A component class by name (global namespace first).</summary>
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (types)
            {
                if (types.TryGetValue(name, out var hit)) return hit;
                var found = Search(name);
                if (found == null)
                {
                    // make sure the assemblies the program references are loaded, then look again
                    foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToArray())
                        foreach (var r in a.GetReferencedAssemblies())
                            try { Assembly.Load(r); } catch (Exception) { }
                    found = Search(name);
                }
                if (found != null) types[name] = found;
                return found;
            }
        }

        static Type Search(string name)
        {
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var a in asms)
            {
                var t = a.GetType(name, false);
                if (t != null && (t.Namespace == null || name.Contains('.')) && typeof(Component).IsAssignableFrom(t)) return t;
            }
            foreach (var a in asms)
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
                foreach (var t in all) if (t.Name == name && !t.IsNested && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }
    }
}
