/*
 * Shows a rewarded ad when the attached Button is clicked. Only if the ad plays to the end does it
 * mark the skill named in unlockSkill as unlocked in PlayerPrefs, store the minute of day of the
 * unlock under "Min" plus that name, and hide theMenu. On any frame where the placement is not
 * ready, the button is non-interactable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ADButton : MonoBehaviour
{
    /// <summary>
    /// SkillChooseButton.Click sets this to its own GameObject name before the menu is shown, and
    /// it is used as the PlayerPrefs key.
    /// </summary>
    public string unlockSkill;
    public GameObject theMenu;

    private Button m_Button;
    private string gameId = "YOUR_GAME_ID";
    public string placementId = "rewardedVideo";

    // Start is called before the first frame update
    void Start()
    {
        m_Button = GetComponent<Button>();
        m_Button.onClick.AddListener(ShowAd);

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_Button.interactable = Advertisement.IsReady(placementId);
    }

    void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt(unlockSkill, 1);
            // Minutes since midnight: 14:30 gives 870. SkillUnlockController compares its current
            // minute with this value to relock the skill after 30 minutes.
            PlayerPrefs.SetInt("Min" + unlockSkill, Convert.ToInt32(DateTime.Now.TimeOfDay.TotalMinutes));
            theMenu.SetActive(false);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
