/*
 * When clicked, freezes game time and opens the pause menu, and on about half of clicks also shows
 * a video ad. The ad service is initialised in Start when the platform supports it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PauseButton : MonoBehaviour
{
	public GameObject menu;
	// Use this for initialization
	void Start ()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, true);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Click()
	{
		Time.timeScale = 0f;
		menu.SetActive(true);
        ShowAd();
	}

    //for unity ads
    string gameId = "YOUR_GAME_ID";
    public string placementId = "video";

    void ShowAd()
    {
        // Random.value lies in 0..1, so a value above 0.5 gives roughly even odds.
        if (Random.value > 0.5f)
        {
            ShowOptions show = new ShowOptions();
            Advertisement.Show(placementId, show);
        }
        
    }
}
