/*
 * In Awake, parents this object to the right-hand weapon bone of the Player-tagged object and
 * snaps it to that bone's position and rotation.
 */
using UnityEngine;

public class WeaponAttach : MonoBehaviour
{
    GameObject player;
    Transform weaponBone;

    //attach weapon to the bone
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // The path is relative to the player's root and must match the rig's hierarchy exactly.
        weaponBone = player.transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/bone_weapon_right");
        transform.SetParent(weaponBone);
        transform.position = weaponBone.position;
        transform.rotation = weaponBone.rotation;
    }

    // Update is called once per frame
    void Update()
    {
     
    }

}
