/*
 * Drives a combat bot on a NavMesh. While it is alive it either patrols a loop of points or
 * fights: once a trigger volume reports a living opponent, it turns toward it, switches on the
 * child AIShooting and closes in until it is within distance. The trigger callbacks pick the
 * target by tag, and Logic rechecks that target's health every frame. Update sends a dead bot into
 * a ten-second downtime, after which Rewake restores it at its spawn point.
 */
using UnityEngine;
using UnityEngine.AI;

public class AILogic : MonoBehaviour {

	public GameObject[] positonList;
	public float distance;

	private NavMeshAgent nav;

	/// <summary>
	/// Index into positonList of the patrol point being walked to; it wraps back to 0 after the
	/// last point.
	/// </summary>
	private int currentNode;
	private GameObject currentAim;
	private GameObject enemy;
	private string myTag;
	private bool enemyInRange;
	private AIShooting aiShooting;
	private Animator anim;
	private bool canAttack;

	public float rotationSpeed = 7f;

	private Vector3 startPosition;
	/// <summary>
	/// Seconds spent dead; it only grows while health is zero or below and is reset after each
	/// revive.
	/// </summary>
	private float timer;
	private AIHealth aiHeatlh;

	private AIHealth enemyHealth;
	private PlayerHealth playerHealth;

	void Awake () 
	{	
		anim = GetComponent <Animator>();
		nav = GetComponent <NavMeshAgent>();
		currentNode = 0;
		myTag = tag;
		enemyInRange = false;
		enemy = null;
		aiShooting = GetComponentInChildren <AIShooting>();
		startPosition = transform.position;

		aiHeatlh = GetComponent <AIHealth>();
	}


	void Update () {
		if(aiHeatlh.currentHealth > 0)
		Logic();
		else
		{
			// A dead bot stops moving and firing every frame. Once timer passes 10 s (about 500
			// frames at 0.02 s), Rewake runs and the count restarts.
			nav.enabled = false;
			aiShooting.UnenableShoot();
			timer += Time.deltaTime;
			if(timer > 10f)
			{
				Rewake();
				timer = 0f;
			}
		}
	}

	private void Logic()
	{
		//Check whether the enemy still has health
		if(enemy != null)
		{
			// Players are read through PlayerHealth and every other target through AIHealth, so a
			// target must carry the component that matches its tag.
			if(enemy.CompareTag("Player"))
			{
				playerHealth = enemy.GetComponent <PlayerHealth>();

				canAttack = playerHealth.currentHealth > 0;
			}else
			{
				enemyHealth = enemy.GetComponent <AIHealth>();

				canAttack = enemyHealth.currentHealth > 0;
			}
		}
		//Attack if the enemy is in range and alive
		if(enemyInRange && canAttack)
		{
			// Aiming and firing run on every frame of the fight, whether or not the bot is also
			// moving.
			Shooting();
			//Moving around
			if(Vector3.Distance(transform.position, enemy.transform.position)> distance)
				Following();
			else
			{
				// Within distance the agent halts but keeps facing and shooting the target.
				nav.isStopped = true;

				anim.SetBool ("IsWalking", false);
			}

		}else
		{
			Patrol();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// AIBot units engage Enemy objects, and Enemy units engage AIBot or Player. Only the first
		// opponent to enter becomes the target; later entries just keep enemyInRange true.
		if(myTag == "AIBot" && other.gameObject.tag == "Enemy")
		{
			if(enemy == null)
				enemy = other.gameObject;
			enemyInRange = true;
		} 
			
		if(myTag == "Enemy")
		{
			if(other.gameObject.tag == "AIBot" || other.gameObject.tag == "Player")
			{
				if(enemy == null)
					enemy = other.gameObject;
				enemyInRange = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Any matching opponent that leaves clears both the target and the flag, even if another
		// opponent is still inside the trigger.
		if(myTag == "AIBot" && other.gameObject.tag == "Enemy")
		{
			enemy = null;
			enemyInRange = false;
		} 

		if(myTag == "Enemy")
		{
			if(other.gameObject.tag == "AIBot" || other.gameObject.tag == "Player")
			{
				enemy = null;
				enemyInRange = false;
			}
		}

	}

	void Patrol()
	{
		// Patrolling switches the gun off, so shooting only continues while Logic keeps calling
		// Shooting.
		aiShooting.UnenableShoot();

		nav.isStopped = false;

		anim.SetBool ("IsWalking", true);

		//Patrol

		if(currentNode == positonList.Length)
			currentNode = 0;
	
		// positonList must hold at least one point. With three points, currentNode runs 0, 1, 2
		// and is reset to 0 when it reaches 3.
		currentAim = positonList[currentNode];
		nav.SetDestination(currentAim.transform.position);

		// Arrival is judged against the agent's own stoppingDistance, and the next call then heads
		// for the following point.
		if(Vector3.Distance(transform.position, currentAim.transform.position) < nav.stoppingDistance)
			currentNode++;
	}

	void Shooting()
	{
		Vector3 aimEnemy = enemy.transform.position - transform.position;
		// Lerp with t = rotationSpeed * deltaTime, e.g. 7 * 0.02 = 0.14, turns the bot 14% of the
		// remaining angle per frame, so its facing eases toward the target.
		transform.forward = Vector3.Lerp(transform.forward, aimEnemy.normalized, rotationSpeed * Time.deltaTime);
		// This only sets a flag; AIShooting's Update fires on its own interval while the flag
		// stays true.
		aiShooting.EnableShoot();


	}

	void Following()
	{
		nav.SetDestination(enemy.transform.position);

		nav.isStopped = false;

		anim.SetBool ("IsWalking", true);
	}

	void Rewake()
	{
		transform.position = startPosition;
		anim.SetTrigger ("Rewake");
		// Health is reset to 100 and isDead cleared before the agent is re-enabled, so the next
		// Update takes the Logic branch.
		GetComponent <AIHealth>().currentHealth = 100;
		aiHeatlh.isDead = false;
		nav.enabled = true;
	}
}
