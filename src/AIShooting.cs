/*
 * Fires clones of a bullet template at a fixed interval while an owner has switched shooting on
 * through EnableShoot, and turns the muzzle light and particles off every frame while it is
 * switched off.
 */
using UnityEngine;

public class AIShooting : MonoBehaviour {

	public GameObject bullets;

	public float timeBetweenBullets = 0.15f;


	private float timer;
	private ParticleSystem gunParticles;
	private float effectsDisplayTime = 0.2f;
	private AudioSource gunAudio;
	private Light gunLight;
	private GameObject player;


	private bool enableShooting;


	void Start()
	{
		gunParticles = GetComponent <ParticleSystem> ();
		gunAudio = GetComponent <AudioSource> ();
		gunLight = GetComponent <Light> ();

		// The template is hidden so it does nothing itself. Instantiate copies that inactive
		// state, which is why Shoot activates each clone.
		bullets.SetActive(false);
	}

	public void EnableShoot()
	{
		enableShooting = true;
	}

	public void UnenableShoot()
	{
		enableShooting = false;
	}

	void Update()
	{
		timer += Time.deltaTime;

		// timer keeps growing between shots, so the first shot after enabling fires at once if the
		// gun has been idle for at least timeBetweenBullets.
		if(enableShooting && timer >= timeBetweenBullets)
		{
			Shoot();
		}

		if(!enableShooting)
		{
			StopShoot();
		}
	}

	void Shoot()
	{
		timer = 0f;

		gunAudio.Play ();

		gunLight.enabled = true;

		gunParticles.Stop ();
		gunParticles.Play ();

		GameObject obj = Instantiate (bullets, 
			transform.position, transform.rotation);

		obj.SetActive(true);
	}

	public bool StopShoot()
	{
		gunParticles.Stop ();

		gunLight.enabled = false;

		return true;
	}
}
