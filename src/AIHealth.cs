using UnityEngine;

/// <summary>
/// Health of a bot. AILogic and IllusionLogic read it and restore 100 on Rewake.
/// </summary>
public class AIHealth : MonoBehaviour
{
    public int startingHealth = 100;
    public int currentHealth;
    public bool isDead;

    void Awake()
    {
        currentHealth = startingHealth;
    }
}
