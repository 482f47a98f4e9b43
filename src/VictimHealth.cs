using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// S1 victim: starts following the player on contact when no other victim follows, reports each
/// hit to S1Logic, and is removed with its slider when its health runs out.
/// </summary>
public class VictimHealth : MonoBehaviour
{
    public int startingHealth = 100;
    public int currentHealth;
    public Slider healthSlider;

    private GameObject player;
    private followingCheck playerFollow;
    private NavMeshAgent nav;
    private S1Logic s1Logic;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerFollow = player.GetComponent<followingCheck>();
        nav = GetComponent<NavMeshAgent>();
        s1Logic = FindObjectOfType<S1Logic>();
        currentHealth = startingHealth;
        healthSlider.maxValue = startingHealth;
        healthSlider.value = currentHealth;
    }

    void Update()
    {
        if (playerFollow.isFollowed && playerFollow.followed == gameObject)
        {
            nav.SetDestination(player.transform.position);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player && !playerFollow.isFollowed && currentHealth > 0)
        {
            playerFollow.followed = gameObject;
            playerFollow.isFollowed = true;
        }
    }

    public void TakeDamage(int amount)
    {
        currentHealth -= amount;
        healthSlider.value = currentHealth;
        s1Logic.VictimHurt();

        if (currentHealth <= 0)
        {
            // A lost victim no longer follows.
            if (playerFollow.followed == gameObject)
            {
                playerFollow.isFollowed = false;
                playerFollow.followed = null;
            }
            GetRidOfSlider();
            Destroy(gameObject);
        }
    }

    public void GetRidOfSlider()
    {
        Destroy(healthSlider.gameObject);
    }
}
