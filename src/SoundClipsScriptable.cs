/*
 * Asset holding a lion roar clip, created from the editor's Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Sounds", menuName = "Create Sound", order = 4)]
public class SoundClipsScriptable : ScriptableObject
{
    
    public AudioClip lionRoar;

}
