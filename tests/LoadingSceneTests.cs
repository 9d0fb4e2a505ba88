/*
 * Runs one scene load end to end: the main camera's LoadingScenes call switches to the loading
 * scene, whose progress text and bar are checked partway through and at the end. After the load
 * completes, the test also checks the scene names the loading scene recorded and its quit request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingSceneTests
{
    [Fact]
    public void LoadingScenesCountsToFullThenOpensTheNamedScene()
    {
        Engine.Reset("Map");
        // Stays null until the sceneLoaded handler sees the loading scene, so reading its text and
        // slider below depends on that handler having fired during the first step.
        LoadingScene loading = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadingScene")
            {
                loading = Scenes.Loading();
            }
        };
        Scenes.MainCamera().LoadingScenes("Scene8");
        Engine.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);

        Engine.Run(1f);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Text text = loading.text;
        Image bar = loading.slider;
        // After one second the percentage must be strictly between 0 and 100, so the load is
        // neither instant nor stalled; TrimEnd strips the percent sign before parsing.
        Assert.InRange(int.Parse(text.text.TrimEnd('%')), 1, 99);
        Assert.InRange(bar.fillAmount, 0.01f, 0.99f);
        Engine.Run(1f);

        Assert.Equal("100%", text.text);
        Assert.Equal(1f, bar.fillAmount, 3);
        Assert.Equal("Scene8", SceneManager.GetActiveScene().name);
        Assert.Equal("Scene8", loading.GetNextSceneName());
        Assert.Equal("Map", loading.GetBeforeSceneName());
        loading.Quit();
        Assert.True(Application.quitRequested);
    }
}
