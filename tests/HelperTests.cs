/*
 * Covers small helpers: the single-instance rule of SpineManager and BGM across scene loads,
 * armature creation, the click and object toggles of ButtonEvent, camera gliding, ArrowScript's
 * hide conditions and first-visit marking.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// The first object survives scene loads; the copy that each later scene brings removes itself.
    /// </summary>
    static T KeepsOne<T>() where T : MonoBehaviour
    {
        Engine.Reset("Entry");
        // Every load adds a new copy named Copy, and first is created once, before any load.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Add<T>("Copy");
        T first = Scenes.Add<T>("First");
        Engine.Step();
        foreach (string scene in new[] { "MainScene", "Entry", "Scene3" })
        {
            SceneManager.LoadScene(scene);
            Engine.Run(0.1f);
        }
        // Unity's bool conversion checks that first has not been destroyed by the three loads.
        Assert.True(first);
        Assert.Equal(new Object[] { first }, Object.FindObjectsOfType(typeof(T)));
        return first;
    }

    [Fact]
    public void OneSpineManagerLoadsTheArmatureDataAndBuildsArmatures()
    {
        string log = Logs.Of(() => KeepsOne<SpineManager>());
        Assert.Contains("加载骨骼资源", log);
        // CreateSpine builds the armature on a new GameObject named after the armature, which
        // GameObject.Find then returns.
        UnityArmatureComponent sticker = SpineManager.Instance.CreateSpine("Sticker1LeftBottom");
        Assert.Equal("Sticker1LeftBottom", sticker.armature.name);
        Assert.Same(sticker.gameObject, GameObject.Find("Sticker1LeftBottom"));
    }

    [Fact]
    public void OneBGMPlaysAcrossScenes()
    {
        Assert.Same(KeepsOne<BGM>(), BGM.instance);
    }

    [Fact]
    public void ButtonEventClicksAndSwitchesItsObjects()
    {
        Engine.Reset("Entry");
        ButtonEvent button = Scenes.Add<ButtonEvent>("Button");
        button.audioSource = button.gameObject.AddComponent<AudioSource>();
        button.audioClip_click = new AudioClip();
        GameObject shown = Scenes.Object("Shown");
        shown.SetActive(false);
        GameObject hidden = Scenes.Object("Hidden");
        button.active_true = new[] { shown };
        button.active_false = new[] { hidden };
        // OnPointerDown is called directly with an empty event, so the test needs no input system.
        // It plays the click and swaps the two object lists.
        button.OnPointerDown(new PointerEventData());
        Assert.True(button.audioSource.isPlaying && shown.activeSelf);
        Assert.False(hidden.activeSelf);
    }

    [Fact]
    public void CameraControlGlidesTheCameraToItsEnd()
    {
        Engine.Reset("Entry");
        CameraControl control = Scenes.MainCamera().gameObject.AddComponent<CameraControl>();
        control.startPos = new Vector3(-6f, 0f, -10f);
        control.endPos = new Vector3(6f, 0f, -10f);
        control.cameraSpeed = 4f;
        // At 4 units a second, 1 s moves the camera from -6 to -2, checked to one decimal place.
        // Three more seconds cover the remaining 8 units, and the camera stops exactly on endPos
        // rather than overshooting.
        Engine.Run(1f);
        Assert.Equal(-2f, Camera.main.transform.position.x, 1);
        Engine.Run(3f);
        Assert.Equal(control.endPos, Camera.main.transform.position);
    }

    [Fact]
    public void TheArrowHidesWhenItsConditionHolds()
    {
        Engine.Reset("Entry");
        // Each ArrowScript tests one condition: bNone hides the arrow once the sprite is null.
        // bColorFade and bColorFade2 hide it once alpha leaves its start value, which is 1 (the
        // default) and 0 here, and both are moved to 0.5.
        ArrowScript none = Scenes.Add<SpriteRenderer>("Picture").gameObject.AddComponent<ArrowScript>();
        none.bNone = true;
        none.arrowObj = Scenes.Object("Arrow1");
        none.GetComponent<SpriteRenderer>().sprite = new Sprite();
        ArrowScript fade = Scenes.Add<SpriteRenderer>("Fading").gameObject.AddComponent<ArrowScript>();
        fade.bColorFade = true;
        fade.arrowObj = Scenes.Object("Arrow2");
        ArrowScript fadeIn = Scenes.Add<SpriteRenderer>("FadingIn").gameObject.AddComponent<ArrowScript>();
        fadeIn.bColorFade2 = true;
        fadeIn.arrowObj = Scenes.Object("Arrow3");
        fadeIn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        Engine.Step();
        Assert.True(none.arrowObj.activeSelf && fade.arrowObj.activeSelf && fadeIn.arrowObj.activeSelf);

        none.GetComponent<SpriteRenderer>().sprite = null;
        fade.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
        fadeIn.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
        Engine.Step();
        Assert.False(none.arrowObj.activeSelf || fade.arrowObj.activeSelf || fadeIn.arrowObj.activeSelf);
    }

    [Fact]
    public void PlayerManagementLogsAndDemonstrationMarksTheFirstVisit()
    {
        Engine.Reset("Entry");
        Scenes.Add<PlayerManagement>("Player");
        Scenes.Add<Demonstration>("Demonstration");
        // The step's log must carry PlayerManagement's line, and Demonstration stores "n" under
        // FirstTimeEnter.
        Assert.Contains("让主角播放说话介绍操作", Logs.Of(() => Engine.Step()));
        Assert.Equal("n", PlayerPrefs.GetString("FirstTimeEnter"));
    }
}
