using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Boss health, its UI slider and the bar colour, plus the death setup.
/// </summary>
public class ZombieBossHealth : MonoBehaviour
{
    public int startingHealth = 1200;

    public int currentHealth;
    public float sinkSpeed = 2.5f;              // The speed at which the enemy sinks through the floor when dead.
    public int scoreValue = 20;
    public GameObject BossUI;
    public Slider healthSlider;
    public Image fill;

    public GameObject XBossHead;

    Animator anim;
    ParticleSystem hitParticles;                // Reference to the particle system that plays when the enemy is damaged.
    CapsuleCollider capsuleCollider;            // Reference to the capsule collider.
    bool isDead;                                // Whether the enemy is dead.
    bool isSinking;                             // Whether the enemy has started sinking through the floor.


    void Awake()
    {
        // Setting up the references.
        anim = GetComponent<Animator>();
        // Takes the second ParticleSystem found. The search includes this object itself, so at
        // least two must exist.
        hitParticles = GetComponentsInChildren<ParticleSystem>()[1];
        capsuleCollider = GetComponent<CapsuleCollider>();

        // Boss UI
        BossUI.SetActive(true);
        // The slider max matches starting health, so its value can be current health directly.
        currentHealth = startingHealth;
        healthSlider.maxValue = startingHealth;

}

    void Update()
    {
        //color change
        if (currentHealth * 1f/(startingHealth * 1f) > 0.7f){
            fill.color = Color.Lerp(Color.yellow, new Color(26 / 255f, 146 / 255f, 57 / 255f, 1), (currentHealth * 1f / (startingHealth * 1f) - 0.7f)/0.3f);
        }
        else{
            // At 70% or below it goes from red to yellow. At 420 of 1200 the ratio is 0.35, giving
            // t = 0.5. Color.Lerp clamps t, so health below zero shows plain red.
            fill.color = Color.Lerp(Color.red, Color.yellow, currentHealth * 1f / (startingHealth * 1f)/0.7f);
        }

    }


    public void TakeDamage(int amount)
    {
        // If the enemy is dead...
        if (isDead)
        {
            // ... no need to take damage so exit the function.
            return;
        }
        // Health may go below zero here. Damage after death is ignored by the isDead check.
        currentHealth -= amount;
        hitParticles.Play();

        // Update Slider
        if (healthSlider != null)
        {
            healthSlider.value = currentHealth;
        }

        // If the current health is less than or equal to zero...
        if (currentHealth <= 0)
        {
            // ... the enemy is dead.
            Death();


        }

    }

    void Death()
    {
        // The enemy is dead.
        isDead = true;


        // Turn the collider into a trigger so shots can pass through it.
        capsuleCollider.isTrigger = true;

        // Tell the animator that the enemy is dead.
        anim.SetTrigger("Dead");
        
        // Shown only at death.
        XBossHead.SetActive(true);

        // Disable NavMeshAgent and Rigidbody
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        // Disabling the agent and making the body kinematic stops it moving or being pushed while
        // the death animation plays.
        GetComponent<Rigidbody>().isKinematic = true;

    }
}
