/*
 * Fires bullet copies from a template while the right touch joystick is pushed, at most once per
 * timeBetweenBullets seconds. Update advances a timer that Shoot resets, and the same timer
 * decides when StopShoot turns the muzzle light and particles off again. Objects tagged ShotGun
 * spawn five copies per shot: one along their own facing and one along each of four named child
 * transforms.
 */
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    public GameObject bullets;
    public float timeBetweenBullets = 0.15f;
    private float timer;
    private ParticleSystem gunParticles;                    // Reference to the particle system.
    private AudioSource gunAudio;                           // Reference to the audio source.
    private Light gunLight;                                 // Reference to the light component.
    float effectsDisplayTime = 0.2f;
    GameObject player;

    void Start()
    {
        gunParticles = GetComponent<ParticleSystem>();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
        rightController = GameObject.Find("JoystickRight").GetComponent<SimpleTouchController>();
        // Hides the template so it never acts as a live bullet; clones copy this inactive state,
        // so Shoot activates each copy.
        bullets.SetActive(false);
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Any nonzero axis counts as pushed, so the stick resting at exactly zero stops fire.
        if ((rightController.GetTouchPosition.x != 0 || rightController.GetTouchPosition.y != 0) && timer >= timeBetweenBullets)
        {

            Shoot();
        }

        // With the defaults the effects stop once the timer passes 0.15 × 0.2 = 0.03 s, so they
        // show only briefly after each shot.
        if (timer >= timeBetweenBullets * effectsDisplayTime)
        {
            StopShoot();   
        }



    }



    void Shoot()
    {
        timer = 0f;

        gunAudio.Play();

        gunLight.enabled = true;

        gunParticles.Stop();
        gunParticles.Play();

        if (CompareTag("ShotGun"))
        {
            Instantiate(bullets, transform.position, transform.rotation).SetActive(true);
            Instantiate(bullets, transform.position, transform.Find("Bullet1").transform.rotation).SetActive(true);
            Instantiate(bullets, transform.position, transform.Find("Bullet2").transform.rotation).SetActive(true);
            Instantiate(bullets, transform.position, transform.Find("Bullet3").transform.rotation).SetActive(true);
            Instantiate(bullets, transform.position, transform.Find("Bullet4").transform.rotation).SetActive(true);
        }
        else
        {
            Instantiate(bullets, transform.position, transform.rotation).SetActive(true);
        }

    }

    SimpleTouchController rightController;



    public bool StopShoot()
    {
        gunParticles.Stop();
        gunLight.enabled = false;
        return true;
    }
}
