/*
 * Runs an endless loop that instantiates a SpawnPool prefab and waits two seconds, then destroys
 * that pool by name and re-instantiates the prefab in the same frame, then waits two seconds and
 * destroys every pool.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class DeleteAndCreateInSameFrame : MonoBehaviour
{
	public SpawnPool poolPrefab;

	void Start()
	{
		StartCoroutine(DoIt());
	}

	IEnumerator DoIt()
	{
		while (true)
		{
			SpawnPool instance = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);
			
			// destroy it
			PoolManager.Pools.Destroy(instance.poolName);
			
			// re-instantiate the prefab
			instance = Instantiate(poolPrefab);
			yield return new WaitForSeconds(2);
			
			PoolManager.Pools.DestroyAll();
		}
	}
}
