/*
 * A spinning pickup that applies one of three effects when the player leaves its trigger, chosen
 * by skillType: 1 heals 50, 2 sets the player's speed for speedboostTime, and 3 sets defence for
 * defenceBoostTime. Start finds the player, its health and movement components, the shared item
 * text, and the player's effect particles by child name. Each effect coroutine hides the item by
 * scaling it to zero, shows its particle and text, waits, undoes its change and destroys the item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LootItem : MonoBehaviour
{
    public float stayTime;
    private PlayerHealth playerHealth;
    private MovementController playerMovement;
    private float originalSpeed;


    public float soldierSpeedBoost;
    public float speedboostTime;

    public int healAmount;

    private int originalDefence;
    public int tankDefenceBoost;
    public float defenceBoostTime;

    public int skillType;
    private GameObject speedBoostParticle;
    private GameObject healParticle;
    private GameObject defenceParticle;

    public GameObject itemTextObject;
    public Text itemText;

    

    private GameObject player;

    // Use this for initialization
    void Start()
    {
        // This overrides any inspector value with 90 seconds.
        stayTime = 90f;
        playerHealth = FindObjectOfType<PlayerHealth>();
        playerMovement = FindObjectOfType<MovementController>();
        // The lookup is by object name, not tag, so the player must be named exactly Player.
        player  = GameObject.Find("Player");
        Transform playerTrans = player.GetComponent<Transform>();
        itemTextObject = GameObject.Find("Item Text");
        itemText = itemTextObject.GetComponent<Text>();

        // Only direct children of the player are searched. A missing particle leaves its field
        // null, and the matching effect fails on it.
        foreach (Transform child in playerTrans)
        {
            if (child.name == "SpeedBoostParticle")
            {
                speedBoostParticle = child.gameObject;
            }
            if (child.name == "HealParticle")
            {
                healParticle = child.gameObject;
            }
            if (child.name == "DefenceParticle")
            {
                defenceParticle = child.gameObject;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, 100f * Time.deltaTime);
        // Called every frame with the same delay.
        Destroy(gameObject, stayTime);
    }

    IEnumerator healEffect(){
        // The item is scaled rather than destroyed so that the coroutine running on it can finish
        // its wait.
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        playerHealth.increaseHealth(50);
        playerHealth.healthSlider.value = playerHealth.currentHealth;
        healParticle.SetActive(true);
        itemText.text = "HP+50";
        yield return new WaitForSeconds(2f);
        healParticle.SetActive(false);
        itemText.text = string.Empty;
        Destroy(gameObject);
    }

    IEnumerator speedboost()
    {
        // While a boost already runs (its particle is on), the speed is the boosted one: that
        // boost keeps the baseline and restores it.
        bool boosted = speedBoostParticle.activeSelf;
        // If speed is 6 and one boost is active at 10, a second pickup sees the particle on and
        // keeps no baseline. The first boost then sets 6 back when its time is up.
        if (!boosted) originalSpeed = playerMovement.getSpeed();
        speedBoostParticle.SetActive(true);
        itemText.text = "Speed Boost";
        playerMovement.setSpeed(soldierSpeedBoost);
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(speedboostTime);
        if (!boosted) playerMovement.setSpeed(originalSpeed);
        speedBoostParticle.SetActive(false);
        itemText.text = string.Empty;
        Destroy(gameObject);
    }

    IEnumerator defenceboost()
    {
        bool boosted = defenceParticle.activeSelf;
        // The same baseline rule as speedboost applies to defence: only a pickup made with no
        // defence boost active saves and later restores the value.
        if (!boosted) originalDefence = playerHealth.getDefence();
        playerHealth.setDefence(tankDefenceBoost);
        gameObject.transform.localScale = new Vector3(0, 0, 0);
        defenceParticle.SetActive(true);
        itemText.text = "Defence Boost";
        yield return new WaitForSeconds(defenceBoostTime);
        if (!boosted) playerHealth.setDefence(originalDefence);
        defenceParticle.SetActive(false);
        itemText.text = string.Empty;
        Destroy(gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            // Any other skillType does nothing, and the item stays until stayTime runs out.
            if (skillType == 1)
            {
                StartCoroutine(healEffect());

            }
            else if (skillType == 2)
            {
                StartCoroutine(speedboost());
            }
            else if (skillType == 3)
            {
                StartCoroutine(defenceboost());
            }
        }
        else
        {
            Debug.Log("not player");
        }
    }
}
