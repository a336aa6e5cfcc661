/*
 * Serializable bundle of scene objects, prefabs and UI for levels; LionAttackScript reads the gate
 * animator, explosion and smoke prefabs and danger slider through gpManager.levelItems.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

[System.Serializable]
public class LevelItems
{
    public Animator level1GateAnimator;
    public GameObject level1Parking;
    public GameObject minePrefab;
    public GameObject explosionPrefab;
    public GameObject dangerImage;
    public VideoClip[] videoClip;
    public GameObject smokeParticles;
    public GameObject lionGunChange;
    public Slider dangerSlider;
    public Text missileLeftText;
}
