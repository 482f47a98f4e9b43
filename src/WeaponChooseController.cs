/*
 * Tracks which weapon the player has out (0 pistol, 1 rifle, 2 shotgun) and keeps only that
 * weapon's object active, with its icon shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponChooseController : MonoBehaviour
{
    public GameObject gun;
    public GameObject AutoRifle;
    public GameObject ShotGun;

    /*
     *0 - gun
     *1 - AutoRifle
     *2- ShotGun
     */
    public int currentWeapon;
    public Image weaponIcon;
    public Sprite pistolIcon;
    public Sprite shotgunIcon;
    public Sprite rifleIcon;

    void Awake()
    {
        // Awake shows only the pistol object but leaves currentWeapon and weaponIcon as set in the
        // Inspector.
        gun.SetActive(true);
        AutoRifle.SetActive(false);
        ShotGun.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Change weapons
    public void changeToAutoRifle()
    {
        // Each change method turns off the other weapon objects so only one is active. It also
        // updates currentWeapon, which WeaponBoxController reads.
        gun.SetActive(false);
        AutoRifle.SetActive(true);
        ShotGun.SetActive(false);
        currentWeapon = 1;
        weaponIcon.sprite = rifleIcon;
    }

    public void changeToShotGun()
    {
        gun.SetActive(false);
        AutoRifle.SetActive(false);
        ShotGun.SetActive(true);
        currentWeapon = 2;
        weaponIcon.sprite = shotgunIcon;
    }
}
