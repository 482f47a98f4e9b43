using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Space man: chases the player while both are alive and hits the player at a fixed rate while it
/// is inside the trigger. Stun stops the agent; wake gives back its speed from Awake.
/// </summary>
public class SpaceManMoveAndAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;
    public int attackDamage = 10;

    private GameObject player;
    private PlayerHealth playerHealth;
    private ZombieHealth enemyHealth;
    private NavMeshAgent nav;
    private bool playerInRange;
    private float timer;
    private float originalSpeed;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<ZombieHealth>();
        nav = GetComponent<NavMeshAgent>();
        originalSpeed = nav.speed;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            nav.SetDestination(player.transform.position);
        }

        if (timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0)
        {
            Attack();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            playerInRange = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            playerInRange = false;
        }
    }

    void Attack()
    {
        timer = 0f;
        if (playerHealth.currentHealth > 0)
        {
            playerHealth.TakeDamage(attackDamage);
        }
    }

    public void stun()
    {
        nav.speed = 0;
    }

    public void wake()
    {
        nav.speed = originalSpeed;
    }
}
