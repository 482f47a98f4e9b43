using UnityEngine;
using UnityEngine.SceneManagement;

public class OfflineButton : MonoBehaviour
{
	public string sceneName;

	private AudioSource audioClick;

	// Use this for initialization
	void Start () 
	{
		audioClick = GetComponent <AudioSource>();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Loads at once; the click sound fetched in Start is never played here.
	/// </summary>
	public void Click()
	{
		SceneManager.LoadScene (sceneName);
		
	}
}
