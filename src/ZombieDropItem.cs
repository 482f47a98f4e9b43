/*
 * Spawns at most one potion when the zombie's health reaches zero. A gate roll taken once at Start
 * must be at most totalDropRate. After that, each frame a fresh roll picks a health, speed or
 * defence potion from cumulative bands built from the three rates.
 */
using System;
using UnityEngine;

public class ZombieDropItem : MonoBehaviour
{
    ZombieHealth zh;
	bool dropped;
	public GameObject healthPotion;
	public GameObject speedPotion;
	public GameObject defencePotion;
	public float healthRate;
	public float speedRate;
	public float defenceRate;
	float healthDropRate;
	float speedDropRate;
	float defenceDropRate;
	public float totalDropRate;
	float rateThreshold;
	float rand;
    // Start is called before the first frame update
    void Start()
    {
        zh = GetComponent<ZombieHealth>();
		dropped = false;
		// Rolled once, so whether this zombie can drop at all is fixed at spawn.
		rand = UnityEngine.Random.value;
		healthDropRate = healthRate;
		// Cumulative bounds: rates 0.2, 0.3 and 0.1 give 0.2, 0.5 and 0.6, so a roll of 0.35 picks
		// speed.
		speedDropRate = healthDropRate + speedRate;
		defenceDropRate = speedDropRate + defenceRate;
    }

    // Update is called once per frame
    void Update()
    {
        if (zh.currentHealth <= 0 && !dropped && rand <= totalDropRate && !dropped){
        	float rand2 = UnityEngine.Random.value;
        	if (rand2 <= healthDropRate){		//HealthDropRate
        		Instantiate(healthPotion,new Vector3(transform.position.x, transform.position.y+0.65f, transform.position.z), Quaternion.identity);
        		dropped = true;
        	}
        	else if (rand2 > healthDropRate && rand2 <= speedDropRate){		//SpeedDropRate
        		Instantiate(speedPotion,new Vector3(transform.position.x, transform.position.y+0.65f, transform.position.z), Quaternion.identity);
        		dropped = true;
        	}
        	else if (rand2 > speedDropRate && rand2 <= defenceDropRate){	//DefenceDropRate
        		Instantiate(defencePotion,new Vector3(transform.position.x, transform.position.y+0.65f, transform.position.z), Quaternion.identity);
        		dropped = true;
        	}
		}
    }
}
