// Stand-in for the copying inside UnityEngine.Object.Instantiate (Unity engine): the object tree is
// copied with its components; serialized fields are copied (public or [SerializeField] on game
// scripts, every field of the engine's own components) and references into the copied tree point
// at the copies. Inspector-wired handlers follow their targets; runtime listeners are not copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Assembly engineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool deferActivate = false)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Engine.building++;
            try
            {
                clone = CloneTree(src, map);
            }
            finally
            {
                Engine.building--;
            }
            clone.name = src.name + "(Clone)";
            Transform ct = clone.transform, st = src.transform;
            if (parent != null)
            {
                Attach(ct, parent);
                if (worldSpace)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
                Engine.SetInScene(clone, parent.gameObject.inScene);
            }
            else
            {
                ct.localPosition = st.position;
                ct.localRotation = st.rotation;
                Engine.SetInScene(clone, true);
                Engine.AddRoot(clone);
            }
            if (!deferActivate) Engine.Refresh(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        internal static void Activate(Object clone)
        {
            GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
            if (go != null) Engine.Refresh(go);
        }

        /// <summary>A copy of the tree, out of the scene, no lifecycle run (the view loader's prefab children).</summary>
        internal static GameObject CloneTree(GameObject src)
        {
            Engine.building++;
            try
            {
                return CloneTree(src, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            }
            finally
            {
                Engine.building--;
            }
        }

        internal static void Attach(Transform child, Transform parent)
        {
            child.parent_ = parent;
            parent.children.Add(child);
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject go = CloneObjects(src, map, pairs);
            foreach ((Component s, Component d) in pairs)
                CopyFields(s, d, map);
            return go;
        }

        private static GameObject CloneObjects(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.SetActiveQuiet(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add((src.transform, go.transform));
            foreach (Component c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                Component d = go.AddComponentQuiet(c.GetType());
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children)
                Attach(CloneObjects(child.gameObject, map, pairs).transform, go.transform);
            return go;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == engineAssembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == nameof(Transform.parent_) || f.Name == nameof(Transform.children))) continue;
                    if (!engine && !JsonUtility.IsSerialized(f)) continue;
                    if (CopyValue(f.GetValue(src), map, engine, out object v)) f.SetValue(dst, v);
                }
            }
        }

        /// <summary>False when the value is not copied (a field Unity does not serialize keeps its initial value).</summary>
        private static bool CopyValue(object v, Dictionary<object, object> map, bool engine, out object result)
        {
            result = v;
            if (v == null) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out object mapped)) result = mapped;
                return true;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return true;
            if (v is Delegate d)
            {
                result = RemapDelegate(d, map);
                return engine;
            }
            if (t.IsValueType) return true;
            if (map.TryGetValue(v, out object seen))
            {
                result = seen;
                return true;
            }
            if (v is Array a)
            {
                if (a.Rank != 1) return engine;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), map, engine, out object e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in (IList)v)
                    if (CopyValue(item, map, engine, out object e) && !(item is Delegate && e == null)) nl.Add(e);
                result = nl;
                return true;
            }
            bool copyable = t.Assembly == engineAssembly || (t.IsSerializable && t.Assembly != typeof(object).Assembly);
            if (!copyable) return engine;
            object copy;
            try
            {
                copy = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                copy = RuntimeHelpers.GetUninitializedObject(t);
            }
            map[v] = copy;
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
            {
                bool eng = bt.Assembly == engineAssembly;
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!eng && !JsonUtility.IsSerialized(f)) continue;
                    if (CopyValue(f.GetValue(v), map, eng, out object fv)) f.SetValue(copy, fv);
                }
            }
            result = copy;
            return true;
        }

        /// <summary>Inspector-wired handlers are copied with their targets remapped; runtime listeners are dropped.</summary>
        private static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate call in d.GetInvocationList())
            {
                if (!(call.Target is PersistentCall pc)) continue;
                CopyValue(pc, map, true, out object copy);
                result = Delegate.Combine(result, Delegate.CreateDelegate(call.GetType(), copy, call.Method));
            }
            return result;
        }
    }
}
