using UnityEngine;

public class CloseButton : MonoBehaviour 
{
	public GameObject menu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Click()
	{
		// Resumes the game paused by PauseButton before hiding the menu.
		Time.timeScale = 1f;
		menu.SetActive(false);
	}
}
