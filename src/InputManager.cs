/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing when attached.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MalbersAnimations;
using ElephantSDK;
using DG.Tweening;

public class InputManager : MonoBehaviour
{
    public InputManager()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
