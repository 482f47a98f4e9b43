/*
 * Skill button that uses its own GameObject name as a PlayerPrefs key. A stored 1 shows the icon
 * white and lets a click store skillNum as the selected skill. Otherwise the icon is greyed, and a
 * click opens the ad menu and passes the name on so ADButton can unlock it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillChooseButton : MonoBehaviour
{
    public int skillNum;
    public bool canUseSkill;
    public GameObject adMenu;

    private Image icon;

    // Start is called before the first frame update
    void Start()
    {
        icon = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        canUseSkill = PlayerPrefs.GetInt(this.name) == 1;

        if (canUseSkill)
        {
            icon.color = Color.white;
        }
        else
        {
            icon.color = new Color(50.0f/ 255.0f, 50.0f / 255.0f, 50.0f / 255.0f);
        }
    }

    public void Click()
    {
        if (canUseSkill)
        {
            PlayerPrefs.SetInt("Skill", skillNum);
        }
        else
        {
            adMenu.SetActive(true);
            adMenu.GetComponentInChildren<ADButton>().unlockSkill = this.name;
        }
    }
}
