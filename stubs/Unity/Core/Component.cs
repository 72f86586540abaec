// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): the owner object,
// GetComponent* shortcuts, enabled (OnEnable/OnDisable), coroutines and SendMessage. The lifecycle
// methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationPause) are found by
// name, as Unity does, and run by the Engine player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObject_;
        internal bool awoken;
        internal bool started;
        /// <summary>OnEnable has run and OnDisable not since.</summary>
        internal bool live;

        public GameObject gameObject => gameObject_;

        public Transform transform => gameObject_.transform;

        public override string name
        {
            get { return gameObject_ != null ? gameObject_.name : base.name; }
            set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => gameObject_.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject_.GetComponent(type);

        public T[] GetComponents<T>() => gameObject_.GetComponents<T>();

        public T GetComponentInChildren<T>() => gameObject_.GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => gameObject_.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>() => gameObject_.GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject_.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject_.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject_.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        /// <summary>Setting it runs OnEnable/OnDisable when the object is active.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Engine.RefreshComponent(this);
            }
        }

        internal void SetEnabledQuiet(bool value) => m_Enabled = value;

        public bool isActiveAndEnabled => live;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; the player loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Engine.coroutines.Add(c);
            c.Run();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (!ReferenceEquals(routine, null) && ReferenceEquals(routine.owner, this)) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.routine == routine).ToArray())
                c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => ReferenceEquals(c.owner, this)).ToArray())
                c.Stop();
        }
    }
}
