/*
 * Animates a counter label. addCount raises the number, enlarges the text to BiggestScale and arms
 * a white/yellow flicker; Update then shrinks the text back and plays the flicker over roughly
 * flickerDuration seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Count : MonoBehaviour
{
    public Vector3 BiggestScale = new Vector3(10f, 10f, 10f);
    public int flickerTimes;
    public float flickerDuration;

    private Vector3 originalScale;
    private int remainFlicker;
    private int count;
    private float perFlicker;
    private Vector3 perScaleChange;
    private float timer;

    // Use this for initialization
    void Start()
    {
        count = 0;
        timer = 0;
        originalScale = gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (remainFlicker > 0)
        {
            if (timer > perFlicker)
            {
                if (GetComponent<Text>().color == Color.white)
                    GetComponent<Text>().color = Color.yellow;
                else
                {
                    GetComponent<Text>().color = Color.white;
                    // A flicker is counted only when the colour returns to white, so each flicker
                    // is one yellow phase plus one white phase.
                    remainFlicker--;
                }
                timer = 0;
            }

            timer += Time.deltaTime;
        }
        else
        {
            timer = 0;
        }

        // Only x is compared. Once x reaches or passes the original size, the scale snaps back
        // exactly.
        if (gameObject.transform.localScale.x > originalScale.x)
        {
            gameObject.transform.localScale -= perScaleChange;
        }
        else
        {
            gameObject.transform.localScale = originalScale;
        }
    }

    public void addCount()
    {
        count++;
        GetComponent<Text>().text = "* " + count;
        // Each flicker has two colour phases; e.g. flickerDuration 1.2 with flickerTimes 3 gives
        // 0.2 s per phase.
        perFlicker = flickerDuration / (flickerTimes * 2);
        // Spreads the shrink over the number of frames implied by the current frame time. For
        // example, 1 s at 0.02 s per frame is 50 frames, so a scale going from 10 down to 1 drops
        // 0.18 per frame.
        perScaleChange = (BiggestScale - originalScale) / (flickerDuration / Time.deltaTime);
        remainFlicker = flickerTimes;
        gameObject.transform.localScale = BiggestScale;
    }

    public int getCount()
    {
        return count;
    }
}
