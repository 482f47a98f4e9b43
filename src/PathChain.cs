/*
 * One node of a checkpoint chain linked through nextDestination and ending at a node flagged
 * isFinal. A mustClear node updates isCleared every frame.
 */
using UnityEngine;

public class PathChain : MonoBehaviour
{
    public GameObject nextDestination;
    public bool isFinal;
    public bool mustClear;
    public bool isCleared;
    public bool isReached;

    private float remainDistance;
    // Start is called before the first frame update
    void Start()
    {
        isCleared = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (mustClear == true)
        {
            // Cleared means no Enemy-tagged object exists anywhere in the scene, and the node can
            // become uncleared again.
            isCleared = GameObject.FindGameObjectsWithTag("Enemy").Length == 0;
        }
    }

    public float GetRemainDistance()
    {
        if (isFinal)
        {
            remainDistance = 0;
        }
        else
        {
            // Recursively sums the straight-line gaps to the final node, so gaps of 10 and 5 give
            // 15.
            remainDistance = Vector3.Distance(nextDestination.transform.position, transform.position) + nextDestination.GetComponent<PathChain>().GetRemainDistance();
        }
        return remainDistance;
    }
}
