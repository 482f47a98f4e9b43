/*
 * Drives a car with its NavMeshAgent along a linked chain of PathChain checkpoints. departure aims
 * at FirstDestination. While health is positive, Update marks each reached checkpoint and moves on
 * to its nextDestination. It holds at a mustClear checkpoint until that checkpoint's isCleared
 * turns true, and it stops at one flagged isFinal. remainDistance feeds D2Logic's distance
 * display.
 */
using UnityEngine;
using UnityEngine.AI;

public class CarRun : MonoBehaviour
{
    public GameObject FirstDestination;
    public GameObject showMoving;

    private CarHealth carHealth;
    private NavMeshAgent nav;
    private GameObject nextDestion;

    public bool isDepartured;

    private void Awake()
    {
        carHealth = GetComponent<CarHealth>();
        nav = GetComponent<NavMeshAgent>();
    }

    public void departure()
    {
        nextDestion = FirstDestination;
        // If the first checkpoint must be cleared and is not, no destination is set here. The car
        // waits until routing picks it up.
        if (!(nextDestion.GetComponent<PathChain>().mustClear == true && nextDestion.GetComponent<PathChain>().isCleared == false))
        {
            nav.SetDestination(nextDestion.transform.position);
        }
        showMoving.SetActive(true);
        isDepartured = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (carHealth.currentHealth > 0 && isDepartured == true)
        {
            // Arrival means a computed, complete path with the car within its stopping distance;
            // this decides when the next checkpoint is chosen.
            if (nav.pathStatus == NavMeshPathStatus.PathComplete && !nav.pathPending && nav.remainingDistance <= nav.stoppingDistance)
            {
                showMoving.SetActive(false);
                nextDestion.GetComponent<PathChain>().isReached = true;
                // This check is repeated every frame while the car is within stopping distance. As
                // a result, the car leaves a held checkpoint as soon as that checkpoint reports
                // cleared.
                if (!(nextDestion.GetComponent<PathChain>().mustClear == true && nextDestion.GetComponent<PathChain>().isCleared == false))
                {
                    if (nextDestion.GetComponent<PathChain>().isFinal == false)
                    {
                        nextDestion = nextDestion.GetComponent<PathChain>().nextDestination;
                        nav.SetDestination(nextDestion.transform.position);
                        showMoving.SetActive(true);
                    }
                }
            }
        }
    }

    public float remainDistance()
    {
        // Adds the agent's remaining path length to the straight-line length of the chain from the
        // current target to the final node. A remaining path of 4 and chain gaps of 10 and 5 give
        // 19.
        return nav.remainingDistance + nextDestion.GetComponent<PathChain>().GetRemainDistance();
    }
}
