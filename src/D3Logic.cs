/*
 * Runs a colour-sequence puzzle and grades the level at the end. Each call to updateSequence
 * passes a colour number. A number matching the expected next one (0 to 5) hides the picked object
 * and advances. A full run of six resets the sequence, increments a Count and plays a second
 * sound. A wrong pick plays an error sound, calls sendZombie on the sender, starts a camera shake
 * and re-shows everything hidden in the current run. CompleteState rates the level from any wrong
 * pick and any weapon change, freezes time and saves the best rating.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class D3Logic : MonoBehaviour
{
    public GameObject magicCount;
    
    private int nextNumber;
    /// <summary>
    /// Holds the parent objects hidden during the current run, indexed by colour number, so a wrong
    /// pick can re-enable exactly the first nextNumber entries.
    /// </summary>
    private GameObject[] tempList;

    private int magicTools;

    private Camera camera;
    private float shakeDecay;
    private float shakeIntensity;
    private Vector3 originPosition;
    private Quaternion originRotation;

    private bool wrongGuess;
    private bool changeGun;

    public WeaponChooseController weaponManager;
    public GameObject completeMenu;
    public Image star2;
    public Image star3;

    public GameObject magicSound;
    private AudioSource correctSound_1;
    private AudioSource correctSound_2;
    private AudioSource wrongSound;

    // Start is called before the first frame update
    void Start()
    {
        nextNumber = 0;
        magicTools = 0;
        tempList = new GameObject[6];
        camera = Camera.main;

        wrongGuess = false;
        changeGun = false;

        // Expects magicSound to carry at least three AudioSources, in order: step sound,
        // completed-run sound, wrong-pick sound.
        correctSound_1 = magicSound.GetComponents<AudioSource>()[0];
        correctSound_2 = magicSound.GetComponents<AudioSource>()[1];
        wrongSound = magicSound.GetComponents<AudioSource>()[2];
    }

    // Update is called once per frame
    void Update()
    {
        // The shake lasts while intensity is positive. With the values from cameraShake, 0.02
        // drops by 0.001 per frame, so it lasts about 20 frames.
        if (shakeIntensity > 0)
        {
            originPosition = camera.transform.position;
            originRotation = camera.transform.rotation;

            camera.transform.position = originPosition + Random.insideUnitSphere * shakeIntensity;
            camera.transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shakeIntensity, shakeIntensity) * .2f,
                originRotation.y + Random.Range(-shakeIntensity, shakeIntensity) * .2f,
                originRotation.z + Random.Range(-shakeIntensity, shakeIntensity) * .2f,
                originRotation.w + Random.Range(-shakeIntensity, shakeIntensity) * .2f);

            shakeIntensity -= shakeDecay;
        }
    }

    public void updateSequence(GameObject fromParent, GameObject from, int colorNumber)
    {
        if (colorNumber == nextNumber)
        {
            tempList[nextNumber] = fromParent;
            fromParent.SetActive(false);
            nextNumber++;

            if (nextNumber == 6)
            {
                nextNumber = 0;
                magicTools++;

                magicCount.GetComponentInChildren<Count>().addCount();
                correctSound_2.Play();
            }
            else
            {
                correctSound_1.Play();
            }
        }
        else
        {
            // Nothing resets this during the level, so a single wrong pick costs the third star.
            wrongGuess = true;
            wrongSound.Play();
            from.GetComponent<RecordSequence>().sendZombie();
            cameraShake();
            for (int i = 0; i < nextNumber; i++)
            {
                tempList[i].SetActive(true);
            }
            nextNumber = 0;
        }
    }

    private void cameraShake()
    {
        shakeIntensity = 0.02f;
        shakeDecay = 0.001f;
    }

    public void CompleteState()
    {
        // Only the weapon held at completion is checked: any index other than 0 costs the second
        // star.
        if (weaponManager.currentWeapon != 0)
        {
            changeGun = true;
        }
        completeMenu.SetActive(true);

        if (!changeGun)
        {
            star2.color = new Color(247.0f / 255.0f, 1, 114.0f / 255.0f, 1);
        }

        if (!wrongGuess)
        {
            star3.color = new Color(247.0f / 255.0f, 1, 114.0f / 255.0f, 1);
        }

        Time.timeScale = 0;

        // The four branches give 3 stars with no wrong pick and no weapon change, 2 with one of
        // them, and 1 with both.
        if (wrongGuess && changeGun)
        {
            SaveData(1);
        }

        if (wrongGuess && !changeGun)
        {
            SaveData(2);
        }

        if (!wrongGuess && changeGun)
        {
            SaveData(2);
        }

        if (!wrongGuess && !changeGun)
        {
            SaveData(3);
        }
    }

    void SaveData(int star)
    {
        // Keeps the best result, so a stored 3 is not lowered by a later 2. A key that was never
        // set reads as 0.
        int temp = PlayerPrefs.GetInt("StarD3");
        if (star > temp)
        {
            PlayerPrefs.SetInt("StarD3", star);
        }
        // OpenD4 is set on completion whatever the rating.
        PlayerPrefs.SetInt("OpenD4", 1);
    }
}
