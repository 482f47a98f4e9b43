/*
 * Shows the player's skill icon on a UI button and runs a cooldown on it. Start picks the sprite
 * from the saved "Skill" value, finds a PlayerSkill in the scene and takes the Image of the direct
 * child named CooldownCover. Click casts only when that cover's fill is exactly 0, then sets it to
 * 1. Update then lowers the fill by 1/cd once per whole second until it reaches 0 and the cooldown
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public Sprite skill1;
    public Sprite skill2;
    public Sprite skill3;
    public Sprite skill4;
    private Image img;
    private int skill;
    private PlayerSkill ps;

    public int cd;
    private Image coverImg;
    private Transform current;
    private GameObject child;
    private bool isInCD;
    /// <summary>
    /// This is the time at which the next cooldown step may happen. After each step it moves to the
    /// next whole second.
    /// </summary>
    private float nextUpdate = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        
        ps = FindObjectOfType<PlayerSkill>();
        skill = PlayerPrefs.GetInt("Skill");
        changeSkillIcon(skill);

        current = GetComponent<Transform>();
        // If several children share the name, the last one found is used.
        foreach (Transform child1 in current)
        {
            if (child1.name == "CooldownCover")
            {
                child = child1.gameObject;
            }
        }
        coverImg = child.GetComponent<Image>();
        isInCD = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (isInCD){
            
            if (coverImg.fillAmount <= 0)
            {
                isInCD = false;
                return;
            }

            if (Time.time >= nextUpdate)
            {
                // With cd = 5 the cover goes 1, 0.8, 0.6, 0.4, 0.2, 0. Because nextUpdate may
                // already be behind Time.time, the first step can come on the very next frame.
                nextUpdate = Mathf.FloorToInt(Time.time) + 1;
                // Counts whole steps, so the last step lands exactly on 0 and Click's equality check
                // can pass (subtracting 1/cd each tick would leave 3e-8 with cd = 5).
                coverImg.fillAmount = (Mathf.RoundToInt(coverImg.fillAmount * cd) - 1) / (float)cd;
            }
        }
    }


    public void Click()
    {
        if (coverImg.fillAmount == 0.0f) {
            Debug.Log("pressed");
            ps.castCurrentSkill();
            isInCD = true;
            coverImg.fillAmount = 1f;
        }
}

    /// <summary>
    /// Values outside 1 to 4 leave the current sprite as it is.
    /// </summary>
    void changeSkillIcon(int sk)
    {
        if (sk == 1)
        {
            img.sprite = skill1;
        }
        if (sk == 2)
        {
            img.sprite = skill2;
        }
        if (sk == 3)
        {
            img.sprite = skill3;
        }
        if (sk == 4)
        {
            img.sprite = skill4;
        }
    }

    /// <summary>
    /// These methods change only the icon, not the skill stored in PlayerSkill.
    /// </summary>
    public void changeToSkill1Icon()
    {
        img.sprite = skill1;
    }

    public void changeToSkill2Icon()
    {
        img.sprite = skill2;
    }

    public void changeToSkill3Icon()
    {
        img.sprite = skill3;
    }

    public void changeToSkill4Icon()
    {
        img.sprite = skill4;
    }
}
