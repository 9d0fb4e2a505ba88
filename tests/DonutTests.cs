/*
 * Drives the donut chain one scene at a time: ingredients into the blender (搅拌), the needle and
 * rings (画甜甜圈), frying (烘焙), decorating (装饰甜甜圈) and eating (吃甜甜圈). Each test resets into one
 * scene, builds its objects through the Scenes helpers and fills in the component fields by hand.
 * It then feeds input through Player and time through Engine.Run. The asserts check active flags,
 * positions, dog animation states, PlayerPrefs keys and the active scene name. The decorating test
 * carries on into the eating scene through a sceneLoaded handler, which builds LoadingScene and
 * the eating setup as each one loads.
 */
using System.Reflection;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DonutTests
{
    /// <summary>
    /// Makes an object through Scenes.Object and switches it off, for parts that a component is
    /// expected to turn on later. The optional parent puts it under another object, as the smoke
    /// particle systems are placed.
    /// </summary>
    static GameObject Hidden(string name, UnityEngine.Transform parent = null)
    {
        GameObject go = Scenes.Object(name, 0f, 0f, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Makes a draggable box at height -3 with the given x and size. The DragonBones armature
    /// component is added before T, so it is already on the object when T is attached.
    /// </summary>
    static T Armature<T>(string name, float x, float size) where T : Component
    {
        GameObject go = Scenes.Box(name, x, -3f, size, true);
        go.AddComponent<UnityArmatureComponent>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void EachIngredientInTheBlenderRevealsTheNextAndTheBodyEndsTheScene()
    {
        Engine.Reset("搅拌");
        Scenes.MainCamera();
        AnimaFSM dog = Scenes.Dog(5f, 2f);
        GameObject blender = Scenes.Box("Blender", 0f, 0f, 2f);
        Scene6touch egg = Armature<Scene6touch>("egg", -4f, 1f);
        Scene6touch body = Armature<Scene6touch>("BlenderBody", -2f, 1f);
        // obj1 is what the egg reveals once it lands: here the hidden blender body, which makes
        // the two ingredients a chain.
        egg.obj1 = body.gameObject;
        body.gameObject.SetActive(false);
        foreach (Scene6touch item in new[] { egg, body })
        {
            item.dragSpeed = 48f;
            item.backSpeed = 20f;
            item.matchingTarget = blender;
            item.doggybehavior = dog.GetComponent<DoggyBehavior>();
            item.audioSource = item.gameObject.AddComponent<AudioSource>();
            item.audioClip1 = new AudioClip();
            item.audioClip2 = new AudioClip();
        }
        Engine.Step();

        // The drop snaps the egg to (0, 2.5), 2.5 above the blender at the origin, and makes the
        // dog HAPPY. The body only appears after about a second, and the egg is then parked at x =
        // 999999.
        Player.Drag(egg.transform.position, blender.transform.position);
        Engine.Step();
        Assert.Equal(new Vector2(0f, 2.5f), (Vector2)egg.transform.position);
        Assert.Equal(AnimaState.HAPPY, dog.getAnimaState());
        Assert.False(body.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.True(body.gameObject.activeSelf);
        Assert.Equal(999999f, egg.transform.position.x);

        Player.Drag(body.transform.position, blender.transform.position);
        Engine.Run(1.1f);
        // The last ingredient plays audioClip2 rather than audioClip1 and makes the dog CELEBRATE
        // instead of HAPPY.
        Assert.Same(body.audioClip2, body.audioSource.clip);
        Assert.Equal(AnimaState.CELEBRATE, dog.getAnimaState());
        // The scene change is timed from the drop: still 搅拌 at 1.1 + 3.8 = 4.9 s, and 画甜甜圈 by 5.2
        // s.
        Engine.Run(3.8f);
        Assert.Equal("搅拌", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("画甜甜圈", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheNeedleMakesEachRingOnceAndBakingOpensWhenAllAreDone()
    {
        Engine.Reset("画甜甜圈");
        LoadingScene loading = Scenes.MainCamera();
        MakeConutRaw needle = Scenes.Box("Needle", 4f, -3f, 2f, true).AddComponent<MakeConutRaw>();
        needle.gameObject.AddComponent<ButtonDown>();
        // DropEvent.obj lists the three ring spots. Each spot carries a Collider with bActive and
        // obj fields, and its obj is the hidden ring armature that the spot reveals.
        DropEvent rings = Scenes.Add<DropEvent>("DropEvent");
        rings.obj = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The spots sit at x = -4, 0 and 4, all at y = 1, so the three drops below land on
            // distinct spots.
            Collider spot = Scenes.Box("New Sprite", -4f + 4f * i, 1f, 1f).AddComponent<Collider>();
            spot.obj = Scenes.Add<UnityArmatureComponent>("Ring" + i, -4f + 4f * i, 1f);
            spot.obj.gameObject.SetActive(false);
            rings.obj[i] = spot.gameObject;
        }
        Engine.Step();
        // Home is read after one step and used as the needle's drag start and its expected return
        // point.
        Vector2 home = needle.transform.position;

        Player.Drag(home, rings.obj[0].transform.position);
        Engine.Step();
        Collider first = rings.obj[0].GetComponent<Collider>();
        Assert.True(first.bActive && first.obj.gameObject.activeSelf);
        // After a hit the needle glides back to home within 1.5 s.
        Engine.Run(1.5f);
        Assert.Equal(home, (Vector2)needle.transform.position);

        // A spot already done doesn't take the needle again, and baking waits for every spot.
        Player.Drag(home, rings.obj[0].transform.position);
        Assert.False(needle.isTrue);
        Engine.Run(1.5f);
        Assert.Equal(home, (Vector2)needle.transform.position);
        // Only spot 0 is active, so the repeated drop did not spill onto a neighbouring spot.
        Assert.False(rings.obj[1].GetComponent<Collider>().bActive || rings.obj[2].GetComponent<Collider>().bActive);
        // After 3 more seconds the scene is unchanged while two spots are still undone.
        Engine.Run(3f);
        Assert.Equal("画甜甜圈", SceneManager.GetActiveScene().name);

        for (int i = 1; i < 3; i++)
        {
            Player.Drag(home, rings.obj[i].transform.position);
            Engine.Run(1.5f);
        }
        Assert.Equal("画甜甜圈", SceneManager.GetActiveScene().name);
        // After the third ring the scene is still 画甜甜圈 1.5 s later, and it switches by 3.1 s. The
        // switch goes through LoadingScene, which is told to load 烘焙 next.
        Engine.Run(1.6f);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("烘焙", loading.GetNextSceneName());
    }

    [Fact]
    public void FryingFadesTheDonutInThenTheSecondButtonGoesToDecorating()
    {
        Engine.Reset("烘焙");
        Scenes.MainCamera();
        // BakeButton's slots are used as: obj1 raw donut, obj2 oil, obj3 fry button, obj4 fried
        // donut (faded in by ObjAlpha), obj5 next button (hidden at first), obj6 pan.
        BakeButton bake = Scenes.Add<BakeButton>("DonutFryMachine");
        bake.audioSourceEffect = bake.gameObject.AddComponent<AudioSource>();
        bake.clipBo = new AudioClip();
        bake.obj1 = Scenes.Object("RawDonut");
        bake.obj2 = Scenes.Object("Oil");
        bake.obj3 = Scenes.Add<ButtonDown>("FryButton", -3f, -3f).gameObject;
        bake.obj4 = Scenes.Add<SpriteRenderer>("FriedDonut").gameObject;
        bake.obj4.AddComponent<ObjAlpha>();
        bake.obj5 = Scenes.Add<ButtonDown>("NextButton", 3f, -3f).gameObject;
        bake.obj5.SetActive(false);
        bake.obj6 = Scenes.Object("Pan");
        // Both smoke systems start hidden, one under the fried donut and one under the pan; frying
        // is expected to switch them on.
        GameObject[] smoke = { Hidden("Particle System", bake.obj4.transform), Hidden("Particle System", bake.obj6.transform) };
        BottleButton bottle = Scenes.Add<ButtonDown>("Bottle", 0f, 3f).gameObject.AddComponent<BottleButton>();
        bottle.obj1 = Scenes.Object("Full");
        bottle.obj2 = Hidden("Empty");
        bottle.obj3 = Hidden("Drops");
        Engine.Step();

        // Tapping the bottle swaps Full for Empty plus Drops and leaves the fry button active.
        Player.Tap(new Vector2(0f, 3f));
        Assert.False(bottle.obj1.activeSelf);
        Assert.True(bottle.obj2.activeSelf && bottle.obj3.activeSelf);
        Assert.True(bake.obj3.activeSelf);

        // Frying hides its own button and the raw donut, turns on both smokes and plays clipBo.
        Player.Tap(new Vector2(-3f, -3f));
        Assert.False(bake.obj3.activeSelf || bake.obj1.activeSelf);
        Assert.True(smoke[0].activeSelf && smoke[1].activeSelf && bake.audioSourceEffect.isPlaying);
        Engine.Run(3f);
        // At 3 s the fried donut's alpha is between 0.3 and 0.6, so the fade runs for several
        // seconds. By 7 s the next button shows and the oil and smoke are off.
        Assert.InRange(bake.obj4.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.6f);
        Assert.False(bake.obj5.activeSelf);
        Engine.Run(4f);
        Assert.True(bake.obj5.activeSelf);
        Assert.False(bake.obj2.activeSelf || smoke[0].activeSelf || smoke[1].activeSelf);

        // The next button changes the scene within 0.5 s, but not on the same frame as the tap.
        Player.Tap(new Vector2(3f, -3f));
        Assert.Equal("烘焙", SceneManager.GetActiveScene().name);
        Engine.Run(0.5f);
        Assert.Equal("装饰甜甜圈", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Nine donut prefabs; DonutNumber picks which one is eaten.
    /// </summary>
    static EatDonut Eating()
    {
        Scenes.MainCamera();
        AnimaFSM dog = Scenes.Dog(0f, 2f);
        GameObject mouth = Scenes.Box("Mouth", 0f, 1f, 1f);
        EatDonut eat = Scenes.Add<EatDonut>("EatDonut");
        eat.doggy = dog;
        // pos is where the chosen donut is placed, and where it returns after each bite.
        eat.pos = new Vector2(3f, -3f);
        eat.UI_Celebrate = Hidden("UI_Celebrate");
        for (int i = 0; i < 9; i++)
        {
            // The donuts are named Donut1 to Donut9, so obj[i] holds Donut(i+1). The tests find
            // the copy by the stored DonutNumber, for example 5 gives Donut5(Clone).
            GameObject donut = Scenes.Box("Donut" + (i + 1), 0f, 0f, 1f, true);
            donut.AddComponent<DonutTouch>().matchingTarget = mouth;
            // Each donut becomes a prefab, so the scene shows an instantiated clone rather than
            // the object built here.
            Engine.MakePrefab(donut);
            eat.obj[i] = donut;
        }
        return eat;
    }

    [Fact]
    public void DecoratingStoresTheChosenDonutAndEatingShowsIt()
    {
        Engine.Reset("装饰甜甜圈");
        // The handler builds each scene as it loads, so the chain can run on past this scene
        // through LoadingScene.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadingScene")
            {
                Scenes.Loading();
            }
            else if (scene.name == "吃甜甜圈")
            {
                Eating();
            }
        };
        Scenes.MainCamera();
        GameObject donut = Scenes.Box("Donut", 0f, 0f, 2f);
        ArrangeDonut glaze = Armature<ArrangeDonut>("Glaze", -4f, 1f);
        ArrangeDonut sprinkles = Armature<ArrangeDonut>("Sprinkles", -2f, 1f);
        // The glaze stores number 2, which ends up in Number. After the sprinkles, DonutNumber
        // reads 7. The sprinkles' Next is itself, so there is nothing further to reveal.
        glaze.number = 2;
        glaze.Next = sprinkles.gameObject;
        sprinkles.number = 1;
        sprinkles.Next = sprinkles.gameObject;
        sprinkles.gameObject.SetActive(false);
        foreach (ArrangeDonut piece in new[] { glaze, sprinkles })
        {
            piece.matchingTarget = donut;
            piece.obj = Hidden(piece.name + "Picture");
            piece.obj.AddComponent<SpriteRenderer>();
            piece.obj.AddComponent<DonutAlpha>();
        }
        Engine.Step();

        // The drop snaps the glaze to (0, 2.5) and shows its picture at once. After 1.1 s Number
        // is saved, the glaze gives way to the sprinkles, and the picture is part way through its
        // fade.
        Player.Drag(glaze.transform.position, donut.transform.position);
        Assert.Equal(new Vector2(0f, 2.5f), (Vector2)glaze.transform.position);
        Assert.True(glaze.obj.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Number"));
        Assert.False(glaze.gameObject.activeSelf);
        Assert.True(sprinkles.gameObject.activeSelf);
        Assert.InRange(glaze.obj.GetComponent<SpriteRenderer>().color.a, 0.3f, 0.7f);

        Player.Drag(sprinkles.transform.position, donut.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(7, PlayerPrefs.GetInt("DonutNumber"));
        Assert.True(sprinkles.obj.activeSelf);
        // LoadingScene is active within 3.1 s of the last drop, and the eating scene by 5.1 s.
        Engine.Run(2f);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Engine.Run(2f);
        Assert.Equal("吃甜甜圈", SceneManager.GetActiveScene().name);
        Engine.Step();
        Assert.NotNull(GameObject.Find("Donut7(Clone)"));
    }

    [Fact]
    public void TheDogEatsTwoBitesWithItsEyesOnTheDonutThenRefusesTheThird()
    {
        Engine.Reset("吃甜甜圈");
        PlayerPrefs.SetInt("DonutNumber", 5);
        EatDonut eat = Eating();
        // Two steps let the eating scene spawn the Donut5 clone at pos.
        Engine.Step();
        Engine.Step();
        GameObject donut = GameObject.Find("Donut5(Clone)");
        Assert.Equal(eat.pos, (Vector2)donut.transform.position);
        BoyIdle eyes = GameObject.Find("frontDoggy").GetComponent<BoyIdle>();
        // LeftEyeXState is private, so reflection reads the eye animation. Its currentTime follows
        // the pointer's x: 0 at x = -3 and 1 at x = 3.
        FieldInfo leftEyeX = typeof(BoyIdle).GetField("LeftEyeXState", BindingFlags.Instance | BindingFlags.NonPublic);

        Player.PointAt(eat.pos);
        // Holding the pointer down on the donut starts the eye tracking, which ends when it is
        // released.
        Input.mouseHeld = true;
        Engine.Step();
        Player.PointAt(new Vector2(-3f, -3f));
        Engine.Step();
        Assert.True(eyes.activate);
        Assert.Equal(0f, ((DragonBones.AnimationState)leftEyeX.GetValue(eyes)).currentTime);
        Player.PointAt(new Vector2(3f, -3f));
        Engine.Step();
        Assert.Equal(1f, ((DragonBones.AnimationState)leftEyeX.GetValue(eyes)).currentTime);
        // Holding over the mouth at (0, 1) for 0.2 s opens the mouth.
        Player.PointAt(new Vector2(0f, 1f));
        Engine.Run(0.2f);
        Assert.Equal(AnimaState.OPENINGMOUTH, eat.doggy.getAnimaState());
        Input.mouseHeld = false;
        Engine.Step();
        Assert.False(eyes.activate);

        // The first bite comes from releasing over the mouth above; the second comes from a fresh
        // drag. Each bite hides the donut and plays EAT, then after 1.1 s the donut is back at pos
        // and the dog is HAPPY.
        for (int bite = 1; bite <= 2; bite++)
        {
            if (bite == 2)
            {
                Player.Drag(eat.pos, new Vector2(0f, 1f));
            }
            Engine.Step();
            Assert.False(donut.activeSelf);
            Assert.Equal(AnimaState.EAT, eat.doggy.getAnimaState());
            Engine.Run(1.1f);
            Assert.True(donut.activeSelf);
            Assert.Equal(eat.pos, (Vector2)donut.transform.position);
            Assert.Equal(AnimaState.HAPPY, eat.doggy.getAnimaState());
        }

        // A third offer is refused with SHAKEHEAD and the donut stays visible. Within 2 s 制作甜甜圈 is
        // set to 1 and UI_Celebrate shows.
        Player.Drag(eat.pos, new Vector2(0f, 1f));
        Engine.Step();
        Assert.True(donut.activeSelf);
        Assert.Equal(AnimaState.SHAKEHEAD, eat.doggy.getAnimaState());
        Assert.Equal(0, PlayerPrefs.GetInt("制作甜甜圈"));
        Engine.Run(2f);
        Assert.Equal(1, PlayerPrefs.GetInt("制作甜甜圈"));
        Assert.True(eat.UI_Celebrate.activeSelf);
    }
}
