using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Moves an S1 zombie by nav mesh. It stays idle until hatred or its wake trigger sets a target,
/// then chases the player or the following victim.
/// </summary>
public class S1ZombieRun : MonoBehaviour
{
    // Reference to the player's position.
    GameObject player;
    PlayerHealth playerHealth;
    GameObject victim;
    VictimHealth victimHealth;

    public bool playerInRange;
    public bool victimInRange;

    // Reference to the nav mesh agent.
    NavMeshAgent nav;
    ZombieHealth enemyHealth;
    Animator anim;
    bool isFollowed;
    bool isChanged;
    public bool idle;

    void Awake()
    {
        // Set up the references.
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<ZombieHealth>();
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponentInParent<Animator>();

        // Default animation is set in Awake, before the first Update can switch to running.
        anim.SetTrigger("S1ZombieDefault");

        // Zombie don't have target at first
        playerInRange = false;
        victimInRange = false;
        idle = true;
        isChanged = false;
    }

    void Update()
    {
        isFollowed = player.GetComponent<followingCheck>().isFollowed;

        // If victim is followed
        if (isFollowed)
        {
            victim = player.GetComponent<followingCheck>().followed;
            victimHealth = victim.GetComponent<VictimHealth>();
        }
        else
        {
            victimInRange = false;
        }

        // idle to run
        if (idle && GetComponent<S1ZombieHatred>().playerHatred != 0)
        {
            idle = false;
            playerInRange = true;
        }

        // isChanged makes sure the run trigger fires only once.
        if (!isChanged && !idle)
        {
            isChanged = true;
            anim.SetTrigger("S1ZombieRun");
        }

        // If the enemy and the player have health left...
        if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            // ... set the destination of the nav mesh agent to the player.
            if(playerInRange && victimInRange)
            {
                // Same tie rule as the attack: equal hatred sends it to the victim.
                if(GetComponent<S1ZombieHatred>().isTargetVictim)
                {
                    nav.SetDestination(victim.transform.position);
                }
                else
                {
                    nav.SetDestination(player.transform.position);
                }
            }
            else if(playerInRange)
            {
                nav.SetDestination(player.transform.position);
            }
            else if(victimInRange)
            {
                nav.SetDestination(victim.transform.position);
            }
        }
    }
}
