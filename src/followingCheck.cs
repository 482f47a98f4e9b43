using UnityEngine;

/// <summary>
/// Sits on the player. isFollowed is true while followed holds the victim walking with the player;
/// S1Portal clears both.
/// </summary>
public class followingCheck : MonoBehaviour
{
    public bool isFollowed;
    public GameObject followed;

    // Start is called before the first frame update
    void Start()
    {
        isFollowed = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
