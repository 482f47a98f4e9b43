/*
 * Shows a loading screen that counts a percentage up one step per frame while a scene loads in the
 * background. It may also show one video ad a few seconds after it starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Loading : MonoBehaviour
{

    public Slider loadingSlider;
    public Text percentText;
    public string loadedScene;

    public GameObject levelE;

    private float timer;
    private bool adFlag;

    //for unity ads
    string gameId = "YOUR_GAME_ID";
    public string placementId = "video";

    void Start()
    {
        adFlag = false;
        if (PlayerPrefs.GetInt("OpenE") == 1)
        {
            levelE.SetActive(true);
        }
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, true);
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        // adFlag makes this a one-time check. A Random.value above 0.4 means an ad is shown about
        // 60% of the time.
        if(timer > 3f && !adFlag)
        {
            adFlag = true;

            ShowOptions show = new ShowOptions();
            if (Random.value > 0.4f)
            {
                Advertisement.Show(placementId, show);
            }
        }

    }

    public void startLoading(string loadedScene)
    {
        StartCoroutine(loadScene(loadedScene));
    }

    IEnumerator loadScene(string loadedScene)
    {
        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync(loadedScene);
        // With activation held back, the reported progress stops at 0.9, so the first loop exits
        // there and the scene only switches at the very end.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {

            // For example, progress 0.45 gives 45, and the display then climbs 1 to 45 one frame
            // at a time instead of jumping.
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        // The last 10% is filled in by the same per-frame climb before activation is allowed.
        toProgress = 100;

        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }

    public void SetLoadingPercentage(int DisplayProgress)
    {
        // The slider is given whole percentages, so its range must be 0 to 100 for it to fill
        // exactly.
        loadingSlider.value = DisplayProgress;
        percentText.text = DisplayProgress.ToString() + "%";
    }
}
