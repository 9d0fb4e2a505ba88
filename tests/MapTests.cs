/*
 * Builds the map scene by hand and checks three behaviours: the camera's first-visit tour and
 * swipe panning clamped to fixed bounds, the dog walking to a tapped entry before the loading
 * scene opens, and a locked entry whose unlock prompt reports an unpaid purchase. Map and Swipe
 * set up the objects and feed mouse input, one engine step at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Wires the objects MainManagement reads. It is also hooked to sceneLoaded, so a reload gets
    /// fresh objects; endPostX of -5 is where the tour ends, as the first test asserts.
    /// </summary>
    static MainManagement Map()
    {
        Scenes.MainCamera();
        MainManagement map = Scenes.Add<MainManagement>("Management");
        map.BG = Scenes.Object("BG");
        map.doggy = Scenes.Object("Doggy");
        map.frontDoggy = Scenes.Object("frontDoggy", 0f, 0f, map.doggy.transform);
        map.walkingDoggy = Scenes.Object("walkingDoggy", 0f, 0f, map.doggy.transform);
        map.endPostX = -5f;
        return map;
    }

    /// <summary>
    /// Press, move and release each take their own step, so the drag is seen over three separate
    /// frames; y stays at 360, so only horizontal motion counts.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        Input.mousePosition = new Vector3(fromX, 360f, 0f);
        Input.mouseHeld = true;
        Engine.Step();
        Input.mousePosition = new Vector3(toX, 360f, 0f);
        Engine.Step();
        Input.mouseHeld = false;
        Engine.Step();
    }

    [Fact]
    public void TheFirstVisitToursTheMapThenSwipesPanWithinBounds()
    {
        Engine.Reset("MainScene");
        SceneManager.sceneLoaded += (scene, mode) => Map();
        Map();
        Engine.Step();
        Transform camera = Camera.main.transform;
        // Right after setup the camera sits at the tour's far end, near x -20.
        Assert.InRange(camera.position.x, -20f, -19.9f);

        // A press made during the tour is ignored, even when the drag goes on after it.
        Input.mouseHeld = true;
        Engine.Run(4.1f);
        Input.mousePosition = new Vector3(100f, 360f, 0f);
        Engine.Step();
        Input.mouseHeld = false;
        Engine.Step();
        Assert.Equal(-5f, camera.position.x);
        // The tour sets the first-visit flag to "n", so the reload at the end starts at x 0
        // instead of touring again.
        Assert.Equal("n", PlayerPrefs.GetString("firstTimeEnter"));

        Swipe(640f, 576f);
        // A 64-pixel leftward drag moves the camera +1 unit, from -5 to -4, so the pan runs
        // opposite to the finger.
        Assert.Equal(-4f, camera.position.x, 3);
        Swipe(1200f, 0f);
        Swipe(1200f, 0f);
        // Two full-width swipes overshoot and clamp at 25; three swipes the other way clamp at
        // -25.
        Assert.Equal(25f, camera.position.x);
        Swipe(0f, 1200f);
        Swipe(0f, 1200f);
        Swipe(0f, 1200f);
        Assert.Equal(-25f, camera.position.x);

        SceneManager.LoadScene("MainScene");
        Engine.Step();
        Engine.Run(1f);
        Assert.Equal(0f, Camera.main.transform.position.x);
    }

    [Fact]
    public void TappingAnEntryWalksTheDogThereAndOpensItsScene()
    {
        Engine.Reset("MainScene");
        LoadingScene loading = Scenes.MainCamera();
        Doggy doggy = Scenes.Add<Doggy>("Doggy", 0f, -2f);
        doggy.doggyFront = Scenes.Object("doggyFront", 0f, -2f, doggy.transform);
        doggy.doggySideWalk = Scenes.Object("doggySideWalk", 0f, -2f, doggy.transform);
        doggy.doggySideWalk.SetActive(false);
        doggy.goTargets = Scenes.Object("Entries");
        ButtonDown knives = Scenes.Add<ButtonDown>("Scene3", 4f, 1f, doggy.goTargets.transform);
        ButtonDown repair = Scenes.Add<ButtonDown>("Scene5", -4f, 1f, doggy.goTargets.transform);
        Engine.Step();

        // Tapping just right of the Scene3 entry chooses it. While the dog walks, every entry is
        // disabled and the side-walk sprite replaces the front one, with negative x scale.
        Player.Tap(new Vector2(4.2f, 1f));
        Assert.False(knives.enabled);
        Assert.False(repair.enabled);
        Assert.False(doggy.doggyFront.activeSelf);
        Assert.True(doggy.doggySideWalk.activeSelf);
        Assert.Equal(-0.8f, doggy.doggySideWalk.transform.localScale.x);

        Engine.Run(0.7f);
        // A second tap mid-walk is ignored: the other entry is not chosen and the dog stays on
        // course at y -2, roughly halfway there.
        Player.Tap(new Vector2(-4f, 1f));
        Assert.False(repair.bChoose);
        Assert.InRange(doggy.transform.position.x, 1.5f, 2.5f);
        Assert.Equal(-2f, doggy.transform.position.y);
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);

        Engine.Run(0.8f);
        // The walk ends exactly at the entry's x, and only then does the loading scene open with
        // Scene3 as its target.
        Assert.Equal(4f, doggy.transform.position.x);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("Scene3", loading.GetNextSceneName());
    }

    [Fact]
    public void ALockedEntryAsksToUnlockAndTheBillingAnswersUnpaid()
    {
        Engine.Reset("MainScene");
        Scenes.MainCamera();
        Unlock locked = Scenes.Add<Unlock>("LockedEntry", 3f, 0f);
        UI_Unlock prompt = Scenes.Add<UI_Unlock>("UI_Unlock");
        prompt.InAppPay = prompt.gameObject.AddComponent<InAppPay>();
        locked.CVSUnlock = Scenes.Add<Canvas>("Canvas", 0f, 0f, prompt.transform);
        locked.CVSUnlock.enabled = false;
        Engine.Step();

        // A drag ending on the locked entry does not open the prompt, and neither does a tap
        // elsewhere; only a tap on the entry does.
        Player.Drag(new Vector2(1f, 0f), new Vector2(3f, 0f));
        Player.Tap(new Vector2(0f, 0f));
        Assert.False(locked.CVSUnlock.enabled);
        Player.Tap(new Vector2(3.2f, 0f));
        Assert.True(locked.CVSUnlock.enabled);

        // Logs.Of captures the log output of the confirm call; with no payment the prompt closes
        // and logs the unpaid state.
        string log = Logs.Of(prompt.UI_Unlock_Yes);
        Assert.False(locked.CVSUnlock.enabled);
        Assert.Contains("not paid", log);

        Player.Tap(new Vector2(3f, 0.2f));
        Assert.True(locked.CVSUnlock.enabled);
        prompt.UI_Unlock_No();
        Assert.False(locked.CVSUnlock.enabled);
    }
}
