/*
 * When the player walks into this trigger, it silences the player's audio source, activates the
 * boss and its door, and plays the boss audio from this object.
 */
using UnityEngine;

public class D4BossTrigger : MonoBehaviour {

	public GameObject bossDoor;
	public GameObject boss;

	private AudioSource bossAudio;
	private AudioSource playerAudio;
	private GameObject player;


	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		bossAudio = GetComponent <AudioSource>();
		playerAudio =player.GetComponent <AudioSource>();
	}

	void Update () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		// Nothing here disables the trigger, so re-entering repeats the whole sequence.
		if(other.gameObject == player)
		{
			playerAudio.Stop();
			bossDoor.SetActive(true);
			boss.SetActive(true);
			bossAudio.Play();
		}
	}

}
