/*
 * Tests scene 3 through Event3. Three knives are dragged into the trench and fill its slots in
 * order; only then do the two plugs appear and go into their sockets. After that the scene is
 * marked done, with particles and a celebration. Piece builds a Scene3Touch with a match target
 * and rest rotation, and Scene3 fills Event3.obj with the plugs first and the knives after.
 */
using UnityEngine;
using Xunit;

public class KnivesTests
{
    static Scene3Touch Piece(string name, float x, float y, GameObject target, AnimaFSM dog)
    {
        GameObject go = Scenes.Box(name, x, y, 1f, true);
        Scene3Touch piece = go.AddComponent<Scene3Touch>();
        piece.matchingTarget = target;
        piece.doggybehavior = dog;
        // angleZ is the rest rotation that a piece returns to: 30° about z, checked after a miss.
        piece.angleZ = 30f;
        piece.audioSource = go.AddComponent<AudioSource>();
        piece.audioClip1 = new AudioClip();
        return piece;
    }

    /// <summary>
    /// Three knives go in the trench's slots; then the two plugs, P2 and P3, go in their sockets.
    /// </summary>
    static Event3 Scene3()
    {
        Scenes.MainCamera();
        AnimaFSM dog = Scenes.Dog(5f, 2f);
        GameObject trench = Scenes.Box("Trench", -4f, -2f, 3f);
        for (int i = 0; i < 3; i++)
        {
            // Slots sit at x = -5.5, -4 and -2.5 under the trench. The knives end up on them in
            // order, Knife2 on Slot0 and so on.
            Scenes.Add<MatchingTarget>("Slot" + i, -5.5f + 1.5f * i, -2f, trench.transform);
        }
        Event3 scene = Scenes.Add<Event3>("Event3");
        scene.doggybehavior = dog;
        scene.audioSource = scene.gameObject.AddComponent<AudioSource>();
        scene.audioClip1 = new AudioClip();
        scene.audioSourceEffect = scene.gameObject.AddComponent<AudioSource>();
        scene.audioClipStar = new AudioClip();
        scene.ParticleFinish = Scenes.Prefab("ParticleFinish");
        scene.UI_Celebrate = Scenes.Object("UI_Celebrate");
        scene.UI_Celebrate.SetActive(false);
        // The touch hint starts hidden and is expected to show once the knives are done.
        TouchTips hint = Scenes.Add<TouchTips>("Touch", 1f, -3f);
        hint.endPos = new Vector2(2f, 2f);
        scene.touch = hint.gameObject;
        scene.touch.SetActive(false);
        for (int i = 0; i < 2; i++)
        {
            string name = i == 0 ? "P2" : "P3";
            Scene3Touch plug = Piece(name, 1f + 2f * i, -3f, Scenes.Box("Socket" + i, 2f + 2f * i, 2f, 1f), dog);
            // Each plug has a Plug1 child with Plug scale 1.5, plus a Plug2 or Plug3 child.
            Scenes.Add<SpriteRenderer>("Plug1", plug.transform.position.x, -3f, plug.transform).gameObject.AddComponent<Plug>().scale = 1.5f;
            Scenes.Add<SpriteRenderer>(i == 0 ? "Plug2" : "Plug3", plug.transform.position.x, -3f, plug.transform);
            // obj[0] and obj[1] are the plugs P2 and P3, at x = 1 and 3. Their sockets are at (2,
            // 2) and (4, 2).
            scene.obj[i] = plug.gameObject;
        }
        for (int i = 2; i < 5; i++)
        {
            // The knives take obj[2] to obj[4], at x = -2, 0 and 2 and y = 2.
            scene.obj[i] = Piece("Knife" + i, -6f + 2f * i, 2f, trench, dog).gameObject;
        }
        return scene;
    }

    [Fact]
    public void KnivesFillTheTrenchThenPlugsTheSocketsThenTheSceneIsDone()
    {
        Engine.Reset("Scene3");
        Event3 scene = Scene3();
        Engine.Step();
        Engine.Step();
        Assert.Equal(AnimaState.TALK, scene.doggybehavior.getAnimaState());
        Assert.False(scene.obj[0].activeSelf || scene.obj[1].activeSelf);

        // Picked up only at its home spot; dropped elsewhere it drifts home.
        GameObject knife = scene.obj[2];
        // A press at x = -2.8 is 0.8 from the knife at -2, outside its half-width of 0.5, so
        // nothing is picked up.
        Player.Drag(new Vector2(-2.8f, 2f), new Vector2(0f, 0f));
        Assert.Equal(new Vector2(-2f, 2f), (Vector2)knife.transform.position);
        Player.Drag(new Vector2(-2f, 2f), new Vector2(0f, 0f));
        Assert.NotEqual(new Vector2(-2f, 2f), (Vector2)knife.transform.position);
        // Within 0.5 s the knife is back home at its 30° rotation.
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(-2f, 2f), (Vector2)knife.transform.position);
        Assert.Equal(Quaternion.Euler(0f, 0f, 30f).eulerAngles, knife.transform.localRotation.eulerAngles);

        for (int i = 2; i < 5; i++)
        {
            // Each knife drop on the trench centre is matched at once (isTrue, HAPPY). After 1 s
            // every slot reports completed and holds its knife.
            Player.Drag(scene.obj[i].transform.position, new Vector2(-4f, -2f));
            Assert.Equal(AnimaState.HAPPY, scene.doggybehavior.getAnimaState());
            Assert.True(scene.obj[i].GetComponent<Scene3Touch>().isTrue);
        }
        Engine.Run(1f);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(GameObject.Find("Slot" + i).GetComponent<MatchingTarget>().IsCompeted());
            Assert.Equal(GameObject.Find("Slot" + i).transform.position, scene.obj[i + 2].transform.position);
        }
        // With the knives done, both plugs and the touch hint show and audioClip1 is loaded; the
        // done key is still 0.
        Assert.True(scene.obj[0].activeSelf && scene.obj[1].activeSelf && scene.touch.activeSelf);
        Assert.Same(scene.audioClip1, scene.audioSource.clip);
        Assert.Equal(0, PlayerPrefs.GetInt("刀具归类安全插座场景"));

        // The first plug settles at (2, 1.9), just below its socket at (2, 2). Plug1 shows at more
        // than 1.4 scale and shrinks to about 1 within 1 s.
        Player.Drag(new Vector2(1f, -3f), new Vector2(2f, 2f));
        Transform plug1 = scene.obj[0].transform.Find("Plug1");
        Assert.True(plug1.gameObject.activeSelf);
        Assert.Equal(new Vector2(2f, 1.9f), (Vector2)scene.obj[0].transform.position);
        Assert.True(plug1.localScale.x > 1.4f);
        Engine.Run(1f);
        Assert.InRange(plug1.localScale.x, 0.99f, 1f);

        // The second plug finishes the scene on the next step: the key becomes 1, particles spawn
        // and the star sound plays. UI_Celebrate only shows within 1.5 s.
        Player.Drag(new Vector2(3f, -3f), new Vector2(4f, 2f));
        Engine.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("刀具归类安全插座场景"));
        Assert.NotNull(GameObject.Find("ParticleFinish(Clone)"));
        Assert.True(scene.audioSourceEffect.isPlaying);
        Assert.False(scene.UI_Celebrate.activeSelf);
        Engine.Run(1.5f);
        Assert.True(scene.UI_Celebrate.activeSelf);
    }
}
