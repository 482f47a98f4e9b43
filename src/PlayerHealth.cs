/*
 * Tracks the player's hit points and shows them on a slider, with a red screen flash and hit
 * particles on each hit. TakeDamage subtracts defence from the hit and sets a one-frame flag that
 * Update turns into the flash. When health first reaches zero, Death stops movement and shooting.
 * Rewake later restores both, refills health and returns the player to the position stored in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    [Header("Health Variables")]
    public int startingHealth = 100;
    public int currentHealth;
    public Slider healthSlider;
    [Header("Damage")]
    public Image damageImage;
    public float flashSpeed = 5f;
    public Color flashColour = new Color(1f, 0f, 0f, 0.1f);
    public GameObject dieText;

    Animator anim;
    AudioSource playerAudio;
    MovementController playerMovement;
    PlayerShooting[] playerShooting;
    ParticleSystem hitParticles;
    bool isDead;
    bool damaged;
    /// <summary>
    /// Captured in Awake so Rewake can put the player back where the scene placed them.
    /// </summary>
    Vector3 startPosition;
    /// <summary>
    /// Flat reduction taken off every hit; a hit no larger than this costs no health.
    /// </summary>
    public int defence;

    void Awake()
    {
        anim = GetComponent<Animator>();
        playerAudio = GetComponent<AudioSource>();
        playerMovement = GetComponent<MovementController>();
        playerShooting = FindObjectsOfType<PlayerShooting>();
        hitParticles = GetComponent<ParticleSystem>();
        currentHealth = startingHealth;
        startPosition = transform.position;
    }

    void Update()
    {
        // The flag lasts one frame: the image jumps to full flash colour on the frame of a hit,
        // then fades toward clear at flashSpeed until the next hit.
        if (damaged)
        {
            damageImage.color = flashColour;
        }
        else
        {
            damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }
        damaged = false;
    }
    public void TakeDamage (int amount)
    {
        damaged = true;
        print("damage is: " + amount);

        // With defence 5, a hit of 5 costs nothing and a hit of 12 costs 7; the flash and
        // particles still play in both cases.
        if (amount <= defence)
        {
            print("damage too small");
        }
        else
        {
            int actualdamage = amount - defence;
            currentHealth -= actualdamage;

            //code for damage reduction
            print("defence is: " + defence);
            print("real damage is: " + actualdamage);
        }
        healthSlider.value = currentHealth;
        hitParticles.Play();
        // The isDead check stops later hits below zero from running Death again.
        if (currentHealth <= 0 && !isDead)
        {
            Death ();
        }
    }


    void Death ()
    {
        isDead = true;
        anim.SetTrigger("Dead");
        dieText.SetActive(true);
        playerAudio.Stop();
        playerMovement.enabled = false;

        playerShooting = FindObjectsOfType<PlayerShooting>();
        foreach (PlayerShooting p in playerShooting)
        {
            p.enabled = false;
            print("不能射击");
        }
    }

    public void Rewake()
    {
        isDead = false;
        anim.SetTrigger("Rewake");
        playerAudio.Play();
        playerMovement.enabled = true;

        // Reuses the list stored by Death, so the shooters disabled there are the ones turned back
        // on.
        foreach (PlayerShooting p in playerShooting)
        {
            p.enabled = true;
  
        }

        currentHealth = startingHealth;
        transform.position = startPosition;
        healthSlider.value = currentHealth;
    }

    public void increaseHealth(int h)
    {
        // Caps healing at startingHealth: with a maximum of 100, 90 plus 20 gives 100.
        if (currentHealth + h > startingHealth)
        {
            currentHealth = startingHealth;
        }
        else
        {
            currentHealth += h;
        }
    }

    public int getDefence()
    {
        return defence;
    }

    public void setDefence(int d)
    {
        defence = d;
    }

}
