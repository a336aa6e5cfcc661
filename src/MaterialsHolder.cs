/*
 * Serializable holder for the lionMaterail array of Material assets, set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class MaterialsHolder
{
    public Material[] lionMaterail;
}
