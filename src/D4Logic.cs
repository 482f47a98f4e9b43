/*
 * Drives a boss level. About 0.6 seconds after start it shows the task panel and pauses time. Each
 * frame it then latches whether the player has lost health or switched away from weapon 0. When
 * the boss's health reaches zero, it shows the completion menu, colours the earned stars, freezes
 * time and saves the best rating, which also unlocks OpenS1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class D4Logic : MonoBehaviour
{
    public GameObject boss;
    public GameObject completeMenu;
    public Image star2;
    public Image star3;
    public WeaponChooseController weaponManager;
    public GameObject taskMenu;

    private bool changeGun;
    private bool getHurt;

    private ZombieBossHealth bossHealth;
    private PlayerHealth playerHealth;
    
    private float timer;
    private bool flag;

    // Start is called before the first frame update
    void Start()
    {
        changeGun = false;
        getHurt = false;
        bossHealth = boss.GetComponent<ZombieBossHealth>();
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();

        timer = 0;
        flag = false;
    }

    // Update is called once per frame
    void Update()
    {
        // timer stops growing once it passes 1. The panel opens on the first frame after 0.6 s,
        // and flag stops it from opening again.
        if(timer < 1)
        {
            timer += Time.deltaTime;
        }
        if(timer > 0.6f && !flag)
        {
            DisplayMission();
            flag = true;
        }

        CompleteState();
    }

    void DisplayMission()
    {
        taskMenu.SetActive(true);
        Time.timeScale = 0;
    }

    void CompleteState()
    {
        // Both flags are sticky. Taking any damage, or holding another weapon on any frame before
        // the boss dies, costs the matching star even if the player later heals or switches back.
        if(playerHealth.currentHealth < playerHealth.startingHealth)
        {
            getHurt = true;
        }

        if(weaponManager.currentWeapon != 0)
        {
            changeGun = true;
        }

        if (bossHealth.currentHealth <= 0)
        {
            completeMenu.SetActive(true);

            if (!changeGun)
            {
                star2.color = new Color(247.0f/255.0f, 1, 114.0f / 255.0f, 1);
            }

            if (!getHurt)
            {
                star3.color = new Color(247.0f / 255.0f, 1, 114.0f / 255.0f, 1);
            }

            Time.timeScale = 0;

            // The rating is 3 with neither flag set, 2 with one, and 1 with both.
            if (getHurt && changeGun)
            {
                SaveData(1);
            }

            if (getHurt && !changeGun)
            {
                SaveData(2);
            }

            if (!getHurt && changeGun)
            {
                SaveData(2);
            }

            if (!getHurt && !changeGun)
            {
                SaveData(3);
            }

            return;
        }
    }

    void SaveData(int star)
    {
        // Only raises the stored rating. A key that was never set reads as 0.
        int temp = PlayerPrefs.GetInt("StarD4");
        if(star > temp)
        {
            PlayerPrefs.SetInt("StarD4", star);
        }
        PlayerPrefs.SetInt("OpenS1", 1);
    }
}
