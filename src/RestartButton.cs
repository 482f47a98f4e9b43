using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        // Loading a scene does not reset Time.timeScale, so it is set back to 1 first.
        Time.timeScale = 1;
        string sceneName = Application.loadedLevelName;
        SceneManager.LoadScene(sceneName);

    }
}
