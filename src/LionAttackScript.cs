/*
 * Handles the lion's attack hitboxes and level-specific contact outcomes. EnableColliders turns
 * the attack colliders on for two seconds, and hits through AttackCollider damage Emerald-tagged
 * AI. A Finish trigger completes the level: level 0 opens a gate, and level 1 shows the gun with
 * smoke. On level 2, Update fills the danger slider while the lion is inside a MineFieldArea.
 * Touching a MineField close enough explodes it, damages the animal and starts LevelFailed.
 */
using MalbersAnimations;
using System.Collections;
using UnityEngine;

public class LionAttackScript : MonoBehaviour
{
    public GameObject[] lionAttackCollider;
    public GameObject lionGun;

    private bool inMineField;
    private GamePlayManager gpManager;
    private Transform currentMineField;
    /// <summary>
    /// originalDistance is captured once on entering a field. currentDistance is refreshed each
    /// frame only on level 2 inside a field, and otherwise keeps its last value, starting at 0.
    /// </summary>
    private float originalDistance;
    private float currentDistance;

    // Start is called before the first frame update
    private void Start()
    {
        gpManager = GamePlayManager.Instance;
        inMineField = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (gpManager.levelIndex != 2) return;
        if (inMineField)
        {
            currentDistance = Vector3.Distance(transform.position, currentMineField.position);
            // The ratio rises as the lion nears the marker: 10 at entry and 5 now gives 2, and
            // Unity's Slider clamps the value to its range.
            gpManager.levelItems.dangerSlider.value = originalDistance / currentDistance;
        }
    }

    public void EnableColliders()
    {
        foreach (var collider in lionAttackCollider)
        {
            collider.SetActive(true);
        }
        // Each call starts its own two-second timer, so overlapping calls can switch the colliders
        // off earlier than the latest call expects.
        StartCoroutine(DisableColliderCoRoutine());
    }

    private IEnumerator DisableColliderCoRoutine()
    {
        yield return new WaitForSeconds(2);
        foreach (var collider in lionAttackCollider)
        {
            collider.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // check if its emarald
        if (collision.gameObject.CompareTag("Emerald"))
        {
            // get contact points
            foreach (var item in collision.contacts)
            {
                // Damage is applied per contact from AttackCollider, so a hit with several contact
                // points deals 20 several times.
                if (item.thisCollider.name == "AttackCollider")
                {
                    Debug.Log("Damage");
                    collision.gameObject.GetComponent<Emerald_AI>().Damage(20, Emerald_AI.TargetType.NonAITarget);
                }
            }
        }

        // Solid mines use a tracked distance of 1 or less, while trigger mines below use 3.
        if(collision.gameObject.CompareTag("MineField") && currentDistance <= 1)
        {
            collision.gameObject.SetActive(false);
            Instantiate(gpManager.levelItems.explosionPrefab, collision.transform.position, collision.transform.rotation);
            GetComponent<Animal>().getDamaged(collision.transform.position, transform.position, 100);
            StartCoroutine(LevelFailed());
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Finish"))
        {
            other.gameObject.SetActive(false);
            if (gpManager.levelIndex == 0)
            {
                gpManager.levelItems.level1GateAnimator.SetBool("IsReached", true);
            }
            else if (gpManager.levelIndex == 1)
            {
                // The smoke is parented to the gun and destroyed after 3 seconds.
                Destroy(Instantiate(gpManager.levelItems.smokeParticles, lionGun.transform.position, lionGun.transform.rotation, lionGun.transform),3);
                lionGun.SetActive(true);
            }
            gpManager.OnLevelComplete();
        }

        if(other.gameObject.CompareTag("MineFieldArea"))
        {
            inMineField = true;
            // The marker is the area's first child, so each MineFieldArea needs at least one
            // child.
            currentMineField = other.transform.GetChild(0);
            originalDistance = Vector3.Distance(transform.position, currentMineField.position);
        }

        if (other.gameObject.CompareTag("MineField") && currentDistance <= 3)
        {
            other.gameObject.SetActive(false);
            Instantiate(gpManager.levelItems.explosionPrefab, other.transform.position, other.transform.rotation);
            GetComponent<Animal>().getDamaged(other.transform.position, transform.position, 100);
            StartCoroutine(LevelFailed());
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("MineFieldArea"))
        {
            inMineField = false;
        }
    }

    private IEnumerator LevelFailed()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("failed");
        // Below level 2, a failure is only logged.
        if (gpManager.levelIndex >= 2)
        {
            GameManager.Instance.GameOver();
        }
    }
}
