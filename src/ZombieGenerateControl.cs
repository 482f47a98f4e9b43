/*
 * Spawns an active clone of a zombie template at this object's position every timeBetweenGenerate
 * seconds until the player's health reaches zero.
 */
using UnityEngine;

public class ZombieGenerateControl : MonoBehaviour {
    public GameObject zombie;
    public float timeBetweenGenerate = 1.5f;

    private PlayerHealth playerHealth;
    private float timer;

    void Awake() {
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        // The template is kept inactive so only the activated clones act.
        zombie.SetActive(false);
    }


    void Update () {
        timer += Time.deltaTime;
        if (timer >= timeBetweenGenerate && playerHealth.currentHealth > 0) {
            Generate();
        }
    }

    void Generate() {
        timer = 0;
        Instantiate(zombie, transform.position, transform.rotation).SetActive(true);
    }
}
