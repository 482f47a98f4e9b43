using UnityEngine;

/// <summary>
/// A coloured trigger: touching it reports to the D3Logic on gameState, and sendZombie releases a
/// wave from zombiePoint.
/// </summary>
public class RecordSequence : MonoBehaviour
{
    public GameObject gameState;
    public GameObject zombie;
    public GameObject self;
    public GameObject parent;
    public Transform zombiePoint;
    // number represent which color is this
    // 0: red
    // 1: yellow
    // 2: blue
    public int colorNumber;
    private int zombieNumber;
    private float timerForSingle;

    // Start is called before the first frame update
    void Start()
    {
        zombieNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
       if (zombieNumber > 0) // send out several zombies
        {
            // send one zombie every 1.5 sec
            timerForSingle += Time.deltaTime;
            // Spawning needs more than 1.5 seconds on the timer, so 5 zombies take about 6 seconds
            // after the first.
            if (timerForSingle > 1.5f)
            {
                timerForSingle = 0f;
                GameObject newZombie = Instantiate(zombie, zombiePoint.position, zombiePoint.rotation);
                // A clone copies the source's active state, so it is switched on explicitly.
                newZombie.SetActive(true);
                zombieNumber--;

            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            gameState.GetComponent<D3Logic>().updateSequence(parent, self, colorNumber);

        }
    }

    public void sendZombie()
    {
        // This sets the count rather than adding to it, so a second call mid-wave restarts at 5.
        // Presetting the timer makes the first zombie appear on the next frame.
        zombieNumber = 5;
        timerForSingle = 1.5f;
    }
}
