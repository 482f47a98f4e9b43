using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeButton : MonoBehaviour
{
	public string homeScene = "LevelChose";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click()
	{
		// Clears any pause before leaving so the next scene does not start frozen.
		Time.timeScale = 1f;
		SceneManager.LoadScene(homeScene);
	}
}
