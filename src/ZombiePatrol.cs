/*
 * Moves a zombie back and forth between its spawn point and T1 until it takes its first damage,
 * after which it chases the player for good.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombiePatrol : MonoBehaviour {
    public Transform T1;

    private Vector3 start;
    private Transform player;               
    private PlayerHealth playerHealth;      
    private ZombieHealth enemyHealth;   
    private NavMeshAgent nav; 
    private Vector3 currentAim;

    public bool findPlayer;
    private int startHealth;

    private float originalspeed;


    void Awake () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<ZombieHealth>();
        nav = GetComponent<NavMeshAgent>();
        start = transform.position;
        currentAim = T1.position;
        findPlayer = false;

        // Any health below this value switches findPlayer on, and nothing here turns it off.
        startHealth = enemyHealth.startingHealth;
        originalspeed = 7f;
    }


    void Update () {
        if (enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0) {
            if (findPlayer) {
                nav.SetDestination(player.transform.position);
            } else {
                nav.SetDestination(currentAim);
            }
        }
        AimUpdate();

        if(enemyHealth.currentHealth < startHealth) {
            findPlayer = true;
        }
    }

    void AimUpdate() {
        // Within 0.6 units of the current target, the target flips to the other end of the route.
        if (Vector3.Distance(transform.position, currentAim) < 0.6f) {
            if (currentAim == T1.position) {
                currentAim = start;
            } else {
                currentAim = T1.position;
            }
        }
    }

    public void stun() {
        nav.speed = 0;
    }

    /// <summary>
    /// Restores a fixed 7 rather than the agent's configured speed.
    /// </summary>
    public void wake() {
        nav.speed = originalspeed;
    }
}
