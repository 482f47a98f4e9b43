/*
 * Mirrors the selected skill stored under PlayerPrefs "Skill" onto four objects, showing only the
 * one whose number (1 to 4) matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillChoose : MonoBehaviour
{
    public GameObject skill1;
    public GameObject skill2;
    public GameObject skill3;
    public GameObject skill4;

    private int skill;

    // Start is called before the first frame update
    void Start()
    {
        skill = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Acts only when the stored value differs from the cached one. Because skill starts at 0,
        // a stored 0 on the first frame changes nothing. Later, 0 or any value outside 1 to 4
        // hides all four.
        if(PlayerPrefs.GetInt("Skill") != skill)
        {
            skill = PlayerPrefs.GetInt("Skill");

            skill1.SetActive(false);
            skill2.SetActive(false);
            skill3.SetActive(false);
            skill4.SetActive(false);

            if(skill == 1)
            {
                skill1.SetActive(true);
            }

            if (skill == 2)
            {
                skill2.SetActive(true);
            }

            if (skill == 3)
            {
                skill3.SetActive(true);
            }

            if (skill == 4)
            {
                skill4.SetActive(true);
            }
        }
    }
}
