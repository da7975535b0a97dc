// Stand-in for PathologicalGames' PoolManager plug-in. A SpawnPool component registers itself in
// PoolManager.Pools under its poolName when it wakes; asking Pools for an unknown name creates a
// pool object on demand. Spawn instantiates an active clone of the prefab at the scene root and
// sends it OnSpawned; Despawn sends OnDespawned and destroys the instance.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                if (pools.TryGetValue(key, out var p) && p) return p;
                var go = new GameObject("Pool " + key);
                var pool = go.AddComponent<SpawnPool>();
                pool.poolName = key;
                pools[key] = pool;
                return pool;
            }
        }

        public bool ContainsKey(string poolName) => pools.TryGetValue(poolName, out var p) && p;
        public bool TryGetValue(string poolName, out SpawnPool spawnPool) => pools.TryGetValue(poolName, out spawnPool) && spawnPool;
        public int Count => pools.Count;

        internal void Add(SpawnPool pool) { if (!string.IsNullOrEmpty(pool.poolName)) pools[pool.poolName] = pool; }
        internal void Remove(SpawnPool pool) { if (pool.poolName != null && pools.TryGetValue(pool.poolName, out var p) && p == (Object)pool) pools.Remove(pool.poolName); }
        internal void Clear() => pools.Clear();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<Transform> spawned = new List<Transform>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "").Trim();
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        public Transform Spawn(Transform prefab)
        {
            if (prefab == null) { Debug.LogError("SpawnPool " + poolName + ": Spawn of a null prefab"); return null; }
            // Every Spawn clones a new instance here, unlike PoolManager, which reuses a despawned
            // instance of the prefab when one is waiting.
            var inst = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
            inst.gameObject.name = prefab.gameObject.name;
            if (!inst.gameObject.activeSelf) inst.gameObject.SetActive(true);
            spawned.Add(inst);
            inst.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            var inst = Spawn(prefab);
            if (inst != null) { inst.position = pos; inst.rotation = rot; }
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (!instance) return;
            spawned.Remove(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            // The instance is destroyed here, unlike PoolManager, which deactivates it and keeps
            // it in the pool for a later Spawn.
            Object.Destroy(instance.gameObject);
        }

        public bool IsSpawned(Transform instance) => spawned.Contains(instance);
    }
}
