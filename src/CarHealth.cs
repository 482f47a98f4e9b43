/*
 * Tracks a car's health, shows it on a slider whose fill runs from green through yellow to red,
 * and pulses a head object on every hit. TakeDamage lowers health, snaps CarHead to biggestScale
 * and calls Death once health reaches zero. Update then shrinks whichever head is enlarged back by
 * one fixed step per frame. Death swaps CarHead for XCarHead, halts the car's agent and physics,
 * shows the broken markers and disables the player's movement, audio and every PlayerShooting
 * script.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class CarHealth : MonoBehaviour
{
    public int startingHealth = 1200;
    public int currentHealth;
    public Slider healthSlider;
    public Image fill;

    public GameObject XCarHead;
    public GameObject CarHead;
    public GameObject deadEffect;
    public GameObject brokenText;
    public float sinkSpeed = 2.5f;

    public float perWarningTime;
    public Vector3 biggestScale = new Vector3(1.5f, 1.5f, 1.5f);
    public Vector3 biggestXScale = new Vector3(1.2f, 1.2f, 1.2f);

    private bool isDead;
    private bool isSinking;
    private GameObject player;
    private AudioSource playerAudio;
    private MovementController playerMovement;
    private PlayerShooting[] playerShooting;
    float timer;
    Vector3 originalScale;
    Vector3 perScaleChange;
    Vector3 originalXScale;
    Vector3 perXScaleChange;


    // Start is called before the first frame update
    void Start()
    {
        currentHealth = startingHealth;
        // The slider's maximum is the starting health and TakeDamage writes currentHealth into its
        // value, so the bar shows the fraction left.
        healthSlider.maxValue = startingHealth;
        player = GameObject.FindGameObjectWithTag("Player");
        playerAudio = player.GetComponent<AudioSource>();
        playerMovement = player.GetComponent<MovementController>();
        playerShooting = FindObjectsOfType<PlayerShooting>();

        originalScale = CarHead.transform.localScale;
        // The step is subtracted once per frame, so perWarningTime counts frames. With an original
        // scale of 1, a biggest scale of 1.5 and perWarningTime 10, the step is 0.05 per axis and
        // a pulse lasts ten frames.
        perScaleChange = (biggestScale - originalScale) / perWarningTime;

        originalXScale = XCarHead.transform.localScale;
        perXScaleChange = (biggestXScale - originalXScale) / perWarningTime;
        

    }

    // Update is called once per frame
    void Update()
    {
        //on health bar change color
        if(currentHealth*1.0f/(startingHealth * 1f) > 0.7f)
        {
            // Above 70% health the fill goes from yellow toward green. At 85% the factor is (0.85
            // - 0.7) / 0.3 = 0.5.
            fill.color = Color.Lerp(Color.yellow, new Color(26 / 255f, 146 / 255f, 57 / 255f, 255 / 255f), ((currentHealth * 1.0f / (startingHealth * 1f)) - 0.7f) / 0.3f);
        }
        else
        {
            // At or below 70% the fill goes from red to yellow by ratio / 0.7, so 35% gives 0.5.
            // Color.Lerp clamps the factor, so negative health stays plain red.
            fill.color = Color.Lerp(Color.red, Color.yellow, currentHealth*1.0f/(startingHealth*1.0f)/0.7f);
        }

        //warning
        if (CarHead.transform.localScale.x > originalScale.x)
        {
            // Only x is compared. Once a step takes x to or below the original, the next frame
            // snaps the whole scale back.
            CarHead.transform.localScale -= perScaleChange;
        }
        else
        {
            CarHead.transform.localScale = originalScale;
        }

        if (XCarHead.transform.localScale.x > originalXScale.x)
        {
            XCarHead.transform.localScale -= perXScaleChange;
        }
        else
        {
            XCarHead.transform.localScale = originalXScale;
        }

    }

    /// <summary>
    /// Returns at once after death, so Death runs only one time. Health is not clamped and can go
    /// below zero.
    /// </summary>
    public void TakeDamage(int amount)
    {
        if (isDead)
            return;
        currentHealth -= amount;
        healthSlider.value = currentHealth;
        //warning
        CarHead.transform.localScale = biggestScale;
        if (currentHealth <= 0)
        {
            Death();
        }
    }

    void Death()
    {
        isDead = true;
        CarHead.SetActive(false);
        XCarHead.SetActive(true);

        //warning
        XCarHead.transform.localScale = biggestXScale;

        // Disabling the agent ends CarRun's routing and makes D2Logic stop refreshing its distance
        // text. A kinematic Rigidbody is no longer moved by physics.
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        deadEffect.SetActive(true);
        GetComponent<CarRun>().showMoving.SetActive(false);
        brokenText.SetActive(true);
        //don't move
        playerAudio.Stop();
        playerMovement.enabled = false;
        //can't shoot
        playerShooting = FindObjectsOfType<PlayerShooting>();
        foreach (var script in playerShooting)
        {
            script.enabled = false;
            print("不能射击");
        }
        
    }
}
