/*
 * Launches the bullet along its facing at speed once, in Awake, and destroys it after it travels
 * farther than range from where it began.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour 
{
	public float speed = 10f;
	public float range = 30f;

	private Vector3 startPosition;
	private Rigidbody bulletRigidbody;

	
	void Awake()
	{
		bulletRigidbody = GetComponent <Rigidbody> ();
		startPosition = bulletRigidbody.transform.position;
		
		bulletRigidbody.velocity = transform.forward * speed;
	}
	
	void Update()
	{
		Vector3 currentPosition = bulletRigidbody.transform.position;
		float distance = Vector3.Distance (currentPosition, startPosition);
		// With the defaults, 30 units at 10 units per second is about three seconds of flight.
		if (distance > range) 
		{
			Destroy(gameObject, 0f);
		}
	}
}
