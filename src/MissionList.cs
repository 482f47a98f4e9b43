using UnityEngine;

public class MissionList : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void click()
	{
		// Resumes time since the mission list may be shown while paused.
		Time.timeScale = 1f;
		gameObject.SetActive (false);
	}
}
