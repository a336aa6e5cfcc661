// Stand-in for PoolManager: spawn pools by name, and the delegates run when one is created.
using System.Collections.Generic;

namespace PathologicalGames
{
    public class SpawnPoolsDict
    {
        public delegate void OnCreatedDelegate(SpawnPool pool);

        Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        Dictionary<string, OnCreatedDelegate> onCreatedDelegates = new Dictionary<string, OnCreatedDelegate>();

        public SpawnPool this[string poolName]
        {
            get
            {
                return pools[poolName];
            }
        }

        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate)
        {
            OnCreatedDelegate existing;
            onCreatedDelegates.TryGetValue(poolName, out existing);
            onCreatedDelegates[poolName] = existing + createdDelegate;
        }

        public void Destroy(string poolName)
        {
            SpawnPool pool;
            if (pools.TryGetValue(poolName, out pool))
            {
                UnityEngine.Object.Destroy(pool.gameObject);
            }
        }

        public void DestroyAll()
        {
            foreach (SpawnPool pool in new List<SpawnPool>(pools.Values))
            {
                UnityEngine.Object.Destroy(pool.gameObject);
            }
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            OnCreatedDelegate createdDelegate;
            if (onCreatedDelegates.TryGetValue(pool.poolName, out createdDelegate))
            {
                createdDelegate(pool);
            }
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
            {
                pools.Remove(pool.poolName);
            }
        }
    }
}
