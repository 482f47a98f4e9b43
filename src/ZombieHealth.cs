/*
 * Tracks a zombie's health: damage lowers it, raises hatred on any D2ZombieHatred or
 * S1ZombieHatred component and plays hit particles, and reaching zero marks the zombie dead and
 * triggers the death animation. StartSinking then moves the body down, awards score and destroys
 * it.
 */
using UnityEngine;
using UnityEngine.AI;

// zombie's health
public class ZombieHealth : MonoBehaviour {

    public int startingHealth = 100;
    public int currentHealth;
    public float sinkSpeed = 2.5f;
    public int scoreValue = 20;
    private Animator anim;
    private ParticleSystem hitParticles;
    private CapsuleCollider capsuleCollider;
    private bool isDead;
    private bool isSinking;

    void Awake () {
        anim = GetComponent<Animator>();
        hitParticles = GetComponentInChildren <ParticleSystem>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        currentHealth = startingHealth;
    }


    void Update () {
        if(isSinking) {
            transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);
        }
    }

    // zombie's blood minus
    public void TakeDamage (int amount) {
        // Dead zombies ignore further hits, so damage and hatred both stop after death.
        if(isDead) {
           return;
        }
        currentHealth -= amount;

        // add hatred rate
        if(GetComponent<D2ZombieHatred>() != null) {
            // Hatred grows by ten times the damage, so a 20-point hit adds 200.
            GetComponent<D2ZombieHatred>().AddPlayerHatred(amount * 10f);
        }

        // add hatred rate
        if (GetComponent<S1ZombieHatred>() != null) {
            GetComponent<S1ZombieHatred>().AddPlayerHatred(amount * 10f);
        }

        // play the particle
        hitParticles.Play();
        if (currentHealth <= 0) {
            Death();
        }
    }

    void Death () {
        isDead = true;
        // The collider becomes a trigger so the corpse no longer blocks physical contact.
        capsuleCollider.isTrigger = true;
        // Zombies with at least 1100 starting health are removed after 1 s.
        if(startingHealth >= 1100) {
            Destroy(gameObject, 1f);
        }
        anim.SetTrigger("Dead");
    }

    public void StartSinking () {
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        isSinking = true;
        ScoreManager.score += scoreValue;
        Destroy(gameObject, 2f);
    }
}
