/*
 * Lets a zombie's attack trigger hurt either the player or a given car. Trigger enter and exit
 * keep two in-range flags. Update advances one cooldown timer shared by both targets and, while
 * the zombie lives, strikes one target once the timer reaches timeBetweenAttacks. When both
 * targets are in range, D2ZombieHatred.isTargetCar picks which one. Entering the player's range
 * also adds 100 hatred toward the player.
 */
using UnityEngine;

public class D2ZombieAttack : MonoBehaviour
{
    public float timeBetweenAttacks = 0.5f;
    public int attackDamage = 10;

    private Animator anim;
    private GameObject player;
    private PlayerHealth playerHealth;
    public GameObject car;
    private CarHealth carHealth;
    private ZombieHealth zombieHealth;
    private bool playerInRange;
    private bool carInRange;
    private float timer;
    private ParticleSystem attackParticle;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        carHealth = car.GetComponent<CarHealth>();
        zombieHealth = GetComponentInParent<ZombieHealth>();
        anim = GetComponentInParent<Animator>();
        // Index 1 takes the second ParticleSystem in hierarchy order, so at least two must exist
        // on this object or below it.
        attackParticle = GetComponentsInChildren<ParticleSystem>()[1];
    }

    private void OnTriggerEnter(Collider other)
    {
        
        // Each entry adds 100 more, so repeated entries stack hatred toward the player.
        if (other.gameObject == player)
        {
            playerInRange = true;
            GetComponent<D2ZombieHatred>().AddPlayerHatred(100);
        }
        if (other.gameObject == car)
        {
            carInRange = true;
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            playerInRange = false;
        }
        if (other.gameObject == car)
        {
            carInRange = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The timer keeps growing while nothing is in range. The first strike after a target
        // enters therefore lands on that frame.
        timer += Time.deltaTime;

        if (timer >= timeBetweenAttacks && zombieHealth.currentHealth > 0)
        {
            if (playerInRange == true && carInRange == true)
            {
                if (GetComponent<D2ZombieHatred>().isTargetCar == true)
                {
                    AttackCar();
                }
                else
                {
                    AttackPlayer();
                }
            }
            else if (playerInRange == true)
            {
                AttackPlayer();
            }
            else if (carInRange == true)
            {
                AttackCar();
            }
        }
        // Set every frame once either the player or the car has no health.
        if (playerHealth.currentHealth <= 0 || carHealth.currentHealth <= 0)
        {
            anim.SetTrigger("PlayerDead");
        }

    }

    void AttackPlayer()
    {
        // Only a strike resets the cooldown. With a cooldown of 0.5 seconds, one zombie deals at
        // most 10 damage per half second.
        timer = 0;
        if (playerHealth.currentHealth > 0)
        {
            playerHealth.TakeDamage(attackDamage);
        }
    }

    void AttackCar()
    {
        timer = 0;
        if(carHealth.currentHealth > 0)
        {
            carHealth.TakeDamage(attackDamage);
            attackParticle.Play();
        }
    }
}
