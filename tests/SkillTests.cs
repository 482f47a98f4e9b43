/*
 * Tests the player's skills. It checks skin zones that swap material, button icon and current
 * skill, rewarded-video unlocks kept in PlayerPrefs with a thirty-minute expiry, and the skill
 * button's cooldown with trap and illusion-bot casts. Skills builds the shared player, PlayerSkill
 * and SkillButton, whose cover image's fillAmount tracks the cooldown. Marker makes active
 * placeholder objects that the skills copy or show.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class SkillTests : Scene
{
    /// <summary>The player with PlayerSkill and the skill button with an empty cooldown cover (cd 5).</summary>
    static (GameObject, PlayerSkill, SkillButton, Image) Skills()
    {
        GameObject player = Player();
        PlayerSkill skills = player.AddComponent<PlayerSkill>();
        GameObject button = Make("SkillButton");
        button.AddComponent<Image>();
        SkillButton skillButton = button.AddComponent<SkillButton>();
        skillButton.skill2 = new Sprite();
        // A cooldown of 5 seconds makes the cover fill fall by 0.2 per second in the cooldown
        // test.
        skillButton.cd = 5;
        Image cover = Make("CooldownCover", parent: button).AddComponent<Image>();
        cover.fillAmount = 0;
        button.SetActive(true);
        return (player, skills, skillButton, cover);
    }

    static GameObject Marker(string name)
    {
        GameObject marker = Make(name);
        marker.SetActive(true);
        return marker;
    }

    [Fact]
    public void LeavingTheDoctorZoneChangesSkinIconAndSkill()
    {
        var (player, skills, skillButton, _) = Skills();
        SkinnedMeshRenderer mesh = Make("char01", parent: player).AddComponent<SkinnedMeshRenderer>();
        SkinController skin = player.AddComponent<SkinController>();
        skin.original = new Material();
        skin.mat2 = new Material();
        GameObject zone = Make("Zone2");
        CharSelectionController selection = zone.AddComponent<CharSelectionController>();
        selection.charSelection = 2;
        selection.audioSource = zone.AddComponent<AudioSource>();
        zone.SetActive(true);
        // Lets one frame pass before the first trigger message is sent.
        Host.Step(0.02f);
        Image icon = skillButton.GetComponent<Image>();

        // Entering the zone changes nothing; the skin, the icon and currentSkill 2 are applied
        // only on exit.
        Enter(zone, player);
        Assert.Same(skin.original, mesh.sharedMaterial);
        Assert.Null(icon.sprite);
        Assert.Equal(0, skills.currentSkill);

        Exit(zone, player);
        Assert.Same(skin.mat2, mesh.sharedMaterial);
        Assert.Same(skillButton.skill2, icon.sprite);
        Assert.Equal(2, skills.currentSkill);
    }

    [Fact]
    public void OnlyAFullyWatchedVideoUnlocksASkillForThirtyMinutes()
    {
        new GameObject("Unlocks").AddComponent<SkillUnlockController>();
        GameObject menu = Make("AdMenu");
        GameObject watch = Make("Watch", parent: menu);
        watch.SetActive(true);
        Button button = watch.AddComponent<Button>();
        watch.AddComponent<ADButton>().theMenu = menu;
        GameObject chosen = Make("Chosen");
        SkillChoose choose = chosen.AddComponent<SkillChoose>();
        choose.skill1 = Marker("Marker1");
        choose.skill2 = Marker("Marker2");
        choose.skill3 = Marker("Marker3");
        choose.skill4 = Marker("Marker4");
        chosen.SetActive(true);
        GameObject skill1 = Make("Skill1");
        skill1.AddComponent<Image>();
        SkillChooseButton choice = skill1.AddComponent<SkillChooseButton>();
        choice.skillNum = 1;
        choice.adMenu = menu;
        skill1.SetActive(true);
        Host.Step(0.02f);

        // Skill1 is still locked, so clicking it opens the ad menu instead of choosing it.
        choice.Click();
        Assert.True(menu.activeSelf);
        // Skipped and Failed videos leave Skill1 at 0; only the Finished pass, clicked last,
        // unlocks it.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
        {
            Advertisement.SetTestVideo("rewardedVideo", result);
            Host.Step(0.02f);
            Assert.Equal(0, PlayerPrefs.GetInt("Skill1"));
            button.onClick.Invoke();
        }
        // Minute of the day. The stored minute may round one below the minute read afterwards,
        // hence the range now-1 to now.
        int now = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalMinutes);
        Assert.Equal(1, PlayerPrefs.GetInt("Skill1"));
        Assert.InRange(PlayerPrefs.GetInt("MinSkill1"), now - 1, now);
        Assert.False(menu.activeSelf);

        Host.Step(0.02f);
        // Once unlocked, clicking chooses skill 1 and shows only its marker.
        choice.Click();
        Host.Step(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("Skill"));
        Assert.True(choose.skill1.activeSelf && !choose.skill2.activeSelf);

        // Backdating the unlock to 31 minutes ago makes it older than thirty minutes. The next
        // steps then clear Skill1 and the chosen Skill and hide the marker.
        PlayerPrefs.SetInt("MinSkill1", now - 31);
        Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Skill1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Skill"));
        Assert.False(choose.skill1.activeSelf);
    }

    [Fact]
    public void SkillButtonCastsOncePerCooldown()
    {
        var (player, skills, skillButton, cover) = Skills();
        player.transform.position = new Vector3(3, 0, 4);
        skills.stunTrap = Marker("Trap");
        skills.stunTrap.AddComponent<StunTrap>();
        skills.illusionBot = new GameObject("Bot") { tag = "Bot" };
        skills.setCurrentSkill(1);
        Host.Step(0.02f);

        // The second click falls inside the cooldown, so only one trap copy joins the template.
        skillButton.Click();
        skillButton.Click();
        StunTrap[] traps = UnityEngine.Object.FindObjectsOfType<StunTrap>();
        Assert.Equal(2, traps.Length);
        // The copy lands at the player's x and z, raised to y 0.65.
        Assert.Equal(new Vector3(3, 0.65f, 4), traps[1].transform.position);
        Assert.Equal(1f, cover.fillAmount);
        // Traced fill: 0.8 at 0.7 s, then 0.6, 0.4 and 0.2 at each following second, and 0 at 4.7
        // s.
        Host.Run(0.7f);
        for (int step = 1; step <= 4; step++)
        {
            Assert.Equal(1f - 0.2f * step, cover.fillAmount, 3);
            Host.Run(1);
        }
        Assert.Equal(0f, cover.fillAmount);

        skills.setCurrentSkill(2);
        skillButton.Click();
        // The template bot plus two illusion copies.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bot").Length);
        Host.Run(7.9f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bot").Length);
        // The copies last between 7.9 and 8.1 seconds, which leaves only the template.
        Host.Run(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bot"));
    }
}
