/*
 * Keeps one zombie at this spawn point. At start it instantiates the prefab as a child. Once that
 * child's health reaches zero, it destroys the child, waits more than rewakeTime seconds, then
 * spawns a replacement.
 */
using UnityEngine;

public class S1ZombiePoint : MonoBehaviour
{
    public float rewakeTime;
    public GameObject zombie;

    private bool hasChild;
    private GameObject child;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        hasChild = true;
        child = GameObject.Instantiate(zombie, this.transform.position, this.transform.rotation, this.transform);
        child.SetActive(true);
        timer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (hasChild)
        {
            // Reads ZombieHealth from the instance or its children, so the prefab must contain
            // one.
            if(child.GetComponentInChildren<ZombieHealth>().currentHealth <= 0)
            {
                hasChild = false;
                Object.Destroy(child, 0);
            }
        }
        else
        {
            timer += Time.deltaTime;

            if (timer > rewakeTime)
            {
                hasChild = true;
                child = GameObject.Instantiate(zombie, this.transform.position, this.transform.rotation, this.transform);
                child.SetActive(true);
                // Resetting the timer here makes the wait after the next death start from zero.
                timer = 0.0f;
            }
        }
    }
}
