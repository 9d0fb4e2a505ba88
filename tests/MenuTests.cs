/*
 * Checks the home menu panels, the pause panel and the start-up reset of completion flags. Panel
 * builds a named object with a child canvas, so a test reads a panel's shown state from
 * canvas.enabled. LastActivityCall reads the calls recorded on the Android activity and asserts
 * the latest method name. Opening a home panel plays the UI sound, sets timeScale to 0 and locks
 * buttons; closing a panel or leaving for another app restores both.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Returns the child canvas; the named parent is reached through transform.parent wherever a
    /// component needs the panel object itself.
    /// </summary>
    static Canvas Panel(string name, bool shown)
    {
        Canvas canvas = Scenes.Add<Canvas>("Canvas", 0f, 0f, Scenes.Object(name).transform);
        canvas.enabled = shown;
        return canvas;
    }

    static object[] LastActivityCall(string method)
    {
        // Each recorded call pairs a method name with its argument array, and only the latest call
        // is checked.
        var calls = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").calls;
        Assert.Equal(method, calls.Last().Key);
        return calls.Last().Value;
    }

    [Fact]
    public void HomePanelsFreezeTimeAndLockTheButtonsUntilClosed()
    {
        Engine.Reset("Entry");
        UI_Home home = Scenes.Add<UI_Home>("UI_Home");
        home.audioSourceUI = home.gameObject.AddComponent<AudioSource>();
        home.audioClipUI = new AudioClip();
        home.btn_Info = Scenes.Add<Button>("btn_Info").gameObject;
        home.btnSetting = Scenes.Add<Button>("btnSetting").gameObject;
        home.btnMore = Scenes.Add<Button>("btnMore").gameObject;
        // The order is info, setting, more, so the indexes used below refer to those buttons.
        Button[] buttons = { home.btn_Info.GetComponent<Button>(), home.btnSetting.GetComponent<Button>(), home.btnMore.GetComponent<Button>() };
        Canvas info = Panel("ui_Info", false);
        Canvas setting = Panel("ui_Setting", false);
        Canvas more = Panel("ui_More", false);
        home.ui_Info = info.transform.parent.gameObject;
        home.ui_Setting = setting.transform.parent.gameObject;
        home.ui_More = more.transform.parent.gameObject;
        UI_LikeUs likeUs = home.ui_Info.AddComponent<UI_LikeUs>();
        UI_More moreApps = home.ui_More.AddComponent<UI_More>();
        likeUs.btnInfo = moreApps.btnInfo = home.btn_Info;
        likeUs.btnSetting = moreApps.btnSetting = home.btnSetting;
        likeUs.btnMore = moreApps.btnMore = home.btnMore;
        Engine.Step();

        home.showInfo();
        Assert.True(info.enabled && home.audioSourceUI.isPlaying);
        Assert.Equal(0f, Time.timeScale);
        // The info panel disables the info and setting buttons but leaves the more button enabled,
        // unlike the like-us and setting panels, which disable all three.
        Assert.False(buttons[0].enabled || buttons[1].enabled);
        Assert.True(buttons[2].enabled);
        likeUs.DontLikeUs();
        Assert.False(info.enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(buttons.All(button => button.enabled));

        home.showLikeUs();
        Assert.True(info.enabled && buttons.All(button => !button.enabled));
        likeUs.LikeUs();
        // The argument at index 1 of the RateUs call carries the package name; the first argument
        // is not checked.
        Assert.Equal("com.examplestudio.app", LastActivityCall("RateUs")[1]);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(buttons.All(button => button.enabled));

        home.showConfig();
        Assert.True(setting.enabled && buttons.All(button => !button.enabled));
        Assert.Equal(0f, Time.timeScale);

        home.showMore();
        Assert.True(more.enabled);
        // Leaving for another app also closes the panel, so time resumes and the buttons come
        // back.
        moreApps.GoToApp("com.examplestudio.other");
        Assert.Equal("com.examplestudio.other", LastActivityCall("RateUs")[1]);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(buttons.All(button => button.enabled));
        home.showMore();
        moreApps.Back();
        Assert.False(more.enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(buttons.All(button => button.enabled));
    }

    [Fact]
    public void ThePausePanelResumesReplaysOrGoesToTheMainScene()
    {
        Engine.Reset("Scene3");
        string opened = null;
        SceneManager.sceneLoaded += (scene, mode) => opened = scene.name;
        Canvas pauseCanvas = Panel("UI_Pause", true);
        UI_Pause pause = pauseCanvas.transform.parent.gameObject.AddComponent<UI_Pause>();
        Canvas common = Panel("UI_Common", false);
        Canvas play = Scenes.Add<Canvas>("PlayCanvas");
        play.enabled = false;
        pause.ui_common = common.transform.parent.gameObject;
        // The second entry has no Canvas, so Back must skip objects that lack one while still
        // showing the play canvas.
        pause.canvasToShow = new[] { play.gameObject, Scenes.Object("NoCanvas") };
        pause.reloadScene = "Scene3";
        Time.timeScale = 0f;

        pause.Back();
        Assert.True(play.enabled && common.enabled);
        Assert.False(pauseCanvas.enabled);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0f;
        pause.Replay();
        Engine.Step();
        Assert.Equal("Scene3", opened);
        // Unity's bool conversion is false for a destroyed object, so this asserts that the reload
        // destroyed the old canvas.
        Assert.False(play);
        Assert.Equal(1f, Time.timeScale);

        Time.timeScale = 0f;
        pause.ToMain();
        Engine.Step();
        // ToMain opens Entry, not reloadScene, and resets timeScale like the other exits.
        Assert.Equal("Entry", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void InitSceneClearsEverySceneDoneFlag()
    {
        Engine.Reset("Entry");
        // Each key is set to 1, so a reset to 0 is observable; the -1 default below tells a
        // missing key apart from a cleared one.
        string[] flags = { "scene2", "scene4", "scene5", "制作甜甜圈", "刀具归类安全插座场景", "Scene8" };
        foreach (string flag in flags)
        {
            PlayerPrefs.SetInt(flag, 1);
        }
        Scenes.Add<InitScene>("InitScene");
        Engine.Step();
        Assert.All(flags, flag => Assert.Equal(0, PlayerPrefs.GetInt(flag, -1)));
    }
}
