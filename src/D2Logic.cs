/*
 * Scores the second level. While the car has departed and its agent is enabled, it shows the
 * remaining route distance each frame. Once the final checkpoint is both cleared and reached, it
 * shows the completion menu, freezes time and grades the run. Star 2 lights if no weapon other
 * than 0 is selected, and star 3 lights if the car kept full health. The saved count is 1, plus
 * one for each of those two conditions.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class D2Logic : MonoBehaviour
{
    public GameObject car;
    public GameObject DistBoard;
    public GameObject FinalDestination;
    public GameObject completeMenu;
    public WeaponChooseController weaponManager;
    public Image star2;
    public Image star3;

    private float distance;
    bool changeGun;
    bool carGetHurt;
    private CarHealth carHealth;
    // Start is called before the first frame update
    void Start()
    {
        carGetHurt = false;
        changeGun = false;
        carHealth = car.GetComponent<CarHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        // CarHealth.Death disables the agent, so after the car dies the text keeps its last value.
        if (car.GetComponent<CarRun>().isDepartured == true && car.GetComponent<NavMeshAgent>().enabled == true)
        {
            distance = car.GetComponent<CarRun>().remainDistance();
            DistBoard.GetComponent<Text>().text = "Distance: " + distance.ToString("0.00");
        }

        // Update keeps running at a time scale of 0, so once this holds, CompleteState repeats
        // every frame. SaveData only ever raises the stored value.
        if (FinalDestination.GetComponent<PathChain>().isCleared == true && FinalDestination.GetComponent<PathChain>().isReached == true)
        {
            CompleteState();
        }
    }

    public void CompleteState()
    {   // there is bad thing add
        
        // The weapon is checked only here, so this flag reflects the weapon selected when
        // completion is reached.
        if (weaponManager.currentWeapon != 0)
        {
            changeGun = true;
        }
        

        // Any damage at all leaves currentHealth below startingHealth and costs the star.
        if (carHealth.currentHealth < carHealth.startingHealth)
        {
            carGetHurt = true;
        }

        completeMenu.SetActive(true);

        // mark by stars
        //change color
        if (!changeGun)
        {
            star2.color = new Color(247 / 255f, 1, 114 / 255f, 1);
        }
        if (!carGetHurt)
        {
            star3.color = new Color(247 / 255f, 1, 114 / 255f, 1);
        }
        Time.timeScale = 0;
        // save the record 
        if (carGetHurt == true && changeGun == true) SaveData(1);
        if (carGetHurt == true && changeGun == false) SaveData(2);
        if (carGetHurt == false && changeGun == true) SaveData(2);
        if (carGetHurt == false && changeGun == false) SaveData(3);

    }

    void SaveData(int star)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first completion always stores
        // its stars.
        int num_stars = PlayerPrefs.GetInt("StarD2");
        // the new star is greater the save it
        if (star > num_stars)
        {
            PlayerPrefs.SetInt("StarD2", star);
        }
        // The next level is unlocked whatever the star count.
        PlayerPrefs.SetInt("OpenD3", 1);

    }
}
