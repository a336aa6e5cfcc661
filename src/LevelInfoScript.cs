/*
 * ScriptableObject asset, made from the LevelInfo create menu, holding per-level LevelInfo
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Levels", menuName = "LevelInfo", order = 3)]
public class LevelInfoScript : ScriptableObject
{
    public List<LevelInfo> levels = new List<LevelInfo>();
}
