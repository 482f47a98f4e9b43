using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can add to it without a reference. Awake resets it when this object
    /// loads.
    /// </summary>
    public static int score;        // The player's score.


    Text text;                      // Reference to the Text component.
	
	void Awake ()
    {
        // Set up the reference.
        text = GetComponent<Text>();
			
        // Reset the score.
        score = 0;
    }
	
	
	void Update ()
    {
        // Set the displayed text to be the word "Score" followed by the score value.
        text.text = "Score: " + score;
    }
}
