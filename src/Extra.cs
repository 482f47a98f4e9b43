/*
 * Shows the current wave out of 30. When the wave controller reports game over or the player's
 * health reaches zero, it pauses time, opens the result menu and awards stars by waves reached: 10
 * or more for one, 20 for two, 30 for three.
 */
using UnityEngine;
using UnityEngine.UI;

public class Extra : MonoBehaviour
{
    public Text waveNumber;
    public GameObject zombieWaveSpawner;
    public GameObject player;

    public GameObject winMenu;
    public Image star1;
    public Image star2;
    public Image star3;

    private ZombieWaveController controller;
    private PlayerHealth health;
        
    // Start is called before the first frame update
    void Start()
    {
        controller = zombieWaveSpawner.GetComponent<ZombieWaveController>();
        health = player.GetComponent<PlayerHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        waveNumber.GetComponent<Text>().text = "Wave: " + controller.waveNumber.ToString() + "/30";

        // Once this condition holds, the block runs on every frame. SaveData therefore repeats but
        // only writes when the value rises.
        if (controller.isGameOver || health.currentHealth <= 0)
        {
            Time.timeScale = 0;
            winMenu.SetActive(true);

            // The checks cascade. Wave 25 passes the first two, saving 1 and then 2, so the stored
            // best becomes 2.
            if (controller.waveNumber >= 10)
            {
                star1.color = new Color(247.0f / 255.0f, 1.0f, 114.0f / 255.0f, 1);
                SaveData(1);
            }

            if (controller.waveNumber >= 20)
            {
                star2.color = new Color(247.0f / 255.0f, 1.0f, 114.0f / 255.0f, 1);
                SaveData(2);
            }

            if (controller.waveNumber >= 30)
            {
                star3.color = new Color(247.0f / 255.0f, 1.0f, 114.0f / 255.0f, 1);
                SaveData(3);
            }
        }
    }

    void SaveData(int star)
    {
        // Only the best rating is stored. No level-unlock flag is written here.
        int temp = PlayerPrefs.GetInt("StarE");
        if (star > temp)
        {
            PlayerPrefs.SetInt("StarE", star);
        }
    }
}
