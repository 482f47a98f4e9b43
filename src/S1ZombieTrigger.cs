using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Wake volume for one zombie. Entering it wakes the zombie and adds 50 hatred, half the attack
/// trigger's 100.
/// </summary>
public class S1ZombieTrigger : MonoBehaviour
{
    public GameObject zombie;
    S1ZombieRun runController;
    S1ZombieHatred hatredController;
    ZombieHealth zombieHealth;
    followingCheck playerFollow;
    GameObject player;

    void Awake()
    {
        runController = zombie.GetComponent<S1ZombieRun>();
        hatredController = zombie.GetComponent<S1ZombieHatred>();
        zombieHealth = zombie.GetComponent<ZombieHealth>();
        player = GameObject.FindGameObjectWithTag ("Player");
        playerFollow = player.GetComponent<followingCheck>();
    }

    // Update is called once per frame
    void Update()
    {
        // If zombie is dead, eliminate his hatred
        if (zombieHealth.currentHealth <= 0)
        {
            // Removed once the zombie dies, so a dead zombie can no longer gain hatred or be
            // woken.
            Object.Destroy(this.gameObject, 0);
        }

        // Copies the zombie's pose every frame so the volume moves with it.
        this.gameObject.transform.SetPositionAndRotation(zombie.transform.position, zombie.transform.rotation);
    }

    void OnTriggerEnter(Collider other)
    {
        // If the entering collider is the player...
        if (other.gameObject == player)
        {
            runController.idle = false;
            runController.playerInRange = true;
            hatredController.AddPlayerHatred(50.0f);
        }

        // If the entering collider is the victim...
        if (playerFollow.isFollowed && other.gameObject == playerFollow.followed)
        {
            // ... the victim is in range.
            runController.idle = false;
            runController.victimInRange = true;
            hatredController.AddVictimHatred(50.0f);
        }
    }
}
