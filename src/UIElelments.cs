/*
 * Serializable group of UI references set in the Inspector: gameplay panels, the start image,
 * action buttons, the minimap and health bar, plus the run and jump button images with their
 * sprite arrays.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIElelments
{
    public GameObject[] gamePlayUI;
    public GameObject startImage;

    public GameObject transformButton;
    public GameObject shootButton;
    public GameObject gunbutton;
    public GameObject minimap;
    public Image healthbar;

    public GameObject lionAttackbutton;

    public Image runImage;
    public Sprite[] runSprites;

    public GameObject robotJumpButton;
    public Image jumpbuttonImage;
    public Sprite[] jumSprites;
}
