using UnityEngine;

public class OpenLevel : MonoBehaviour {

	public string levelName;
	public Loading myLoading;
	public GameObject loadingBgd;
	public GameObject loadingSlider;
	public bool canOpen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click()
	{
		// Stays disabled until GetStars finds the level unlocked.
		if(canOpen)
		{
			loadingBgd.SetActive(true);
			loadingSlider.SetActive(true);
			// The loading screen is shown first so the progress bar is visible while loading.
			myLoading.startLoading(levelName);
		}
	}
}
