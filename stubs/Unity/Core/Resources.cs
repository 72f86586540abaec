// Stand-in for UnityEngine.Resources (Unity engine): Resources/<path>.json views become prefab
// templates (inactive copies kept out of the scene), art and audio are blank placeholders, a
// TextAsset is the file's text. Also the view loader behind it and the Inspector-wired button
// handlers (persistent calls) it sets up.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Reset()
        {
            views.Clear();
            assets.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>A view for GameObject (null and a log line when there is none), the file for
        /// TextAsset, a blank placeholder for other asset types.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
            {
                GameObject view = LoadView(path);
                if (view == null)
                {
                    if (type == typeof(Object)) return LoadText(path);
                    // Unity returns null here without logging anything; this stub also logs a
                    // warning.
                    Debug.LogWarning("Resources.Load: no view at Resources/" + path + ".json");
                    return null;
                }
                return type == typeof(GameObject) || type == typeof(Object) ? view : view.GetComponent(type);
            }
            if (type == typeof(TextAsset)) return LoadText(path);
            // Any other asset type gives a blank placeholder even when no file exists at the path,
            // whereas Unity returns null.
            if (!assets.TryGetValue((type, path), out Object asset) || asset == null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[(type, path)] = asset;
            }
            return asset;
        }

        /// <summary>The files under the folder, or four blanks when there is no such folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            // A missing folder gives four placeholders here, whereas Unity returns an empty array.
            if (!Directory.Exists(dir))
                return Enumerable.Range(0, 4).Select(i => Load<T>(path + "/" + i)).ToArray();
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
                .Select(f => f.Substring(0, f.Length - Path.GetExtension(f).Length))
                .Distinct().OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(f)).Where(a => a != null).ToArray();
        }

        private static TextAsset LoadText(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            if (file == null) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(full) };
        }

        internal static GameObject LoadView(string path)
        {
            if (views.TryGetValue(path, out GameObject cached) && cached != null) return cached;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            GameObject view = ViewLoader.Build(JObject.Parse(File.ReadAllText(file)), path);
            views[path] = view;
            return view;
        }
    }

    /// <summary>Builds objects from the view JSON (see CONTRACT "Views"); the result is out of the scene.</summary>
    internal static class ViewLoader
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static bool assembliesLoaded;

        /// <summary>One view object tree.</summary>
        internal static GameObject Build(JObject node, string source)
        {
            return BuildMany(new[] { node }, source, false)[0];
        }

        /// <summary>A scene's roots; a path that is not under its own root may start at another root's name.</summary>
        internal static List<GameObject> BuildScene(IEnumerable<JObject> nodes, string source)
        {
            return BuildMany(nodes, source, true);
        }

        private static List<GameObject> BuildMany(IEnumerable<JObject> nodes, string source, bool scene)
        {
            Engine.building++;
            try
            {
                var built = new List<(GameObject, List<(Component, JObject)>)>();
                foreach (JObject node in nodes)
                {
                    var binds = new List<(Component, JObject)>();
                    built.Add((BuildNode(node, null, binds, source), binds));
                }
                List<GameObject> roots = built.Select(b => b.Item1).ToList();
                foreach ((GameObject root, List<(Component, JObject)> binds) in built)
                {
                    var refs = new Refs(root, scene ? roots : null, source);
                    foreach ((Component c, JObject spec) in binds)
                        Bind(c, spec, refs);
                }
                return roots;
            }
            finally
            {
                Engine.building--;
            }
        }

        private static GameObject BuildNode(JObject node, Transform parent, List<(Component, JObject)> binds, string source)
        {
            GameObject go;
            string prefab = (string)node["prefab"];
            if (prefab != null)
            {
                GameObject template = Resources.LoadView(prefab);
                if (template == null) throw new InvalidDataException(source + ": no view " + prefab + " for a prefab child");
                go = Cloner.CloneTree(template);
            }
            else
            {
                go = new GameObject((string)node["name"] ?? "GameObject", typeof(RectTransform));
            }
            if (node["name"] != null) go.name = (string)node["name"];
            if (node["active"] != null) go.SetActiveQuiet((bool)node["active"]);
            if (parent != null) Cloner.Attach(go.transform, parent);
            if (node["components"] is JArray specs)
            {
                foreach (JObject spec in specs)
                {
                    string typeName = (string)spec["type"];
                    Type type = ResolveType(typeName) ?? throw new InvalidDataException(source + ": unknown component type " + typeName);
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform
                        : (prefab != null ? go.GetComponent(type) : null) ?? go.AddComponentQuiet(type);
                    if (spec["enabled"] != null && c is Behaviour b) b.SetEnabledQuiet((bool)spec["enabled"]);
                    binds.Add((c, spec));
                }
            }
            if (node["children"] is JArray children)
                foreach (JObject child in children)
                    BuildNode(child, go.transform, binds, source);
            return go;
        }

        private static void Bind(Component c, JObject spec, Refs refs)
        {
            Type type = c.GetType();
            if (spec["fields"] is JObject fields)
            {
                foreach (JProperty p in fields.Properties())
                {
                    MemberInfo m = FindMember(type, p.Name)
                        ?? throw new InvalidDataException(refs.source + ": " + type.Name + " has no field " + p.Name);
                    Type memberType = m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType;
                    object value;
                    try
                    {
                        value = p.Value.ToObject(memberType, refs.Serializer);
                    }
                    catch (Exception e) when (!(e is InvalidDataException))
                    {
                        throw new InvalidDataException(refs.source + ": " + type.Name + "." + p.Name + ": " + e.Message, e);
                    }
                    if (m is FieldInfo f) f.SetValue(c, value);
                    else ((PropertyInfo)m).SetValue(c, value);
                }
            }
            foreach (JProperty p in spec.Properties())
            {
                if (p.Name == "type" || p.Name == "fields" || p.Name == "enabled") continue;
                MemberInfo m = FindMember(type, p.Name);
                object evt = m is FieldInfo f ? f.GetValue(c) : (m as PropertyInfo)?.GetValue(c);
                if (!(evt is UnityEventBase unityEvent) || !(p.Value is JArray handlers))
                    throw new InvalidDataException(refs.source + ": " + type.Name + " has no event " + p.Name);
                foreach (JObject h in handlers)
                {
                    var call = new PersistentCall
                    {
                        target = (GameObject)refs.Resolve(h["target"] ?? "", typeof(GameObject)),
                        component = (string)h["component"],
                        method = (string)h["method"] ?? throw new InvalidDataException(refs.source + ": handler without method"),
                        arg = h["arg"]?.ToString(),
                        hasArg = h["arg"] != null,
                        source = c,
                    };
                    unityEvent.AddPersistentListener(call.Invoke);
                }
            }
        }

        /// <summary>A field (any access, inherited) or else a settable property of that name.</summary>
        private static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite) return p;
                if (p != null && p.CanRead && typeof(UnityEventBase).IsAssignableFrom(p.PropertyType)) return p;
            }
            return null;
        }

        /// <summary>A component class by simple name: the game's (global namespace) first, then UnityEngine's.</summary>
        internal static Type ResolveType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type cached)) return cached;
                Type found = Search(name);
                if (found == null && !assembliesLoaded)
                {
                    assembliesLoaded = true;
                    LoadPlayerAssemblies();
                    found = Search(name);
                }
                if (found != null) types[name] = found;
                return found;
            }
        }

        private static Type Search(string name)
        {
            var candidates = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types.Where(t => t != null).ToArray();
                }
                candidates.AddRange(all.Where(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)));
            }
            return candidates.OrderBy(t => t.Namespace == null ? 0 : t.Namespace.StartsWith("UnityEngine") ? 1 : 2).FirstOrDefault();
        }

        /// <summary>The game's scripts may not be loaded yet when the first scene is read.</summary>
        private static void LoadPlayerAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                string n = Path.GetFileNameWithoutExtension(dll);
                if (loaded.Contains(n)) continue;
                try
                {
                    Assembly.Load(new AssemblyName(n));
                }
                catch (Exception)
                {
                    // Not a managed assembly, or not loadable here: not a script assembly.
                }
            }
        }

        /// <summary>Turns view JSON values into references: paths for objects, Resources paths for assets.</summary>
        private sealed class Refs : JsonConverter
        {
            private readonly GameObject root;
            private readonly List<GameObject> sceneRoots;
            internal readonly string source;
            internal readonly JsonSerializer Serializer;

            internal Refs(GameObject root, List<GameObject> sceneRoots, string source)
            {
                this.root = root;
                this.sceneRoots = sceneRoots;
                this.source = source;
                Serializer = JsonSerializer.Create(JsonUtility.Settings);
                Serializer.Converters.Add(this);
            }

            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override bool CanWrite => false;

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return Resolve(JToken.Load(reader), objectType);
            }

            internal Object Resolve(JToken token, Type type)
            {
                if (token == null || token.Type == JTokenType.Null) return null;
                if (token is JObject o && o["asset"] != null)
                {
                    Object asset = Resources.Load((string)o["asset"], type == typeof(Object) ? typeof(GameObject) : type);
                    if (asset == null) throw new InvalidDataException(source + ": no asset " + o["asset"]);
                    return asset;
                }
                string path = (string)token;
                bool isSceneObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
                if (!isSceneObject && type != typeof(Object)) return Resources.Load(path, type);
                Transform t = Find(path);
                if (t == null)
                {
                    if (type == typeof(Object)) return Resources.Load(path, type);
                    throw new InvalidDataException(source + ": no object at path '" + path + "'");
                }
                if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
                return t.gameObject.GetComponent(type) ?? throw new InvalidDataException(source + ": no " + type.Name + " at path '" + path + "'");
            }

            private Transform Find(string path)
            {
                if (path == "" || path == ".") return root.transform;
                Transform t = root.transform.Find(path);
                if (t != null || sceneRoots == null) return t;
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                GameObject other = sceneRoots.FirstOrDefault(r => r.name == first);
                return other == null ? null : slash < 0 ? other.transform : other.transform.Find(path.Substring(slash + 1));
            }
        }
    }

    /// <summary>A handler wired in the Inspector: a method by name on a component (or the object) of the target.</summary>
    internal sealed class PersistentCall
    {
        public GameObject target;
        public string component;
        public string method;
        public string arg;
        public bool hasArg;
        /// <summary>The component raising the event (a Toggle gives its isOn to a bool handler).</summary>
        public Component source;

        internal void Invoke()
        {
            if (target == null)
            {
                Debug.LogError("Persistent call " + method + ": the target is gone");
                return;
            }
            object receiver = target;
            if (!string.IsNullOrEmpty(component) && component != "GameObject")
            {
                receiver = target.components.FirstOrDefault(c => !c.destroyed && IsNamed(c.GetType(), component));
                if (receiver == null)
                {
                    Debug.LogError("Persistent call " + method + ": no " + component + " on " + target.name);
                    return;
                }
            }
            MethodInfo m = null;
            for (Type t = receiver.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == method && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
            if (m == null)
            {
                Debug.LogError("Persistent call: no method " + method + " on " + receiver.GetType().Name);
                return;
            }
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                args = new[] { hasArg ? ConvertArg(arg, pt) : SourceValue(pt) };
            }
            Engine.Call(receiver, m, args);
        }

        private static bool IsNamed(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
                if (t.Name == name || t.FullName == name) return true;
            return false;
        }

        private static object ConvertArg(string s, Type pt)
        {
            if (pt == typeof(string) || pt == typeof(object)) return s;
            if (pt.IsEnum) return Enum.Parse(pt, s);
            if (pt == typeof(bool)) return bool.Parse(s);
            return Convert.ChangeType(s, pt, CultureInfo.InvariantCulture);
        }

        private object SourceValue(Type pt)
        {
            foreach (string name in new[] { "isOn", "value", "text" })
            {
                PropertyInfo p = source?.GetType().GetProperty(name);
                if (p != null && pt.IsAssignableFrom(p.PropertyType)) return p.GetValue(source);
            }
            return pt.IsValueType ? Activator.CreateInstance(pt) : null;
        }
    }
}
