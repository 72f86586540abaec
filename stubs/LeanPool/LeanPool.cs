// Stand-in for Lean Pool (Carlos Wilkes, Lean.Pool): LeanPool.Spawn reuses a despawned clone of the
// same prefab (else instantiates one) and LeanPool.Despawn deactivates a clone and keeps it for
// reuse, now or after a delay counted on the engine clock. Despawned clones wait, inactive, under a
// hidden "[LeanPool]" object kept across scene loads, as Lean Pool parks them under its pool.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        public static GameObject Spawn(GameObject prefab, Transform parent = null, bool worldPositionStays = false)
        {
            if (prefab == null)
            {
                Debug.LogError("Attempting to spawn a null prefab.");
                return null;
            }
            LeanPoolRunner pool = LeanPoolRunner.Get();
            if (!pool.despawned.TryGetValue(prefab, out List<GameObject> free))
                pool.despawned[prefab] = free = new List<GameObject>();
            free.RemoveAll(clone => clone == null);
            GameObject spawned;
            if (free.Count > 0)
            {
                spawned = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                spawned.transform.SetParent(parent, worldPositionStays);
                if (!worldPositionStays)
                {
                    spawned.transform.localPosition = prefab.transform.localPosition;
                    spawned.transform.localRotation = prefab.transform.localRotation;
                    spawned.transform.localScale = prefab.transform.localScale;
                }
                spawned.SetActive(true);
            }
            else
            {
                spawned = Object.Instantiate(prefab, parent, worldPositionStays);
            }
            pool.prefabOf[spawned] = prefab;
            return spawned;
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null) return;
            LeanPoolRunner pool = LeanPoolRunner.Get();
            if (delay > 0f)
                pool.delayed.Add(new KeyValuePair<GameObject, float>(clone, delay));
            else
                pool.DespawnNow(clone);
        }
    }

    /// <summary>The pool's state and its clock for delayed despawns; lives on a hidden object.</summary>
    internal sealed class LeanPoolRunner : MonoBehaviour
    {
        private static LeanPoolRunner instance;
        internal readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>();
        internal readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        internal readonly List<KeyValuePair<GameObject, float>> delayed = new List<KeyValuePair<GameObject, float>>();

        internal static LeanPoolRunner Get()
        {
            if (instance == null)
            {
                var go = new GameObject("[LeanPool]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<LeanPoolRunner>();
            }
            return instance;
        }

        internal void DespawnNow(GameObject clone)
        {
            if (clone == null) return;
            if (!prefabOf.TryGetValue(clone, out GameObject prefab))
            {
                Debug.LogWarning("Despawning " + clone.name + ", which was not spawned by LeanPool: it is only deactivated.");
                clone.SetActive(false);
                return;
            }
            prefabOf.Remove(clone);
            clone.SetActive(false);
            clone.transform.SetParent(transform, false);
            despawned[prefab].Add(clone);
        }

        private void Update()
        {
            for (int i = 0; i < delayed.Count; i++)
            {
                float left = delayed[i].Value - Time.deltaTime;
                if (left > 0f)
                {
                    delayed[i] = new KeyValuePair<GameObject, float>(delayed[i].Key, left);
                    continue;
                }
                GameObject clone = delayed[i].Key;
                delayed.RemoveAt(i--);
                DespawnNow(clone);
            }
        }
    }
}
