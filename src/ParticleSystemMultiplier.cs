using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour
{

    // a simple script to scale the size, speed and lifetime of all particle systems under this object

    public float multiplier = 1f;

    void Start()
    {
        var systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var system in systems)
        {
           ParticleSystem.MainModule settings = system.main;
            settings.startSizeMultiplier *= multiplier;
            settings.startSpeedMultiplier *= multiplier;
            // Lifetime scales half as much: a multiplier of 2 gives 1.5.
            settings.startLifetimeMultiplier *= Mathf.Lerp(multiplier, 1, 0.5f);
            // Restarts each system so particles already emitted use the new settings.
            system.Clear();
            system.Play();
        }
    }
}
