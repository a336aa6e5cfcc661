/*
 * On entering a trigger tagged Finish, deactivates that object so it cannot fire again, then
 * reports level completion to GamePlayManager.
 */
using UnityEngine;

public class ThirdPersonTriggerScript : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Finish"))
        {
            other.gameObject.SetActive(false);
           
            GamePlayManager.Instance.OnLevelComplete();
        }
    }
}
