using UnityEngine;

/// <summary>
/// A boss gas cloud that damages the player inside it and destroys itself when its lifetime ends.
/// </summary>
public class ZombieBossGasAttack : MonoBehaviour
{
    public ZombieBossMoveAttack zombieBoss;

    public float liftLength = 3f;
    public int attackDamage = 5;               // The amount of health taken away per attack.
    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    private float timer;
    private float attackTimer;                   // Timer for counting up to the next attack.
    private GameObject player;                  // Reference to the player GameObject.
    private PlayerHealth playerHealth;          // Reference to the player's health.
    private bool playerInRange;                 // Whether player is within the trigger collider and can be attacked.

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        // zombieBoss must be assigned before Awake. Each unit of zombieBoss.n adds one second: n =
        // 2 gives 3 + 2 = 5 seconds.
        liftLength += zombieBoss.n *1f;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // At 5 damage per 0.5 seconds, a player standing in the gas takes 10 per second. The timer
        // keeps counting out of range, so entering gives an immediate hit.
        attackTimer += Time.deltaTime;

        // If the timer exceeds the time between attacks, the player is in range...
        if (attackTimer >= timeBetweenAttacks && playerInRange)
        {
            // ... attack.
            Attack();
        }

        // timer counts lifetime and attackTimer counts hits; they are reset separately.
        if (timer > liftLength)
        {
            Destroy(this.gameObject, 0f);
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
        // Reset the timer.
        attackTimer = 0f;

        // If the player has health to lose...
        if (playerHealth.currentHealth > 0)
        {
            // ... damage the player.
            playerHealth.TakeDamage(attackDamage);
        }
    }
}
