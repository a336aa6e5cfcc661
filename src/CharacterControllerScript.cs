using MalbersAnimations;
using UnityEngine;

/// <summary>
/// The lion's own controller: its health is the Animal's life, and running out of it ends the
/// game once per life.
/// </summary>
public class CharacterControllerScript : MonoBehaviour
{
    public float maxHealth = 100;

    private Animal animal;
    private bool isDead;

    public float health
    {
        get
        {
            return animal.life;
        }
    }

    void Awake()
    {
        animal = GetComponent<Animal>();
        animal.life = maxHealth;
    }

    void Update()
    {
        if (!isDead && health <= 0)
        {
            isDead = true;
            GameManager.Instance.GameOver();
        }
    }

    public void OnRevive()
    {
        animal.life = maxHealth;
        isDead = false;
    }

    public void Run(int groundValue)
    {
        animal.groundSpeed = groundValue;
    }
}
