/*
 * Applies damage and removes the bullet when it strikes an enemy body, another player or scenery.
 */
using UnityEngine;

public class BulletAttack : MonoBehaviour 
{
	public int damage = 5;

	void Awake()
	{
	}

	void Update()
	{

	}

	/// <summary>
	/// Trigger colliders on Enemy objects are skipped, so detection volumes do not absorb bullets;
	/// only solid enemy colliders take damage.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{	
		//bullets will hit other enemy also
		if(other.gameObject.CompareTag("Enemy") && !other.isTrigger)
		{
			//Boss zombie has different hp system
			if(other.gameObject.GetComponent <ZombieBossHealth>() != null)
			{
				other.gameObject.GetComponent <ZombieBossHealth>().TakeDamage (damage);
			}else
			{
				other.gameObject.GetComponent <ZombieHealth>().TakeDamage (damage);
			}
				

			Destroy(gameObject, 0f);
		}
		
		if(other.gameObject.CompareTag("OtherPlayer"))
		{
			other.gameObject.GetComponent <PlayerHealth>().TakeDamage(damage);
	
			Destroy(gameObject, 0f);
		}

		// Because && binds tighter than ||, the isTrigger test applies only to Tower; Wall and Car
		// colliders remove the bullet either way.
		if(other.gameObject.CompareTag("Wall") || other.gameObject.CompareTag("Car") 
			|| other.gameObject.CompareTag("Tower") && !other.isTrigger)
			Destroy(gameObject, 0f);

	}
}
