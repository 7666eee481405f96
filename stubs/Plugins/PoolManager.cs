// Stand-in for Path-o-logical Games' PoolManager asset: named pools that reuse despawned prefab clones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    #region Registry
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            // Pools of a world that is thrown away never get their OnDestroy.
            Engine.WorldReset += Pools.Clear;
        }
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> _pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!_pools.TryGetValue(poolName, out pool) || pool == null)
                {
                    throw new KeyNotFoundException("PoolManager: no pool named " + poolName);
                }
                return pool;
            }
        }

        /// <summary>
        /// A second pool with the same name replaces the first in this stub, whereas PoolManager
        /// refuses the duplicate and logs an error.
        /// </summary>
        internal void Add(SpawnPool pool)
        {
            _pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (_pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
            {
                _pools.Remove(pool.poolName);
            }
        }

        internal void Clear()
        {
            _pools.Clear();
        }
    }
    #endregion

    #region Pool
    /// <summary>
    /// This stub has no preloading, instance limits or culling of despawned clones, unlike
    /// PoolManager's prefab pools, so each prefab gets clones made on demand without bound.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        // Registered under this name, or under the GameObject's name when empty.
        public string poolName = "";

        private class PoolItem
        {
            public Transform Prefab;
            public Transform Instance;
            public bool Spawned;
            public int Generation;
        }

        private readonly List<PoolItem> _items = new List<PoolItem>();

        private void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name;
            }
            PoolManager.Pools.Add(this);
        }

        private void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation, null);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            _items.RemoveAll(IsGone);
            PoolItem item = _items.Find(delegate(PoolItem i) { return !i.Spawned && ReferenceEquals(i.Prefab, prefab); });
            if (item == null)
            {
                GameObject clone = (GameObject)Instantiate(prefab.gameObject);
                item = new PoolItem { Prefab = prefab, Instance = clone.transform };
                _items.Add(item);
            }
            Transform instance = item.Instance;
            instance.SetParent(parent != null ? parent : transform, false);
            instance.position = pos;
            instance.rotation = rot;
            item.Spawned = true;
            item.Generation++;
            instance.gameObject.SetActive(true);
            instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public bool IsSpawned(Transform instance)
        {
            PoolItem item = Find(instance);
            return item != null && item.Spawned;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, 0f, null);
        }

        public void Despawn(Transform instance, Transform parent)
        {
            Despawn(instance, 0f, parent);
        }

        public void Despawn(Transform instance, float seconds, Transform parent)
        {
            PoolItem item = Find(instance);
            if (item == null || !item.Spawned)
            {
                Debug.Log("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) +
                          " is not spawned from this pool, not despawned");
                return;
            }
            if (seconds > 0)
            {
                StartCoroutine(DespawnLater(item, item.Generation, seconds, parent));
            }
            else
            {
                DoDespawn(item, parent);
            }
        }

        private IEnumerator DespawnLater(PoolItem item, int generation, float seconds, Transform parent)
        {
            yield return new WaitForSeconds(seconds);
            // Skipped when it was despawned, destroyed, or despawned and spawned again meanwhile.
            if (item.Instance != null && item.Spawned && item.Generation == generation)
            {
                DoDespawn(item, parent);
            }
        }

        private void DoDespawn(PoolItem item, Transform parent)
        {
            item.Spawned = false;
            GameObject go = item.Instance.gameObject;
            // Sent while still active so that receivers get it.
            go.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            go.SetActive(false);
            item.Instance.SetParent(parent != null ? parent : transform, false);
        }

        private PoolItem Find(Transform instance)
        {
            _items.RemoveAll(IsGone);
            if (instance == null)
            {
                return null;
            }
            return _items.Find(delegate(PoolItem i) { return ReferenceEquals(i.Instance, instance); });
        }

        private static bool IsGone(PoolItem item)
        {
            return item.Instance == null;
        }
    }
    #endregion
}
