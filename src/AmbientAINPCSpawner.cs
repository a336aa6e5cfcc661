/*
 * Spawns ambient NPCs either from a pool at scene points, under fixed spawn points, or at the
 * current level's spawn points, and records every spawned transform in one list. ClearTargets and
 * ResetAi walk that list, so each tracked object must carry an Emerald_AI component or the call
 * fails on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmbientAINPCSpawner : MonoBehaviour
{
    public Transform[] allPoints;
    public Transform[] fojiSpawnPoint;
    /// <summary>
    /// Every spawn method appends here, so this is the set that ClearTargets and ResetAi act on.
    /// </summary>
    public List<Transform> allAmbientNPCAI = new List<Transform>();
    public List<Transform> allAmbientNPCAIPolice = new List<Transform>();
    public GameObject[] ambientAIPrefabs;
    public GameObject[] ambientFojiPrefabs;

    private GamePlayManager gpManager;
    void Start()
    {
    }

    public void ClearTargets()
    {
        foreach (Transform _p in allAmbientNPCAI)
        {
            _p.GetComponent<Emerald_AI>().ClearTargets();
        }
    }

    void Update()
    {

    }

    private void spawnAmbientNPC()
    {
        // The integer Random.Range excludes its upper bound, so both indices stay within their
        // arrays.
        int _prefab = Random.Range(0, ambientAIPrefabs.Length);
        int _point = Random.Range(0, allPoints.Length);

        var _go = PathologicalGames.PoolManager.Pools["AmbientNPCPool"].Spawn(ambientAIPrefabs[_prefab],
            allPoints[_point].position, allPoints[_point].rotation);
        if (_go != null)
        {
            // Moves the pooled object onto the point again and sets its rotation to identity,
            // replacing the point's rotation given to Spawn.
            _go.SetPositionAndRotation(allPoints[_point].position, Quaternion.identity);
            allAmbientNPCAI.Add(_go);
        }
    }

    public void ResetAi()
    {
        foreach (Transform _p in allAmbientNPCAI)
        {
            _p.GetComponent<Emerald_AI>().ResetAI();
        }
    }

    private void spawnAmbientCriminals()
    {
        int _point = Random.Range(0, allPoints.Length);
    }

    private void spawnAmbientPolice()
    {
        int _point = Random.Range(0, allPoints.Length);
    }

    public void SpawnFoji()
    {
        for (int i = 0; i < fojiSpawnPoint.Length; i++)
        {
            var _go = Instantiate<GameObject>(ambientFojiPrefabs[Random.Range(0, ambientFojiPrefabs.Length)],
                fojiSpawnPoint[i].transform.position, fojiSpawnPoint[i].transform.rotation,fojiSpawnPoint[i].transform);
            allAmbientNPCAI.Add(_go.transform);
        }
    }
    public void SpawnKidnapper()
    {
        gpManager = GamePlayManager.Instance;
        // One NPC per spawn point of the current level; with three points, three NPCs are created,
        // each from a random prefab.
        for (int i = 0; i < gpManager.levels[gpManager.levelIndex].spawnPoints.Length; i++)
        {
            var _go = Instantiate<GameObject>(ambientAIPrefabs[Random.Range(0, ambientAIPrefabs.Length)],
                gpManager.levels[gpManager.levelIndex].spawnPoints[i].transform.position, Quaternion.identity);
            allAmbientNPCAI.Add(_go.transform);
        }
    }

    public void SpawnStationaryAttacker()
    {
        gpManager = GamePlayManager.Instance;
        for (int i = 0; i < gpManager.levels[gpManager.levelIndex].spawnPoints.Length; i++)
        {
            // Always uses the third prefab, so ambientAIPrefabs needs at least three entries.
            var _go = Instantiate<GameObject>(ambientAIPrefabs[2],
                gpManager.levels[gpManager.levelIndex].spawnPoints[i].transform.position, Quaternion.identity);
            allAmbientNPCAI.Add(_go.transform);
        }
    }
}
