using UnityEngine;

public class LookAtScript : MonoBehaviour
{
    public Transform target;

    // Update is called once per frame
    private void Update()
    {
        // Stays still until a target is assigned.
        if (target == null)
            return;
        transform.LookAt(target);
    }
}
