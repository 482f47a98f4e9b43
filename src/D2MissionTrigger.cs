using UnityEngine;

public class D2MissionTrigger : MonoBehaviour
{
    public GameObject car;
    public GameObject startPoint;
    public GameObject mission;
    public GameObject carHealthUI;
    public GameObject distance;
    public GameObject tempAirWall;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Car run begin
    private void OnTriggerEnter(Collider other)
    {
        // Entering the start zone pauses the game behind the mission panel, starts the car, and
        // closes the zone off with the temporary wall.
        if(other.gameObject.CompareTag("Player"))
        {
            Time.timeScale = 0;
            mission.SetActive(true);
            carHealthUI.SetActive(true);
            distance.SetActive(true);
            tempAirWall.SetActive(true);
            car.GetComponent<CarRun>().departure();
            // Hiding the start point prevents a second departure.
            startPoint.SetActive(false);

        }
    }
}
