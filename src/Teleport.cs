/*
 * Moves a Player-tagged object that enters this trigger to the position of one of up to five
 * destination objects, chosen at random.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public int numOfDests;
    public GameObject dest1;
    public GameObject dest2;
    public GameObject dest3;
    public GameObject dest4;
    public GameObject dest5;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Integer Random.Range excludes its maximum, so numOfDests = 3 gives 0, 1 or 2, which
            // means dest1 to dest3.
            int i = Random.Range(0, numOfDests);
            switch (i)
            {
                case 0:
                    other.gameObject.transform.position = dest1.transform.position;
                    break;
                case 1:
                    other.gameObject.transform.position = dest2.transform.position;
                    break;
                case 2:
                    other.gameObject.transform.position = dest3.transform.position;
                    break;
                case 3:
                    other.gameObject.transform.position = dest4.transform.position;
                    break;
                case 4:
                    other.gameObject.transform.position = dest5.transform.position;
                    break;
                // Any i of 5 or more, possible when numOfDests is above 5, sends the player to
                // dest1, which makes dest1 more likely.
                default:
                    other.gameObject.transform.position = dest1.transform.position;
                    break;

            }
        }
    }
}
