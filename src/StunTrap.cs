/*
 * Stuns enemies that walk into the trap, then frees them and removes the trap. Enemy-tagged
 * colliders are collected on trigger entry until the trap arms. The coroutine waits 0.6 seconds,
 * stuns each collected enemy, waits 3 more seconds, wakes the same list and destroys the trap
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StunTrap : MonoBehaviour
{
	ZombieRun zr;
	ZombieRun[] zrArr;

	/// <summary>
	/// Enemies gathered before arming; filled by OnTriggerEnter and read twice by startTrap.
	/// </summary>
	List<Collider> colliders;
	bool triggered;
    
    // Start is called before the first frame update
    void Start()
    {
		colliders = new List<Collider>();
		triggered = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	IEnumerator startTrap(){
		yield return new WaitForSeconds(0.6f);
		// Setting this closes OnTriggerEnter, so only enemies entering in the first 0.6 seconds
		// are stunned.
		triggered = true;
		// Each collider gets only the first stun method found, checked in this order.
		for (int i = 0; i < colliders.Count; i++){
			if (colliders[i].gameObject.GetComponent<ZombieRun>() != null){
				colliders[i].gameObject.GetComponent<ZombieRun>().stun();
			}
			else if (colliders[i].gameObject.GetComponent<SpaceManMoveAndAttack>() != null){
				colliders[i].gameObject.GetComponent<SpaceManMoveAndAttack>().stun();
			}
			else if (colliders[i].gameObject.GetComponent<ZombiePatrol>() != null){
				colliders[i].gameObject.GetComponent<ZombiePatrol>().stun();
			}
			else if (colliders[i].gameObject.GetComponent<D2ZombieRun>() != null){
				colliders[i].gameObject.GetComponent<D2ZombieRun>().stun();
			}
		}
		yield return new WaitForSeconds(3f);
		for (int j = 0; j < colliders.Count; j++){
			if (colliders[j].gameObject.GetComponent<ZombieRun>() != null){
				colliders[j].gameObject.GetComponent<ZombieRun>().wake();
			}
			else if (colliders[j].gameObject.GetComponent<SpaceManMoveAndAttack>() != null){
				colliders[j].gameObject.GetComponent<SpaceManMoveAndAttack>().wake();
			}
			else if (colliders[j].gameObject.GetComponent<ZombiePatrol>() != null){
				colliders[j].gameObject.GetComponent<ZombiePatrol>().wake();
			}
			else if (colliders[j].gameObject.GetComponent<D2ZombieRun>() != null){
				colliders[j].gameObject.GetComponent<D2ZombieRun>().wake();
			}
		}
		Destroy(gameObject);
	}

	private void OnTriggerEnter(Collider other) {
		// Every enemy entering before arming is added and starts its own coroutine.
		if (other.CompareTag("Enemy") && !triggered){
			colliders.Add(other);
			StartCoroutine(startTrap());
		}
	}
}
