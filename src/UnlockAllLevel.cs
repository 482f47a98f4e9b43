using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnlockAllLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the open flag of every level to 1, then loads LevelChose so its buttons read the new
    /// flags.
    /// </summary>
    public void Click()
    {
        PlayerPrefs.SetInt("OpenD1", 1);
        PlayerPrefs.SetInt("OpenD2", 1);
        PlayerPrefs.SetInt("OpenD3", 1);
        PlayerPrefs.SetInt("OpenD4", 1);

        PlayerPrefs.SetInt("OpenS1", 1);
        PlayerPrefs.SetInt("OpenS2", 1);
        PlayerPrefs.SetInt("OpenS3", 1);

        PlayerPrefs.SetInt("OpenE", 1);

        SceneManager.LoadScene("LevelChose");
    }
}
