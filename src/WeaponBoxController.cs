/*
 * Works as a weapon pickup that trades its weapon for the one the player holds. Awake shows the
 * box's model, weapon1 for 1 or weapon2 for 2. When the Player leaves the trigger and the box is
 * not empty, ChangeWeapon gives the player the box's weapon through WeaponChooseController. The
 * box then takes the player's old weapon, or becomes empty if the player had the pistol (0).
 */
using UnityEngine;

public class WeaponBoxController : MonoBehaviour
{
    public int currentWeapon = 1;
    public GameObject weapon1;
    public GameObject weapon2;
    WeaponChooseController weaponController;
    AudioSource changeAudio;

    void Awake()
    {
        weaponController = FindObjectOfType<WeaponChooseController>();
        changeAudio = GetComponent<AudioSource>();
        if (currentWeapon == 1)
        {
            weapon1.SetActive(true);
        }
        else if (currentWeapon == 2)
        {
            weapon2.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerExit(Collider other)
    {
        // An empty box (0) does nothing, so the pistol never goes into a box.
        if (other.CompareTag("Player")&&currentWeapon!=0)
        {
            ChangeWeapon();
        }
    }

    void ChangeWeapon()
    {
        // weaponNum is read once before any swap, so the later checks see the player's old weapon
        // and only one outer branch runs. For example, if the player holds 1 and the box holds 2,
        // the player gets the shotgun and the box becomes 1. Equal values such as 1 and 1 change
        // nothing but still play the sound.
        int weaponNum = weaponController.currentWeapon;
        if (weaponNum == 0)
        {
            if (currentWeapon == 1)
            {
                weaponController.changeToAutoRifle();
            }
            if (currentWeapon == 2)
            {
                weaponController.changeToShotGun();
            }
            ChangeToEmptyBox();
        }
        if (weaponNum == 1)
        {
            if (currentWeapon == 2)
            {
                weaponController.changeToShotGun();
            }
            ChangeToAutoRifle();
        }
        if (weaponNum == 2)
        {
            if (currentWeapon == 1)
            {
                weaponController.changeToAutoRifle();
            }
            ChangeToShotGun();
        }

        changeAudio.Play();
    }

    void ChangeToEmptyBox()
    {
        weapon1.SetActive(false);
        weapon2.SetActive(false);
        currentWeapon = 0;
    }

    void ChangeToAutoRifle()
    {
        weapon1.SetActive(true);
        weapon2.SetActive(false);
        currentWeapon = 1;
    }

    void ChangeToShotGun()
    {
        weapon1.SetActive(false);
        weapon2.SetActive(true);
        currentWeapon = 2;
    }
}
