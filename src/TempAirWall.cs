using UnityEngine;

public class TempAirWall : MonoBehaviour
{
    public GameObject checkPoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Disappears once its checkpoint is both reached and cleared, opening the way forward.
        if (checkPoint.GetComponent<PathChain>().isCleared == true && checkPoint.GetComponent<PathChain>().isReached == true)
        {
            gameObject.SetActive(false);
        }
    }
}
