/*
 * Grades a rescue level. Once the victim Count is exactly 3, CompleteState shows the menu, pauses
 * time and saves a rating of 1 to 3 stars. One star is lost for holding a weapon other than 0, and
 * another if VictimHurt was ever called.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class S1Logic : MonoBehaviour
{
    public WeaponChooseController weaponManager;
    public GameObject completeMenu;
    public Image star2;
    public Image star3;

    private bool changeGun;
    private bool victimHurt;

    public GameObject victimCount;

    // Start is called before the first frame update
    void Start()
    {
        victimHurt = false;
        changeGun = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so CompleteState keeps running while the count stays at 3.
        if(victimCount.GetComponent<Count>().getCount() == 3)
        {
            CompleteState();
        }
    }

    public void VictimHurt()
    {
        victimHurt = true;
    }

    public void CompleteState()
    {
        if (weaponManager.currentWeapon != 0)
        {
            changeGun = true;
        }
        completeMenu.SetActive(true);

        if (!changeGun)
        {
            star2.color = new Color(247.0f / 255.0f, 1, 114.0f / 255.0f, 1);
        }

        if (!victimHurt)
        {
            star3.color = new Color(247.0f / 255.0f, 1, 114.0f / 255.0f, 1);
        }

        Time.timeScale = 0;

        // The rating is 3 with neither penalty, 2 with one, and 1 with both.
        if (victimHurt && changeGun)
        {
            SaveData(1);
        }

        if (victimHurt && !changeGun)
        {
            SaveData(2);
        }

        if (!victimHurt && changeGun)
        {
            SaveData(2);
        }

        if (!victimHurt && !changeGun)
        {
            SaveData(3);
        }
    }

    void SaveData(int star)
    {
        int temp = PlayerPrefs.GetInt("StarS1");
        if (star > temp)
        {
            PlayerPrefs.SetInt("StarS1", star);
        }
        // OpenS2 is set on every completion, whatever the rating.
        PlayerPrefs.SetInt("OpenS2", 1);
    }
}
