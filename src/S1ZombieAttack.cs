using UnityEngine;

/// <summary>
/// Attack trigger of an S1 zombie. Every timeBetweenAttacks it hits the player or the following
/// victim, letting S1ZombieHatred decide when both are in range.
/// </summary>
public class S1ZombieAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.

    Animator anim;                              // Reference to the animator component.
    GameObject player;                          // Reference to the player GameObject.
    PlayerHealth playerHealth;                  // Reference to the player's health.
    GameObject victim;
    VictimHealth victimHealth;
    ZombieHealth zombieHealth;                  // Reference to this enemy's health.
    bool playerInRange;                         // Whether player is within the trigger collider and can be attacked.
    bool victimInRange;
    float timer;                                // Timer for counting up to the next attack.
    bool isFollowed;

    void Awake()
    {
        // Setting up the references.
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        // Health and animator come from the parent, so this script can sit on a child collider.
        zombieHealth = GetComponentInParent<ZombieHealth>();
        anim = GetComponentInParent<Animator>();

        // Zombie doesn't have target at first
        playerInRange = false;
        victimInRange = false;
    }


    void OnTriggerEnter(Collider other)
    {
        // If the entering collider is the player...
        if (other.gameObject == player)
        {
            // ... the player is in range.
            playerInRange = true;
            // Each player entry adds 100 hatred. S1ZombieHatred must be on this same GameObject.
            gameObject.GetComponent<S1ZombieHatred>().AddPlayerHatred(100.0f);
        }

        // If the entering collider is the victim...
        if (isFollowed && other.gameObject == victim && Vector3.Distance(this.gameObject.transform.position, victim.transform.position) < 2.2f)
        {
            // ... the victim is in range.
            victimInRange = true;
            gameObject.GetComponent<S1ZombieHatred>().AddVictimHatred(100.0f);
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

        // If the exiting collider is the victim...
        if (victimInRange && other.gameObject == victim)
        {
            // ... the victim is no longer in range.
            victimInRange = false;
        }
    }


    void Update()
    {
        // Update follow status
        isFollowed = player.GetComponent<followingCheck>().isFollowed;

        // If victim is followed
        if (isFollowed)
        {
            victim = player.GetComponent<followingCheck>().followed;
            victimHealth = victim.GetComponent<VictimHealth>();
        }
        else
        {
            // With no follower, the old victim reference is no longer attacked, since the portal
            // may have destroyed it.
            victimInRange = false;
        }

        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the timer exceeds the time between attacks, the player is in range and this enemy is alive.
        if (timer >= timeBetweenAttacks && zombieHealth.currentHealth > 0)
        {
            if(playerInRange && victimInRange)
            {
                // Ties, including both hatreds at zero, go to the victim.
                if(gameObject.GetComponent<S1ZombieHatred>().isTargetVictim)
                {
                    AttackVictim();
                }
                else
                {
                    AttackPlayer();
                }
            }
            else if(playerInRange)
            {
                AttackPlayer();
            }
            else if(victimInRange)
            {
                AttackVictim();
            }
        }

        if (playerHealth.currentHealth <= 0)
        {
            // Fired on every frame while the player's health is at or below zero.
            anim.SetTrigger("PlayerDead");
        }
    }

    void AttackPlayer()
    {
        // Reset the timer.
        timer = 0f;

        // If the player has health to lose...
        if (playerHealth.currentHealth > 0)
        {
            // ... damage player.
            playerHealth.TakeDamage(attackDamage);
        }
    }

    void AttackVictim()
    {
        // Reset the timer.
        timer = 0f;

        // If the victim has health to lose...
        if (victimHealth.currentHealth > 0)
        {
            // ... damage victim.
            victimHealth.TakeDamage(attackDamage);
        }
    }
}
