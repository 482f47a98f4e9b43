/*
 * Places the player's chosen skill object just above the player when it is cast. Awake loads the
 * skill number from the PlayerPrefs key "Skill", and setCurrentSkill can replace it.
 * castCurrentSkill then maps 1 to a stun trap, 2 to two illusion bots, 3 to a land mine and 4 to a
 * sentry. Stun traps and land mines stay in the scene, while coroutines remove the illusion bots
 * after 8 seconds and the sentry after 15.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkill : MonoBehaviour
{
    public GameObject stunTrap;
    public GameObject illusionBot;
    public GameObject landMine;
    public GameObject sentry;

    // speed boost
    private float originalSpeed;
    public float soldierSpeedBoost;
    public float speedboostTime;
    // heal
    public int healAmount;
    // defence boost
    private int originalDefence;
    public int tankDefenceBoost;
    public float defenceBoostTime;  // aoe

    // 1 is stun trap
    // 2 is illusion
    // 3 is landmine
    // 4 is sentry
    public int currentSkill;

    // Visual Effects
    private GameObject speedBoostParticle;
    private GameObject healParticle;
    private GameObject defenceParticle;


    
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved, and 0 matches no branch in
        // castCurrentSkill, so casting does nothing until a skill is set.
        currentSkill = PlayerPrefs.GetInt("Skill");
    }

    void Start()
    {
    }


    void Update()
    {
    }

    public void setCurrentSkill(int skill)
    {
        // this function will be called by the on click event
        // if user chooses another skill without using the previous one, then the previous one will be lost
        currentSkill = skill;
    }

    private void spawnStunTrap()
    {
        // Every spawn here uses the same point, 0.65 units above the player's pivot, with no
        // rotation.
        Instantiate(stunTrap, new Vector3(transform.position.x, transform.position.y+0.65f, transform.position.z), Quaternion.identity);
    }

    private void spawnLandMine()
    {
        Instantiate(landMine, new Vector3(transform.position.x, transform.position.y + 0.65f, transform.position.z), Quaternion.identity);
    }

    IEnumerator spawnIllusion()
    {
        // Both bots start at the same point.
        GameObject bot1 = Instantiate(illusionBot, new Vector3(transform.position.x, transform.position.y+0.65f, transform.position.z), Quaternion.identity);
        GameObject bot2 = Instantiate(illusionBot, new Vector3(transform.position.x, transform.position.y + 0.65f, transform.position.z), Quaternion.identity);
        // The wait runs on this component, so if it is disabled or destroyed within 8 seconds,
        // these bots are not removed here.
        yield return new WaitForSeconds(8f);
        Destroy(bot1);
        Destroy(bot2);
    }

    IEnumerator spawnSentry()
    {
        GameObject robot = Instantiate(sentry, new Vector3(transform.position.x, transform.position.y + 0.65f, transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(15f);
        Destroy(robot);
    }

    /// <summary>
    /// At most one branch matches. Each call spawns a new object, and no earlier spawn is removed.
    /// </summary>
    public void castCurrentSkill()
    {
        if (currentSkill == 1)
        {
            spawnStunTrap();
        }
        if (currentSkill == 2)
        {
            StartCoroutine(spawnIllusion());
        }
        if (currentSkill == 3)
        {
           spawnLandMine();
        }
        if (currentSkill == 4)
        {
            StartCoroutine(spawnSentry());
        }
    }
}
