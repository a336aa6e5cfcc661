// Stand-in for PoolManager: a named pool that spawns clones of prefabs under itself.
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;

        void Awake()
        {
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            GameObject instance = Instantiate(prefab, pos, rot, transform);
            instance.SendMessage("OnSpawned", this);
            return instance.transform;
        }
    }
}
