/*
 * Checks the menus. The level-select buttons show saved stars and load an unlocked level through a
 * progress bar. The unlock-all button opens every level. Every way out of the pause menu restores
 * time. Scene loads are read from Host.LoadedScenes in call order. LevelButton builds a button
 * whose icon and stars all start clear, so the test can see which ones GetStars turns white.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    /// <summary>
    /// Adds an active child with one component of type T and returns that component.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Make(name, parent: parent);
        go.SetActive(true);
        return go.AddComponent<T>();
    }

    /// <summary>A level button: icon, label naming the level, three unlit stars.</summary>
    static OpenLevel LevelButton(string level, Loading loading, GameObject background)
    {
        GameObject button = Make(level);
        button.AddComponent<Image>().color = Color.clear;
        Child<Text>(button, "Label").text = level;
        for (int i = 0; i < 3; i++) Child<Image>(button, "Star").color = Color.clear;
        OpenLevel open = button.AddComponent<OpenLevel>();
        open.levelName = level;
        open.myLoading = loading;
        open.loadingBgd = background;
        open.loadingSlider = loading.loadingSlider.gameObject;
        button.AddComponent<GetStars>();
        button.SetActive(true);
        return open;
    }

    [Fact]
    public void LevelSelectShowsStarsAndLoadsAnUnlockedLevelThroughTheBar()
    {
        PlayerPrefs.SetInt("StarD2", 2);
        PlayerPrefs.SetInt("OpenD2", 1);
        PlayerPrefs.SetInt("OpenE", 1);
        GameObject screen = Make("Loading");
        Loading loading = screen.AddComponent<Loading>();
        loading.loadingSlider = Ui<Slider>("Slider", false);
        loading.loadingSlider.maxValue = 100;
        loading.percentText = Ui<Text>("Percent");
        loading.levelE = Make("E");
        screen.SetActive(true);
        GameObject background = Make("Background");
        OpenLevel d2 = LevelButton("D2", loading, background);
        OpenLevel d3 = LevelButton("D3", loading, background);
        Host.Step(0.02f);

        // The button's own icon comes first, then its stars. An unlocked D2 with 2 saved stars
        // gives a white icon, two white stars and one still clear.
        Assert.Equal(new[] { Color.white, Color.white, Color.white, Color.clear },
            d2.GetComponentsInChildren<Image>().Select(i => i.color));
        // OpenE = 1 makes level E's entry show.
        Assert.True(loading.levelE.activeSelf);

        // D3 is locked, so after 5 s no background shows and no scene has loaded.
        d3.Click();
        Host.Run(5);
        Assert.False(background.activeSelf);
        Assert.Empty(Host.LoadedScenes);

        // Clicking D2 shows the background and the bar. After 1 s the bar reads between 1 and 99,
        // the text mirrors it, and no scene has loaded yet. By 3 s the text reads 100% and D2 has
        // loaded.
        d2.Click();
        Assert.True(background.activeSelf && loading.loadingSlider.gameObject.activeSelf);
        Host.Run(1);
        Assert.InRange(loading.loadingSlider.value, 1, 99);
        Assert.Equal(loading.loadingSlider.value + "%", loading.percentText.text);
        Assert.Empty(Host.LoadedScenes);
        Host.Run(2);
        Assert.Equal("100%", loading.percentText.text);
        Assert.Equal(new[] { "D2" }, Host.LoadedScenes);
    }

    [Fact]
    public void UnlockAllOpensEveryLevelAndReloadsLevelSelect()
    {
        // One click sets the Open key for all eight levels and reloads LevelChose.
        new GameObject("UnlockAll").AddComponent<UnlockAllLevel>().Click();

        foreach (string level in new[] { "D1", "D2", "D3", "D4", "S1", "S2", "S3", "E" })
        {
            Assert.Equal(1, PlayerPrefs.GetInt("Open" + level));
        }
        Assert.Equal(new[] { "LevelChose" }, Host.LoadedScenes);
    }

    [Fact]
    public void PauseStopsTimeAndEveryWayOutResumes()
    {
        // Loading D1 first gives Restart a scene to reload. The expected loads are D1, then D1 on
        // restart, LevelChose from Home and D3 from the offline button.
        SceneManager.LoadScene("D1");
        GameObject menu = Make("Menu");
        PauseButton pause = new GameObject("Pause").AddComponent<PauseButton>();
        pause.menu = menu;
        CloseButton close = new GameObject("Close").AddComponent<CloseButton>();
        close.menu = menu;
        MissionList missions = new GameObject("Missions").AddComponent<MissionList>();
        OfflineButton offline = new GameObject("Offline").AddComponent<OfflineButton>();
        offline.sceneName = "D3";
        Host.Step(0.02f);

        pause.Click();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(menu.activeSelf);
        close.Click();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.activeSelf);

        pause.Click();
        // Closing the mission list also resumes time and hides the list.
        missions.click();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(missions.gameObject.activeSelf);

        pause.Click();
        new GameObject("Restart").AddComponent<RestartButton>().Click();
        Assert.Equal(1f, Time.timeScale);
        pause.Click();
        new GameObject("Home").AddComponent<HomeButton>().Click();
        Assert.Equal(1f, Time.timeScale);
        offline.Click();
        Assert.Equal(new[] { "D1", "D1", "LevelChose", "D3" }, Host.LoadedScenes);
    }
}
