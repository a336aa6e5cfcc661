/*
 * Serializable per-level settings that GamePlayManager reads by levelIndex: start pose, objective,
 * root object, kill target, end marker, camera and spawn points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[System.Serializable]
public class LevelInfo
{
    public string levelName;
    public Transform playerStartPoint;
    public string objectiveText;
    public GameObject level;
    public int levelKills;
    public GameObject levelEndPoint;
    public GameObject levelCamera;
    public Transform[] spawnPoints;
}
