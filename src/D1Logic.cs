using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First level: two spawners release zombie pairs in one-minute waves for 180 seconds, then the
/// boss appears; killing it completes the level and awards stars.
/// </summary>
public class D1Logic : MonoBehaviour
{
    public GameObject zombie;
    public Transform z1;
    public Transform z2;
    public int zombieNumber = 8;
    public GameObject boss;
    public GameObject completeMenu;
    public Text timeKeeper;
    public WeaponChooseController weaponManager;
    public Image star2;
    public Image star3;
    public GameObject taskMenu;
    float timerS;
    bool flagS;

    bool changeGun;
    bool getHurt;

    ZombieHealth bossHealth;
    PlayerHealth playerHealth;
    float timer;
    float timerForZombie;
    float timerForSingle;
    int n;
    bool bossFlag;

    // Start is called before the first frame update
    void Start()
    {
        // start with no bad
        changeGun = false;
        getHurt = false;
        bossHealth = boss.GetComponent<ZombieHealth>();
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        timeKeeper.text = "Time Left: 00:00";
        bossFlag = false;
        

        //mission:has not display
        timerS = 0;
        flagS = false;
    }

    // Update is called once per frame
    void Update()
    {   // condition to display the mission:display once
        // Mission panel opens once, about 0.6 seconds in, and pauses the game with timeScale 0.
        if (timerS < 1)
        {
            timerS += Time.deltaTime;
        }
        if (timerS > 0.6f && flagS == false)
        {
            DisplayMission();
            flagS = true;
        }

        if(playerHealth.currentHealth > 0) // while the player is ok
        {
            timer += Time.deltaTime;
            timerForZombie += Time.deltaTime;
            timerForSingle += Time.deltaTime;
            zombieState();
            // Countdown from 180; for example timer 75.4 gives 104 seconds left, shown as 01:44.
            if(timer>0 && timer <= 180) 
            {
                //keep the display for time to kill the boss
                int time = (int)(180 - timer);
                int min = time / 60;
                int sec = time % 60;
                if(sec < 10)
                {
                    timeKeeper.text = "Time Left: " +"0"+min.ToString()+ ":0"+ sec.ToString();
                }
                else
                {
                    timeKeeper.text = "Time Left: " + "0"+min.ToString() + ":" + sec.ToString();
                }

                // every minute the zombie wave starts again
                if (timerForZombie > 60)
                {
                    n = 0;
                    timerForZombie = 0;
                    zombieState();
                }
            }
            
            // after 180s, generate the boss
            if (timer > 181 &&  bossFlag==false)
            {
                timeKeeper.text = "Time Left: 00:00";
                bossFlag = true;
                bossState();
            }
            // onece boss dead, complete mission
            CompleteState();
        }

        
    }

    void zombieState()
    {
        // At most one pair every 1.5 seconds, zombieNumber pairs per wave, so 8 gives 16 zombies.
        if ((n<zombieNumber )&& timerForSingle > 1.5f)
        {
            print("生成僵尸");
            timerForSingle = 0;
            Instantiate(zombie, z1.position, z1.rotation).SetActive(true);
            Instantiate(zombie, z2.position, z2.rotation).SetActive(true);
            n++;
        }

    }

    void bossState()
    {
        boss.SetActive(true);
    }


    void DisplayMission()
    {
        taskMenu.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Runs every frame; getHurt and changeGun only ever latch true, so one hit or weapon switch
    /// loses that star for the level.
    /// </summary>
    void CompleteState()
    { 
        //bad things add
        if (playerHealth.currentHealth < playerHealth.startingHealth)
        {
            getHurt = true;
        }
        
        if (weaponManager.currentWeapon != 0)
        {
            changeGun = true;
        }
        
        // once boss dead, display the completed menu
        if (bossHealth.currentHealth <= 0) {
            completeMenu.SetActive(true);
            
            // marked by stars
            if(!changeGun)
            {
                star2.color = new Color(247 / 255f, 1, 114/255f, 1);
            }
            if(!getHurt)
            {
                star3.color = new Color(247 / 255f, 1, 114 / 255f, 1);
            }
            // Pausing does not stop Update, so this block and SaveData repeat each frame after the
            // boss dies.
            Time.timeScale = 0;
            // save stars
            if (getHurt==true && changeGun == true) SaveData(1);
            if (getHurt == true && changeGun == false) SaveData(2);
            if (getHurt == false && changeGun == true) SaveData(2);
            if (getHurt == false && changeGun == false) SaveData(3);


        }
    }

    void SaveData(int star)
    {
        // GetInt returns 0 for a missing key, so the first finish always saves.
        int num_stars = PlayerPrefs.GetInt("StarD1");
        //save the number of stars if the number of stars are greater than the last record for this mission
        if(star > num_stars)
        {
            PlayerPrefs.SetInt("StarD1", star);
        }
        //开放第二关
        PlayerPrefs.SetInt("OpenD2", 1);
    }
}
