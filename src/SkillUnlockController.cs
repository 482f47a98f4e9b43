/*
 * Expires unlocked skills. On start, if the stored day of year differs from today, it clears the
 * selection and all four unlock flags. Each frame it then compares the current minute of day with
 * each skill's unlock minute saved by ADButton. Any skill unlocked more than 30 minutes earlier is
 * relocked, and the selection is cleared if that skill was chosen.
 */
using UnityEngine;
using System;

public class SkillUnlockController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DateTime today = DateTime.Now;
        if (today.DayOfYear != PlayerPrefs.GetInt("Date"))
        {
            PlayerPrefs.SetInt("Date", today.DayOfYear);

            PlayerPrefs.SetInt("Skill", 0);
            PlayerPrefs.SetInt("Skill1", 0);
            PlayerPrefs.SetInt("Skill2", 0);
            PlayerPrefs.SetInt("Skill3", 0);
            PlayerPrefs.SetInt("Skill4", 0);
        }

        // These prints only write values to the console.
        print(DateTime.Now.DayOfYear);
        print(DateTime.Now.Hour);
        
        double  TotalSeconds = DateTime.Now.TimeOfDay.TotalSeconds;

        print(PlayerPrefs.GetInt("Skill"));
        print(PlayerPrefs.GetString("SecondSkill1"));

        print(DateTime.Now.TimeOfDay.TotalSeconds);
    }

    // Update is called once per frame
    void Update()
    {
        int currentTime = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalMinutes);

        int startTime1 = PlayerPrefs.GetInt("MinSkill1");
        int startTime2 = PlayerPrefs.GetInt("MinSkill2");
        int startTime3 = PlayerPrefs.GetInt("MinSkill3");
        int startTime4 = PlayerPrefs.GetInt("MinSkill4");

        // Example: unlocked at minute 600, the skill is still unlocked at 630 and relocked from
        // 631. A key that was never set reads as 0, so from minute 31 onward a skill with no
        // stored time is relocked.
        if(currentTime - startTime1 > 30)
        {
            PlayerPrefs.SetInt("Skill1", 0);
            if(PlayerPrefs.GetInt("Skill") == 1)
            {
                PlayerPrefs.SetInt("Skill", 0);
            }
        }

        if (currentTime - startTime2 > 30)
        {
            PlayerPrefs.SetInt("Skill2", 0);
            if (PlayerPrefs.GetInt("Skill") == 2)
            {
                PlayerPrefs.SetInt("Skill", 0);
            }
        }

        if (currentTime - startTime3 > 30)
        {
            PlayerPrefs.SetInt("Skill3", 0);
            if (PlayerPrefs.GetInt("Skill") == 3)
            {
                PlayerPrefs.SetInt("Skill", 0);
            }
        }

        if (currentTime - startTime4 > 30)
        {
            PlayerPrefs.SetInt("Skill4", 0);
            if (PlayerPrefs.GetInt("Skill") == 4)
            {
                PlayerPrefs.SetInt("Skill", 0);
            }
        }
    }
}
