using UnityEngine;

using UnityEngine.SceneManagement;

public class S1MissionTrigger : MonoBehaviour
{
    public GameObject victimCount;
    public GameObject mission;
    public GameObject startPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Every player entry pauses the game, shows the mission and victim counter, and hides the
    /// start point.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Time.timeScale = 0;
            mission.SetActive(true);
            victimCount.SetActive(true);
            startPoint.SetActive(false);
        }
    }
}
