using UnityEngine;

/// <summary>
/// Turns its head toward the player and fires bullets while the player is inside the trigger.
/// </summary>
public class TowerShoot : MonoBehaviour
{
    public GameObject bullets;

    public GameObject head;
    GameObject player;
    bool startShoot;

    /// <summary>
    /// At 0.15 seconds this is about 6.7 shots per second.
    /// </summary>
    public float timeBetweenBullets = 0.15f;        // The time between each shot.
    public float rotateSpeed = 5f;

    private Animator anim;
    private float timer;
    /// <summary>
    /// Only blocks starting to fire; a tower that is already firing keeps going until the player
    /// leaves.
    /// </summary>
    public bool foreverStop;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInParent<Animator>();
        startShoot = false;
        player = GameObject.FindGameObjectWithTag("Player");
        foreverStop = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the timer exceeds the time between each shot...
        if (startShoot == true)
        {
            RotateToPlayer();

            if (timer >= timeBetweenBullets)
            {
                Shoot();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !foreverStop)
        {
            anim.SetTrigger("Fire");
            startShoot = true;
        }
    }

    void RotateToPlayer()
    {
        // Get player position and cal rotation to player
        Vector3 targetPoint = player.transform.position - head.transform.position;
        // Zeroing y keeps the head level, so it only turns around the vertical axis.
        targetPoint = new Vector3(targetPoint.x, 0.0f, targetPoint.z);

        // Rotate to the target point
        head.transform.forward = Vector3.Lerp(head.transform.forward, targetPoint.normalized, rotateSpeed * Time.deltaTime);
    }

    void Shoot()
    {
        // Reset the timer.
        timer = 0f;
        GameObject currentBullet = Instantiate(bullets, transform.position, transform.rotation);
        // The clone copies the source's active state, so it is activated explicitly.
        currentBullet.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            startShoot = false;
            anim.SetTrigger("Idle");
        }
    }
}
