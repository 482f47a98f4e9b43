/*
 * Sends a zombie straight at the player each frame while both are alive and shouldRun is set;
 * other code can pause it with stun and wake or switch its agent on and off.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieRun : MonoBehaviour {

    private Transform player;               
    private PlayerHealth playerHealth;      
    private ZombieHealth enemyHealth;  
    private NavMeshAgent nav; 
    public bool shouldRun;
    private float originalspeed;


    void Awake () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<ZombieHealth>();
        nav = GetComponent<NavMeshAgent>();
        shouldRun = true;
        originalspeed = 5f;
    }


    void Update () {
        if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0 && shouldRun) {
            nav.SetDestination(player.position);
        }
    }

    /// <summary>
    /// Speed 0 halts the agent without clearing its destination.
    /// </summary>
    public void stun() {
        nav.speed = 0;
    }

    /// <summary>
    /// Restores a fixed 5 rather than the agent's configured speed.
    /// </summary>
    public void wake() {
        nav.speed = originalspeed;
    }

    public void enableNav() {
        nav.enabled = true;
    }

    public void disableNav() {
        nav.enabled = false;
    }

    public bool getShouldRun() {
        return shouldRun;
    }
}
