using UnityEngine;

/// <summary>
/// Drives attack and walk animations from player contact and deals timed damage while in range.
/// </summary>
public class BigZombieAttack : MonoBehaviour { // controls the chage animation
    Animator anim;
    GameObject player;
    PlayerHealth playerHealth;
    ZombieHealth zombieHealth;
    bool playerInRange;
    float timer;

    public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
    public int attackDamage = 10;               // The amount of health taken away per attack.

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
        zombieHealth = GetComponent<ZombieHealth>();
        anim = GetComponent<Animator>();
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            playerInRange = true;
            anim.SetTrigger("Attack"); //set animation to attack
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            playerInRange = false;
            anim.SetTrigger("BackToWalk"); //back to walk animation
        }
    }


    void Update()
    {
        timer += Time.deltaTime;
        // A dead zombie stops dealing damage even if the player stays inside its trigger.
        if (timer >= timeBetweenAttacks && playerInRange && zombieHealth.currentHealth > 0)
        {
            Attack();
        }

        // Fires every frame once the player is dead, so the trigger is set repeatedly.
        if (playerHealth.currentHealth <= 0)
        {
            anim.SetTrigger("PlayerDead"); //win condition
        }
    }


    void Attack()
    {
        timer = 0f;

        // Guards against taking health below zero after the player has already died.
        if (playerHealth.currentHealth > 0)
        {
            playerHealth.TakeDamage(attackDamage);
        }
    }
}
