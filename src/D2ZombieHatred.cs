using UnityEngine;

/// <summary>
/// Chooses between player and car: car is targeted unless player hatred is above car hatred.
/// </summary>
public class D2ZombieHatred : MonoBehaviour
{
    public float carHatred;
    public float playerHatred;
    public float playerHatredDownRate;
    public bool isTargetCar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(playerHatred > 0)
        {
            // Decays per frame, not per second, so the decay rate depends on frame rate; it can
            // dip below zero by one step.
            playerHatred -= playerHatredDownRate;
        }
        if(playerHatred > carHatred)
        {
            isTargetCar = false;
        }
        else
        {
            isTargetCar = true;
        }
    }

    public void AddPlayerHatred(float delt)
    {
        playerHatred += delt;
    }
}
