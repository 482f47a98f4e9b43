/*
 * A trigger on a child object that flags the parent's ZombiePatrol once the player enters. Nothing
 * here clears the flag, so detection is permanent.
 */
using UnityEngine;

public class PatrolFindPlayer : MonoBehaviour {

	private GameObject player;
	private ZombiePatrol zombiePatrol;
	

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");

		zombiePatrol = GetComponentInParent <ZombiePatrol>();
	}

	void Update () 
	{
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject == player )
		{
			zombiePatrol.findPlayer = true;
		}
	}
}
