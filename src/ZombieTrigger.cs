/*
 * Spawns numberOfZombie copies of a zombie at this trigger's parent, one every 1.5 seconds, once
 * the Player or a Car-tagged object enters.
 */
using UnityEngine;

public class ZombieTrigger : MonoBehaviour
{
    public GameObject zombie;
    public int numberOfZombie = 1;

    private Transform zombiePoint;
    private bool isSent;
    private bool canSend;
    private float timerForSingle;
    // Start is called before the first frame update
    void Start()
    {
        zombiePoint = transform.parent;
        isSent = false;
        canSend = false;
        timerForSingle = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (canSend && numberOfZombie > 0)
        {
            // Marking the trigger as sent blocks later entries from resetting the timer while
            // spawning continues.
            isSent = true;
            timerForSingle += Time.deltaTime;
            if (timerForSingle > 1.5f)
            {
                timerForSingle = 0;
                Instantiate(zombie, zombiePoint.position, zombiePoint.rotation).SetActive(true);
                numberOfZombie--;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(isSent == false)
        {
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Car"))
            {
                canSend = true;
                // Presetting the timer to 1.5 makes the next Update pass the threshold, so the
                // first zombie appears at once.
                timerForSingle = 1.5f;
            }
        }
    }


}
