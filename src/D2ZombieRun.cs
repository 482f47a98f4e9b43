/*
 * Each frame, while the zombie, the car and the player all have health, this steers the zombie's
 * NavMeshAgent toward the car or toward the player, whichever D2ZombieHatred.isTargetCar selects.
 */
using UnityEngine;
using UnityEngine.AI;

public class D2ZombieRun : MonoBehaviour
{
    private Transform player;
    private PlayerHealth playerHealth;
    public Transform car;
    private CarHealth carHealth;
    private ZombieHealth enemyHealth;
    private NavMeshAgent nav;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        carHealth = car.GetComponent<CarHealth>();
        enemyHealth = GetComponent<ZombieHealth>();
        nav = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once any of the three has no health, the destination stops being updated and the agent
        // keeps its last path.
        if(enemyHealth.currentHealth > 0 && carHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            if (GetComponent<D2ZombieHatred>().isTargetCar == true)
            {
                nav.SetDestination(car.position);
            }
            else if (GetComponent<D2ZombieHatred>().isTargetCar == false)
            {
                nav.SetDestination(player.position);
            }
        }

    }

    /// <summary>
    /// stun and wake only set the agent's speed, to 0 and to a fixed 5.
    /// </summary>
    public void stun()
    {
        nav.speed = 0;
    }

    public void wake()
    {
        nav.speed = 5;
    }


}
