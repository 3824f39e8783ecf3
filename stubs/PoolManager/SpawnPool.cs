// Stand-in for PoolManager's SpawnPool: a pool spawns copies of its prefabs by name and takes them
// back (hidden) on Despawn; pools register in PoolManager.Pools by poolName when they wake.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames_FH
{
    public class SpawnPoolsDict : Dictionary<string, SpawnPool> { }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>The prefabs this pool spawns, set by the scene builder.</summary>
        public List<Transform> prefabs = new List<Transform>();
        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake() { PoolManager.Pools[poolName] = this; }
        void OnDestroy() { if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName); }

        public Transform Spawn(string prefabName)
        {
            Transform t = despawned.Find(x => x != null && x.name == prefabName);
            if (t != null) despawned.Remove(t);
            else
            {
                Transform prefab = prefabs.Find(p => p.name == prefabName);
                if (prefab == null) { Debug.LogError("SpawnPool " + poolName + " has no prefab " + prefabName); return null; }
                t = Instantiate(prefab, transform);
                t.name = prefabName;
            }
            spawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        public void Despawn(Transform t)
        {
            if (t == null || !spawned.Remove(t)) return;
            t.gameObject.SetActive(false);
            despawned.Add(t);
        }

        public void Despawn(Transform t, float seconds) => StartCoroutine(DespawnLater(t, seconds));

        System.Collections.IEnumerator DespawnLater(Transform t, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(t);
        }
    }
}
