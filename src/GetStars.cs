/*
 * Sets up a level-select entry from saved PlayerPrefs keyed by its label text. It lights the
 * earned stars and, if the level is unlocked, enables the OpenLevel click and brightens the icon
 * and text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetStars : MonoBehaviour {

	private Text uiText;
	private bool canOpen;
	private int starN;
	private string levelName;
	private Image icon;
	private Image[] stars;
	private OpenLevel thisOpenLevel;

	void Awake()
	{
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("OpenD1", 1);
		uiText = GetComponentInChildren <Text> ();
		levelName = uiText.text;
		// Missing keys read as 0, so an unplayed level shows no stars and stays locked.
		starN = PlayerPrefs.GetInt("Star"+levelName);
		canOpen = PlayerPrefs.GetInt("Open"+levelName) == 1?true:false;
		print (starN);
		stars = GetComponentsInChildren <Image>();
		icon = GetComponent <Image>();
		thisOpenLevel = GetComponent <OpenLevel>();
	}

	void Start()
	{
		for(int i = 1; i <= starN; i++)
		{
			// GetComponentsInChildren also returns this object's own Image, so the stars are read
			// from index 1 up to starN.
			stars[i].color = Color.white;
		}

		if(canOpen)
		{
			thisOpenLevel.canOpen = canOpen;
			icon.color  = Color.white;
			uiText.color = Color.white;
		}
	}

	void Update () {
	
	}
}
