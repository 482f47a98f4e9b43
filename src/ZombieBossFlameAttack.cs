using UnityEngine;

/// <summary>
/// A boss flame zone. While the player is inside, it deals 10 damage every 0.3 seconds, about 33
/// per second.
/// </summary>
public class ZombieBossFlameAttack : MonoBehaviour
{
    public int attackDamage = 10;               // The amount of health taken away per attack.
    public float timeBetweenAttacks = 0.3f;     // The time in seconds between each attack.
    private float attackTimer;                   // Timer for counting up to the next attack.
    private GameObject player;                  // Reference to the player GameObject.
    private PlayerHealth playerHealth;          // Reference to the player's health.
    private bool playerInRange;                 // Whether player is within the trigger collider and can be attacked.

    public ZombieBossMoveAttack zombieBoss;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
    }

    void Update()
    {
        // The timer runs even out of range, so entering gives an immediate first hit.
        attackTimer += Time.deltaTime;

        if (attackTimer >= timeBetweenAttacks && playerInRange)
        {
            Attack();
        }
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

    void Attack()
    {
        attackTimer = 0f;

        if (playerHealth.currentHealth > 0)
        {
            playerHealth.TakeDamage(attackDamage);
        }
    }
}
