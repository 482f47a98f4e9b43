/*
 * Delivers the escorted victim. When the player enters while followingCheck reports a follower, it
 * removes the follower's health slider, destroys the follower and clears the follow flag. It then
 * increments the victim Count and plays the second AudioSource on successAudio.
 */
using UnityEngine;

public class S1Portal : MonoBehaviour
{
    public GameObject victimCount;
    private GameObject player;
    public GameObject successAudio;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && player.GetComponent<followingCheck>().isFollowed)
        {
            player.GetComponent<followingCheck>().followed.GetComponent<VictimHealth>().GetRidOfSlider();
            Destroy(player.GetComponent<followingCheck>().followed);
            player.GetComponent<followingCheck>().isFollowed = false;
            victimCount.GetComponent<Count>().addCount();

            successAudio.GetComponents<AudioSource>()[1].Play();
        }
    }
}
