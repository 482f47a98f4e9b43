using UnityEngine;

/// <summary>
/// Weighs a zombie's urge to attack the player against the escorted victim. While positive, each
/// value decays by its own rate every frame, and isTargetVictim picks the larger one.
/// </summary>
public class S1ZombieHatred : MonoBehaviour
{
    public float victimHatred;
    public float victimHatredDownRate;
    public float playerHatred;
    public float playerHatredDownRate;
    public bool isTargetVictim;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (playerHatred > 0)
        {
            playerHatred -= playerHatredDownRate;
        }
        if (victimHatred > 0)
        {
            victimHatred -= victimHatredDownRate;
        }

        // Ties go to the victim, so with both values at 0 isTargetVictim is true.
        if(playerHatred > victimHatred)
        {
            isTargetVictim = false;
        }
        else
        {
            isTargetVictim = true;
        }
    }

    public void AddPlayerHatred(float delt)
    {
        playerHatred += delt;
    }

    public void AddVictimHatred(float delt)
    {
        victimHatred += delt;
    }
}
