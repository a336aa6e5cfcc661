using UnityEngine;

/// <summary>
/// Moves the cut scene's plane forward; destroying this component stops it.
/// </summary>
public class CameraMover : MonoBehaviour
{
    public float speed = 20;

    void Update()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }
}
