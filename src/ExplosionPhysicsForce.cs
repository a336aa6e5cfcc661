/*
 * Waits one frame, then damages Player-tagged colliders within a radius scaled by the sibling
 * ParticleSystemMultiplier and pushes each distinct attached rigidbody outward. One multiplier
 * scales radius, force and upward lift together.
 */
using System.Collections;
using System.Collections.Generic;
using Invector.EventSystems;
using MalbersAnimations;
using UnityEngine;

public class ExplosionPhysicsForce : MonoBehaviour
{
    public vDamage playerDamage;
    public float explosionForce = 4f;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // wait one frame because some explosions instantiate debris which should then
        // be pushed by physics force
        yield return null;

        float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
        // Radius grows linearly, e.g. multiplier 1.5 gives 15 units.
        float r = 10 * multiplier;

        var cols = Physics.OverlapSphere(transform.position, r);
        var rigidbodies = new List<Rigidbody>();
        foreach (var col in cols)
        {
            // Collecting unique bodies first keeps a rigidbody with several colliders from
            // receiving the impulse more than once.
            if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
        rigidbodies.Add(col.attachedRigidbody);



            if (col.CompareTag("Player"))
            {
                // An object named lion takes 50 damage through its parent Animal; other Player
                // colliders use playerDamage.
                if (col.gameObject.name == "lion")
                {
                    Debug.Log("Tha");
                    var lionAnimal = col.GetComponentInParent<Animal>();
                    lionAnimal.getDamaged(lionAnimal.transform.position, transform.position,50);
                }
                else
                {
                    vDamageHelper.ApplyDamage(col.gameObject, playerDamage);
                }
            }
        }

        foreach (var rb in rigidbodies)
        {
            rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1.0f * multiplier, ForceMode.Impulse);
        }
    }

}
