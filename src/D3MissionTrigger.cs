/*
 * Gates a level on filling a counter to three. On the player's first entry the trigger swaps the
 * stop walls and shows the rings and counter. While the counter is below 3, each entry pauses time
 * and shows the mission panel. Once it reaches 3, the next entry starts sinking rockToMove. After
 * the sink ends, Update hands over to D3Logic.CompleteState.
 */
using UnityEngine;

public class D3MissionTrigger : MonoBehaviour
{
    public GameObject stopWall_1;
    public GameObject stopWall_2;
    public GameObject mission;
    public GameObject magicRings;
    public GameObject magicCount;
    public GameObject gameStateControl;
    public GameObject rockToMove;
    public float sinkDistance;
    public float sinkTime;

    private bool isFirstTime;
    private bool isFinished;
    private bool isSinked;

    private float perSink;
    private float remainSink;
    
    // Start is called before the first frame update
    void Start()
    {
        isFirstTime = true;
        isFinished = false;
        isSinked = false;
        perSink = sinkDistance / sinkTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves perSink each frame, so sinkTime counts frames, not seconds. A distance of 3 with a
        // time of 60 moves 0.05 per frame for 60 frames.
        if (remainSink > 0)
        {
            isSinked = true;
            rockToMove.transform.Translate(0, - perSink, 0);
            remainSink -= perSink;
            return;
        }

        // isSinked is set during the sink and not cleared afterwards, so from then on
        // CompleteState is called on each frame.
        if (isSinked)
        {
            gameStateControl.GetComponent<D3Logic>().CompleteState();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (isFirstTime)
            {
                stopWall_1.SetActive(false);
                stopWall_2.SetActive(true);
                magicRings.SetActive(true);
                magicCount.SetActive(true);

                isFirstTime = false;
            }

            if (magicCount.GetComponentInChildren<Count>().getCount() < 3)
            {
                Time.timeScale = 0;
                mission.SetActive(true);
            }
            else
            {
                if (!isFinished)
                {
                    // Setting isFinished first means later entries cannot restart the sink.
                    isFinished = true;
                    perSink = sinkDistance / sinkTime;
                    remainSink = sinkDistance;
                    return;
                }
            }
        }
    }
}
