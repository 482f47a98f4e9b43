/*
 * Controls an AI fighter by its own tag: an AIBot takes Enemy-tagged objects as targets, and an
 * Enemy takes AIBot or Player objects. The trigger callbacks keep one target at a time plus an
 * in-range flag. While the fighter lives, Logic re-checks the target's health each frame, then
 * either turns, shoots and chases it or, with no live target, walks back toward the player. At
 * zero AIHealth the agent and shooting stop, and 10 seconds later Rewake restores it at its start
 * position.
 */
using UnityEngine;
using UnityEngine.AI;

public class IllusionLogic : MonoBehaviour
{
    public GameObject[] positonList;
    public float distance;
    public float rotationSpeed = 7f;
    NavMeshAgent nav;
    int currentNode;
    GameObject currentAim;
    private GameObject enemy;
    private string myTag;
    private bool enemyInRange;
    private AIShooting aiShooting;
    private Animator anim;
    private bool canAttack;
    private Vector3 startPosition;
    private float timer;
    private AIHealth aiHeatlh;
    private ZombieHealth enemyHealth;
    private ZombieBossHealth zombieBossHealth;
    private PlayerHealth playerHealth;
    private Transform player;

    void Awake()
    {
        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
        currentNode = 0;
        // The tag is read once here, so retagging later does not change which objects count as
        // targets.
        myTag = this.tag;
        enemyInRange = false;
        enemy = null;
        aiShooting = GetComponentInChildren<AIShooting>();
        startPosition = transform.position;
        aiHeatlh = GetComponent<AIHealth>();
        player = GameObject.FindGameObjectWithTag("Player").transform;

    }

    // Update is called once per frame
    void Update()
    {
        if(aiHeatlh.currentHealth > 0)
        {
            Logic();
        }
        else
        {
            nav.enabled = false;
            aiShooting.UnenableShoot();
            // The timer runs only while the fighter is dead and is cleared after each revival.
            timer += Time.deltaTime;
            if (timer > 10f)
            {
                Rewake();
                timer = 0;
            }
        }
    }

    void Logic()
    {
        // canAttack keeps its last value when enemy is null: false once a dead target is dropped,
        // and the check below also needs enemyInRange, which a leaving target clears.
        if (enemy != null)
        {
            if (enemy.CompareTag("Player"))
            {
                playerHealth = enemy.GetComponent<PlayerHealth>();
                canAttack = playerHealth.currentHealth > 0;
            }
            else if (enemy.GetComponent<ZombieHealth>() != null)
            {
                enemyHealth = enemy.GetComponent<ZombieHealth>();
                canAttack = enemyHealth.currentHealth > 0;
            }
            else if (enemy.GetComponent<AIHealth>() != null)
            {
                canAttack = enemy.GetComponent<AIHealth>().currentHealth > 0;
            }
            else
            {
                // Anything else is assumed to carry ZombieBossHealth; a target without it would
                // throw here.
                zombieBossHealth = enemy.GetComponent<ZombieBossHealth>();
                canAttack = zombieBossHealth.currentHealth > 0;
            }
            // A dead target gives up its slot to the others still in range.
            if (!canAttack)
            {
                enemy = null;
            }
        }
        

        if (enemyInRange && canAttack)
        {
            Shooting();
            // The fighter chases only beyond distance; inside it, the agent halts and the walk
            // animation stops while shooting goes on.
            if (Vector3.Distance(transform.position, enemy.transform.position) > distance)
            {
                Following();
            }
            else
            {
                nav.isStopped = true;
                anim.SetBool("IsWalking", false);
            }
        }
        else
        {
            MoveToPlayer();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        print("enter collider");
        // A second Enemy entering while a target is held only sets the in-range flag; the held
        // target is kept.
        if(myTag == "AIBot" && other.gameObject.tag == "Enemy")
        {
            if (enemy == null)
            {
                enemy = other.gameObject;
            }
            enemyInRange = true;
        }

        if (myTag == "Enemy")
        {
            if (other.gameObject.tag == "AIBot" || other.gameObject.tag == "Player")
            {
                if (enemy == null)
                {
                    enemy = other.gameObject;
                }
                enemyInRange = true;
            }
        }
        
    
    }
    private void OnTriggerStay(Collider other)
    {
        // After a dead target is dropped, each collider still inside re-runs entry, so the next
        // valid one in range becomes the target.
        if (enemy == null && enemyInRange)
        {
            OnTriggerEnter(other);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Only the tracked target leaving clears it.
        if (myTag == "AIBot" && other.gameObject.tag == "Enemy" && other.gameObject == enemy)
        {
            enemy = null;
            enemyInRange = false;
        }
        if (myTag == "Enemy")
        {
            if ((other.gameObject.tag == "AIBot" || other.gameObject.tag == "Player") && other.gameObject == enemy)
            {
                enemy = null;
                enemyInRange = false;
            }
        }
        
    }

    /// <summary>
    /// no ennenmy, illusion follow the player
    /// </summary>
    void MoveToPlayer()
    {
        aiShooting.UnenableShoot();
        nav.isStopped = false;
        anim.SetBool("IsWalking", true);
        // The walk animation is set on even when the fighter is already within stopping distance
        // of the player.
        if (Vector3.Distance(transform.position, player.transform.position) > nav.stoppingDistance)
        {
            nav.SetDestination(player.transform.position);
        }
    }

    /// <summary>
    /// not using
    /// </summary>
    void Patrol()
    {
        aiShooting.UnenableShoot();
        nav.isStopped = false;
        anim.SetBool("IsWalking", true);
        // The index wraps before it is used, so it stays inside positonList; an empty list would
        // fail at the index.
        if (currentNode == positonList.Length)
        {
            currentNode = 0;
        }
        currentAim = positonList[currentNode];
        nav.SetDestination(currentAim.transform.position);
        //close enough
        if (Vector3.Distance(transform.position, currentAim.transform.position) < nav.stoppingDistance)
        {
            // The node advances only when the fighter is closer than the stopping distance, and
            // the new aim is taken on the next call.
            currentNode++;
        }
    }

    void Shooting()
    {
        Vector3 difference = enemy.transform.position - transform.position;
        // Each frame the facing moves part of the way toward the target. With rotationSpeed 7 at
        // 50 frames per second, the factor is 0.14.
        transform.forward = Vector3.Lerp(transform.forward, difference.normalized, rotationSpeed*Time.deltaTime);
        aiShooting.EnableShoot();
    }

    
    void Following()
    {
        nav.SetDestination(enemy.transform.position);
        nav.isStopped = false;
        anim.SetBool("IsWalking", true);
    }

    /// <summary>
    /// if illusion die, release after 10s
    /// </summary>
    void Rewake()
    {
        // The position is set while the agent is still disabled, and the agent is enabled
        // afterwards at the new spot.
        transform.position = startPosition;
        anim.SetTrigger("Rewake");
        // Health is reset to a fixed 100, and isDead is cleared so AIHealth treats the fighter as
        // alive again.
        GetComponent<AIHealth>().currentHealth = 100;
        aiHeatlh.isDead = false;
        nav.enabled = true;

    }
}
