// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEventBase, UnityEvent and
// UnityEvent<T0>. Persistent calls (the handlers the Inspector wires, added by the view loader
// through AddPersistentListener) run first and stay through RemoveAllListeners, as in Unity;
// runtime listeners from AddListener follow in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Action> m_PersistentCalls = new List<Action>();
        internal readonly List<Delegate> m_Calls = new List<Delegate>();

        internal void AddPersistentListener(Action call)
        {
            m_PersistentCalls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        internal void InvokePersistent()
        {
            foreach (Action call in m_PersistentCalls.ToArray())
                call();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (Delegate call in m_Calls.ToArray())
                ((UnityAction)call)();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (Delegate call in m_Calls.ToArray())
                ((UnityAction<T0>)call)(arg0);
        }
    }
}
