// Stand-in for the Unity engine's player loop (no Unity counterpart type): the static `Engine`
// driver that examples and tests use to reset the world, load the first scene, run frames, tap
// buttons, type into input fields and read the screen. It also keeps the engine's bookkeeping:
// scene roots, every component, running coroutines, pending destroys and the game clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static double time;
        internal static float deltaTime;
        internal static int frameCount;
        /// <summary>While above zero, new GameObjects stay out of the scene (view and clone building).</summary>
        internal static int building;
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Component> all = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys every object, clears scene state, resets the clock and reloads PlayerPrefs from the folder.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject root in roots.ToArray())
                DestroyNow(root);
            foreach (Component c in all.ToArray())
                if (!c.destroyed) DestroyNow(c.gameObject);
            roots.Clear();
            all.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            building = 0;
            time = 0;
            HasQuit = false;
            deltaTime = 0;
            frameCount = 0;
            Time.timeScale = 1f;
            SceneManager.Reset();
            Resources.Reset();
            Debug.unityLogger.logEnabled = true;
            Application.persistentDataPath = persistentDataPath;
            MainThread = new MainThreadContext(); // continuations still pending from before the reset are dropped
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
            PlayerPrefs.Load();
        }

        /// <summary>SceneManager.LoadScene(0) and one frame.</summary>
        public static void LoadFirstScene()
        {
            SceneManager.LoadNow(SceneManager.SceneName(0));
            Step();
        }

        /// <summary>One frame: clock, Start, Update, coroutines, LateUpdate, scene loads, destroys.</summary>
        public static void Step(float dt = 0.1f)
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(MainThread);
            frameCount++;
            deltaTime = dt * Time.timeScale;
            time += deltaTime;
            foreach (Component c in all.ToArray())
            {
                if (c.destroyed || !c.live || c.started) continue;
                c.started = true;
                MethodInfo start = Method(c.GetType(), "Start");
                if (start == null) continue;
                object result = Call(c, start, null);
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    mb.StartCoroutine(routine);
            }
            RunAll("Update");
            MainThread.RunPosted();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.yieldedFrame >= frameCount) continue;
                if (co.owner.destroyed)
                {
                    co.Stop();
                    continue;
                }
                if (!co.owner.gameObject.activeInHierarchy) continue;
                if (co.ready != null && !co.ready()) continue;
                co.Run();
            }
            coroutines.RemoveAll(co => co.done);
            RunAll("LateUpdate");
            SceneManager.Tick();
            foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
            {
                if (d.Value > time + 1e-6) continue;
                pendingDestroy.Remove(d);
                if (!d.Key.destroyed) DestroyNow(d.Key);
            }
            SceneManager.LoadPending();
        }

        /// <summary>As Unity's, `await` continuations come back to the player loop and run in Update's place.</summary>
        private static MainThreadContext MainThread = new MainThreadContext();

        private sealed class MainThreadContext : System.Threading.SynchronizationContext
        {
            private readonly Queue<(System.Threading.SendOrPostCallback, object)> posted = new Queue<(System.Threading.SendOrPostCallback, object)>();

            public override void Post(System.Threading.SendOrPostCallback d, object state)
            {
                lock (posted) posted.Enqueue((d, state));
            }

            internal void RunPosted()
            {
                while (true)
                {
                    (System.Threading.SendOrPostCallback d, object state) item;
                    lock (posted)
                    {
                        if (posted.Count == 0) return;
                        item = posted.Dequeue();
                    }
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Console.Error.WriteLine("[Engine] exception in await continuation: " + e); }
                }
            }
        }

        private static void RunAll(string name)
        {
            foreach (Component c in all.ToArray())
            {
                if (c.destroyed || !c.live || !c.started) continue;
                MethodInfo m = Method(c.GetType(), name);
                if (m != null) Call(c, m, null);
            }
        }

        /// <summary>Steps of 0.1 s until that much game time has passed.</summary>
        public static void Wait(float seconds)
        {
            double end = time + seconds;
            while (time < end - 1e-6)
                Step(0.1f);
        }

        /// <summary>Clicks the Button (or flips the Toggle, or presses and releases on the EventTrigger) at the path, then runs one frame.
        /// As in Unity, only the top-most target takes the tap: a full-screen image drawn later covers it.</summary>
        public static void Tap(string path)
        {
            GameObject go = Find(path);
            if (go == null) throw new InvalidOperationException("No object at " + path);
            if (!go.activeInHierarchy) throw new InvalidOperationException("Object is inactive: " + path);
            string cover = Cover(go);
            if (cover != null) throw new InvalidOperationException("Covered by " + cover);
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            EventSystems.EventTrigger trigger = go.GetComponent<EventSystems.EventTrigger>();
            if (button == null && toggle == null && trigger != null)
            {
                foreach (var type in new[] { EventSystems.EventTriggerType.PointerDown, EventSystems.EventTriggerType.PointerUp, EventSystems.EventTriggerType.PointerClick })
                    foreach (EventSystems.EventTrigger.Entry entry in trigger.triggers.ToArray())
                        if (entry.eventID == type) entry.callback.Invoke(new EventSystems.BaseEventData());
                Step();
                return;
            }
            Selectable s = (Selectable)button ?? toggle;
            if (s == null) throw new InvalidOperationException("No Button or Toggle at " + path);
            if (!s.interactable || !s.enabled) throw new InvalidOperationException("Not interactable: " + path);
            if (button != null) button.onClick.Invoke();
            else toggle.isOn = !toggle.isOn;
            Step();
        }

        /// <summary>The path of the top-most active, enabled, stretched raycast Image drawn after the object (draw order is
        /// the hierarchy's: roots, then children in order) that is not under it, or null.</summary>
        private static string Cover(GameObject target)
        {
            bool after = false;
            string found = null;
            void Walk(Transform t, string path, bool under)
            {
                if (!t.gameObject.activeSelf) return;
                if (t.gameObject == target)
                {
                    after = true;
                    under = true;
                }
                else if (after && !under && t is RectTransform rt && rt.anchorMin == Vector2.zero && rt.anchorMax == Vector2.one
                         && t.gameObject.components.OfType<Image>().Any(i => !i.destroyed && i.enabled && i.raycastTarget))
                    found = path;
                foreach ((Transform child, string childPath) in ChildPaths(t, path))
                    Walk(child, childPath, under);
            }
            foreach (GameObject root in roots.ToArray())
                Walk(root.transform, root.name, false);
            return found;
        }

        /// <summary>Sets the text of the InputField at the path.</summary>
        public static void Type(string path, string text)
        {
            GameObject go = Find(path);
            InputField field = go != null ? go.GetComponent<InputField>() : null;
            if (field == null) throw new InvalidOperationException("No InputField at " + path);
            if (!go.activeInHierarchy) throw new InvalidOperationException("Object is inactive: " + path);
            field.text = text;
        }

        /// <summary>OnApplicationPause(paused) on every behaviour of the active objects.</summary>
        public static void Pause(bool paused)
        {
            foreach (Component c in all.ToArray())
            {
                if (c.destroyed || !c.awoken || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
                MethodInfo m = Method(c.GetType(), "OnApplicationPause");
                if (m != null) Call(c, m, new object[] { paused });
            }
        }

        /// <summary>Set when the game called Application.Quit (cleared by Reset).</summary>
        public static bool HasQuit { get; private set; }

        internal static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            foreach (Component c in all.ToArray())
            {
                if (c.destroyed || !c.awoken || !c.gameObject.inScene || !c.gameObject.activeInHierarchy) continue;
                MethodInfo m = Method(c.GetType(), "OnApplicationQuit");
                if (m != null) Call(c, m, new object[0]);
            }
        }

        /// <summary>The active objects under every root, one path a line, indented by depth, with texts, pictures (sprite names) and controls.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in roots.ToArray())
                Describe(root.transform, root.name, 0, sb);
            return sb.ToString();
        }

        private static void Describe(Transform t, string path, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf) return;
            sb.Append(' ', depth * 2).Append(path);
            foreach (Component c in go.components)
            {
                if (c.destroyed || (c is Behaviour b && !b.enabled)) continue;
                switch (c)
                {
                    case Text text:
                        sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                        break;
                    case Image image when image.sprite != null:
                        sb.Append(" [image ").Append(image.sprite.name).Append(']');
                        break;
                    case Button button:
                        sb.Append(button.interactable ? " [button]" : " [button, not interactable]");
                        break;
                    case Toggle toggle:
                        sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
                        break;
                    case InputField input:
                        sb.Append(" [input: ").Append(input.text).Append(']');
                        break;
                }
            }
            sb.Append('\n');
            foreach ((Transform child, string childPath) in ChildPaths(t, path))
                Describe(child, childPath, depth + 1, sb);
        }

        /// <summary>Each child with its path: "Name", or "Name#k" for the k-th later sibling of that name (as Find reads it).</summary>
        private static IEnumerable<(Transform, string)> ChildPaths(Transform t, string path)
        {
            var seen = new Dictionary<string, int>();
            foreach (Transform child in t.children.ToArray())
            {
                string name = child.gameObject.name;
                seen[name] = seen.TryGetValue(name, out int k) ? k + 1 : 0;
                yield return (child, path + "/" + name + (seen[name] > 0 ? "#" + seen[name] : ""));
            }
        }

        /// <summary>The object at the path from a root (active or not), or null.</summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in roots.ToArray())
            {
                if (root.name != parts[0]) continue;
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = Child(t, parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        /// <summary>The child named by a path segment: "Name", or "Name#k" for the k-th later sibling of that name.</summary>
        private static Transform Child(Transform t, string segment)
        {
            int hash = segment.LastIndexOf('#');
            int k = 0;
            if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out k)) segment = segment.Substring(0, hash);
            foreach (Transform child in t.children)
                if (child.gameObject.name == segment && k-- == 0) return child;
            return null;
        }

        // ---- bookkeeping used by the other engine types ----

        internal static void Register(Component c) => all.Add(c);

        internal static IEnumerable<GameObject> Roots() => roots.ToArray();

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        internal static int RootIndex(GameObject go) => roots.IndexOf(go);

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!roots.Remove(go)) return;
            roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), go);
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            go.inScene = inScene;
            foreach (Transform child in go.transform.children)
                SetInScene(child.gameObject, inScene);
        }

        internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
                return all.OfType<Transform>()
                    .Where(t => !t.destroyed && t.gameObject.inScene && (includeInactive || t.gameObject.activeInHierarchy))
                    .Select(t => (Object)t.gameObject).ToArray();
            return all.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.inScene
                                  && (includeInactive || c.gameObject.activeInHierarchy)).Cast<Object>().ToArray();
        }

        /// <summary>Brings every component under the object up to date with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                RefreshComponent(c);
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>Awake once when first active; OnEnable/OnDisable when its active-and-enabled state flips.</summary>
        internal static void RefreshComponent(Component c)
        {
            if (c.destroyed) return;
            GameObject go = c.gameObject;
            bool active = go.inScene && !go.destroyed && go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                CallNamed(c, "Awake");
                if (c.destroyed) return;
                active = go.inScene && !go.destroyed && go.activeInHierarchy;
            }
            bool shouldLive = active && (!(c is Behaviour b) || b.enabled);
            if (shouldLive && !c.live)
            {
                c.live = true;
                CallNamed(c, "OnEnable");
            }
            else if (!shouldLive && c.live)
            {
                c.live = false;
                CallNamed(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        /// <summary>OnDisable and OnDestroy, then the object (and what is under it) equals null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Transform tr)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
                return;
            }
            if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            if (!(obj is GameObject go))
            {
                obj.destroyed = true;
                return;
            }
            var objects = new List<GameObject>();
            CollectTree(go, objects);
            foreach (GameObject g in objects)
                foreach (Component c in g.components.ToArray())
                    DestroyComponent(c);
            foreach (GameObject g in objects)
                g.destroyed = true;
            Transform t = go.transform;
            if (t.parent_ != null) t.parent_.children.Remove(t);
            else roots.Remove(go);
        }

        private static void CollectTree(GameObject go, List<GameObject> objects)
        {
            objects.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
                CollectTree(child.gameObject, objects);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.live)
            {
                c.live = false;
                CallNamed(c, "OnDisable");
            }
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.awoken) CallNamed(c, "OnDestroy");
            c.destroyed = true;
            all.Remove(c);
        }

        private static void CallNamed(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null) Call(c, m, null);
        }

        /// <summary>A lifecycle method (any access, inherited) by name: no parameters, or one bool for OnApplicationPause.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            lock (methods)
            {
                if (methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
                int count = name == "OnApplicationPause" || name == "OnApplicationFocus" ? 1 : 0;
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count && !m.IsGenericMethod);
                methods[(type, name)] = found;
                return found;
            }
        }

        /// <summary>SendMessage's receiver: the method of that name taking the value, or taking nothing.</summary>
        internal static MethodInfo MessageMethod(Type type, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo[] found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethod).ToArray();
                MethodInfo one = found.FirstOrDefault(m => m.GetParameters().Length == 1
                    && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
                MethodInfo none = found.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (one != null || none != null) return value != null ? one ?? none : none ?? one;
            }
            return null;
        }

        /// <summary>Calls into game code; an exception is logged (as Unity does) and the loop goes on.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException ?? e, m.DeclaringType?.Name + "." + m.Name);
                return null;
            }
        }

        /// <summary>Exceptions from game code always reach standard error, even with logging switched off.</summary>
        internal static void ReportException(Exception e, string where)
        {
            Console.Error.WriteLine("[Engine] exception in " + where + ": " + e);
        }
    }
}
