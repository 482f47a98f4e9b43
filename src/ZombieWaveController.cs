using UnityEngine;

/// <summary>
/// Endless mode spawner: wave n sends n copies of the zombie template, one every
/// timeBetweenGenerate seconds. The next wave starts once no Enemy is left; after lastWave is
/// cleared the game is over.
/// </summary>
public class ZombieWaveController : MonoBehaviour
{
    public GameObject zombie;
    public float timeBetweenGenerate = 1.5f;
    public int lastWave = 30;

    public int waveNumber;
    public bool isGameOver;

    private int remainZombie;
    private float timer;

    void Awake()
    {
        // The template is kept inactive; each copy is activated after cloning.
        zombie.SetActive(false);
    }

    void Update()
    {
        if (isGameOver)
        {
            return;
        }

        if (remainZombie > 0)
        {
            timer += Time.deltaTime;
            if (timer >= timeBetweenGenerate)
            {
                timer = 0;
                Instantiate(zombie, transform.position, transform.rotation).SetActive(true);
                remainZombie--;
            }
        }
        else if (GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
        {
            // wave cleared
            if (waveNumber == lastWave)
            {
                isGameOver = true;
                return;
            }
            waveNumber++;
            remainZombie = waveNumber;
            // The first zombie of a wave comes on the next frame.
            timer = timeBetweenGenerate;
        }
    }
}
