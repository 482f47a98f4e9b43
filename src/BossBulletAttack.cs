using UnityEngine;

/// <summary>
/// Only the player takes damage; walls absorb the bullet.
/// </summary>
public class BossBulletAttack : MonoBehaviour //only controls bullet hitting detection when two objects hit
  //damage applies to player only 
{
	public int damage = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			other.gameObject.GetComponent <PlayerHealth>().TakeDamage(damage);

			// Destroyed on the first player hit so one bullet damages once.
			Destroy(gameObject, 0f);
		}

		if(other.gameObject.CompareTag("Wall"))
			Destroy(gameObject, 0f);

	}
}
