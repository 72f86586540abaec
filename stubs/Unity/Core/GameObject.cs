// Stand-in for UnityEngine.GameObject (Unity engine): components, SetActive with activeInHierarchy,
// Find by name or path, GetComponent* (interfaces and base types too) and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool m_Active = true;
        /// <summary>False for the templates that Resources.Load gives and for objects being built.</summary>
        internal bool inScene;
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            AddComponentQuiet(transformType);
            inScene = Engine.building == 0;
            if (inScene) Engine.AddRoot(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public GameObject gameObject => this;

        public Transform transform => (Transform)components[0];

        public bool activeSelf => m_Active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.m_Active) return false;
                return true;
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable on the objects below whose activeInHierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        internal void SetActiveQuiet(bool value) => m_Active = value;

        internal Component AddComponentQuiet(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject_ = this;
            components.Add(c);
            Engine.Register(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake and OnEnable run at once when the object is active in the scene.</summary>
        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentQuiet(componentType);
            Engine.RefreshComponent(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        /// <summary>Depth first, this object first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (!c.destroyed && c is T tc) found.Add(tc);
            foreach (Transform child in t.children.ToArray())
                Collect(child, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null)) return c;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name on every component of this object that has one.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Engine.MessageMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                Engine.Call(c, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>An active object by name ("Canvas") or by path from a root ("UIRoot/Default").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string path = name.TrimStart('/');
            foreach (GameObject root in Engine.Roots())
            {
                if (!root.activeSelf) continue;
                if (!path.Contains('/'))
                {
                    GameObject hit = rooted ? (root.name == path ? root : null) : FindByName(root.transform, path);
                    if (hit != null) return hit;
                    continue;
                }
                int slash = path.IndexOf('/');
                GameObject fromRoot = root.name == path.Substring(0, slash)
                    ? root.transform.Find(path.Substring(slash + 1))?.gameObject : null;
                if (fromRoot != null && fromRoot.activeInHierarchy) return fromRoot;
                if (rooted) continue;
                GameObject inner = FindPathBelow(root.transform, path);
                if (inner != null) return inner;
            }
            return null;
        }

        private static GameObject FindByName(Transform t, string name)
        {
            if (!t.gameObject.activeSelf) return null;
            if (t.gameObject.name == name) return t.gameObject;
            foreach (Transform child in t.children)
            {
                GameObject hit = FindByName(child, name);
                if (hit != null) return hit;
            }
            return null;
        }

        private static GameObject FindPathBelow(Transform t, string path)
        {
            if (!t.gameObject.activeSelf) return null;
            Transform hit = t.Find(path);
            if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
            foreach (Transform child in t.children)
            {
                GameObject deeper = FindPathBelow(child, path);
                if (deeper != null) return deeper;
            }
            return null;
        }
    }
}
