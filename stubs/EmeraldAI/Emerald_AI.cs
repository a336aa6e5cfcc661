// Stand-in for Emerald AI: an enemy that chases a target and dies once when its health runs out.
using UnityEngine;
using UnityEngine.Events;

public class Emerald_AI : MonoBehaviour
{
    public enum TargetType
    {
        NonAITarget
    }

    public int startingHealth = 100;
    int currentHealth;
    public Transform target;
    public UnityEvent DeathEvent = new UnityEvent();
    bool isDead;

    void Awake()
    {
        currentHealth = startingHealth;
    }

    public void Damage(int amount, TargetType type)
    {
        if (isDead)
        {
            return;
        }
        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            isDead = true;
            DeathEvent.Invoke();
            gameObject.SetActive(false);
        }
    }

    public void ResetAI()
    {
        currentHealth = startingHealth;
        isDead = false;
    }

    public void ClearTargets()
    {
        target = null;
    }
}
