using UnityEngine;

/// <summary>
/// Serializable bundle of cut scene references, set in the Inspector and read through the cut
/// scene manager.
/// </summary>
[System.Serializable]
public class CutSceneItems
{
    public GameObject cutScene;
    public GameObject fader;
    public GameObject[] turret;
    public Camera[] cutSceneCamera;
    public Material indicatormaterial;
}
