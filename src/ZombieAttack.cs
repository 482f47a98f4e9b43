using UnityEngine;

/// <summary>
/// Damages the player at a fixed rate while the player is inside this trigger and this zombie is
/// alive.
/// </summary>
public class ZombieAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.


    private Animator anim;
    private GameObject player;                  // Reference to the player GameObject.
    private PlayerHealth playerHealth;          // Reference to the player's health.
    private ZombieHealth zombieHealth;          // Reference to this zombie's health.
    private bool playerInRange;                 // Whether player is within the trigger collider and can be attacked.
    private float timer;                        // Timer for counting up to the next attack.


    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        // Health and Animator are looked up on this object or its parents, so this trigger can sit
        // on a child.
        zombieHealth = GetComponentInParent<ZombieHealth>();
        anim = GetComponentInParent<Animator>();
    }


    void OnTriggerEnter(Collider other)
    {
        // If the entering collider is the player...
        if (other.gameObject == player)
        {
            // ... the player is in range.
            playerInRange = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        // If the exiting collider is the player...
        if (other.gameObject == player)
        {
            // ... the player is no longer in range.
            playerInRange = false;
        }
    }


    void Update()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the timer exceeds the time between attacks, the player is in range and this enemy is alive...
        if (timer >= timeBetweenAttacks && playerInRange && zombieHealth.currentHealth > 0)
        {
            // ... attack.
            Attack();
        }

        // If the player has zero or less health...
        if (playerHealth.currentHealth <= 0)
        {
            // ... tell the animator the player is dead.

            anim.SetTrigger("PlayerDead");

        }
    }


    void Attack()
    {
        // Reset the timer.
        timer = 0f;

        // If the player has health to lose...
        if (playerHealth.currentHealth > 0)
        {
            // ... damage the player.
            playerHealth.TakeDamage(attackDamage);
        }
    }
}
