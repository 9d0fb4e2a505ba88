/*
 * Tests DragManagement rounds. DragProp pieces are dragged onto zone sprites whose object name
 * equals the piece's matchName, and matches are counted into curmatchCount. When the count reaches
 * matchCount for the current step, the dog celebrates, sceneName is set to 1 in PlayerPrefs and
 * UI_Celebrate shows. The helpers build the manager, the pieces and the zones, and the tests cover
 * misses, replacement armatures, multi-use pieces, related pieces and multi-step rounds.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

public class DragRoundTests
{
    /// <summary>
    /// matchCount gives the number of matches each step needs, and matchStep is its length, so
    /// Rounds(1, 2) means two steps needing 1 and then 2 matches.
    /// </summary>
    static DragManagement Rounds(params int[] matchCount)
    {
        Scenes.MainCamera();
        AnimaFSM dog = Scenes.Dog(5f, 2f);
        DragManagement management = Scenes.Add<DragManagement>("Management");
        management.doggyBehavior = dog.GetComponent<DoggyBehavior>();
        management.audioSource = management.gameObject.AddComponent<AudioSource>();
        management.audioSourceEffect = management.gameObject.AddComponent<AudioSource>();
        management.effectStars = new AudioClip();
        management.TrueMusic = new[] { new AudioClip() };
        management.ParticleFinish = Scenes.Prefab("ParticleFinish");
        management.arrowPrefab = Scenes.Prefab("Arrow");
        management.arrowPrefab.AddComponent<UnityArmatureComponent>();
        management.UI_Celebrate = Scenes.Object("UI_Celebrate");
        management.UI_Celebrate.SetActive(false);
        management.matchCount = matchCount;
        management.matchStep = matchCount.Length;
        management.sceneName = "scene4";
        return management;
    }

    /// <summary>
    /// Pieces sit at y = -3. arrowDragonName and dragDragonName are the animation names played on
    /// the arrow and on the piece.
    /// </summary>
    static DragProp Piece(string name, float x, string zone)
    {
        GameObject go = Scenes.Box(name, x, -3f, 1f, true);
        go.AddComponent<UnityArmatureComponent>();
        DragProp piece = go.AddComponent<DragProp>();
        piece.matchName = zone;
        piece.arrowDragonName = "arrow";
        piece.dragDragonName = "finish";
        piece.audioSource = go.AddComponent<AudioSource>();
        piece.audioClip_true = new AudioClip();
        piece.audioClip_false = new AudioClip();
        piece.sprite = new Sprite();
        return piece;
    }

    /// <summary>
    /// The zone gets a non-null sprite, so a later assert can see it replaced by the piece's sprite
    /// or cleared.
    /// </summary>
    static SpriteRenderer Zone(string name, float x)
    {
        SpriteRenderer zone = Scenes.Box(name, x, 2f, 1.5f).GetComponent<SpriteRenderer>();
        zone.sprite = new Sprite();
        return zone;
    }

    /// <summary>
    /// The pieces form one MatchObj group. The two steps let the manager set up the group and start
    /// the dog talking before the test continues.
    /// </summary>
    static void Group(DragManagement management, params DragProp[] pieces)
    {
        management.matchObj = new[] { new MatchObj { matchObj = pieces.Select(piece => piece.gameObject).ToArray() } };
        Engine.Step();
        Engine.Step();
    }

    static AnimaState Dog()
    {
        return GameObject.Find("Doggy").GetComponent<AnimaFSM>().getAnimaState();
    }

    [Fact]
    public void PiecesMatchTheirZonesUntilTheStepIsCountedThenTheSceneIsDone()
    {
        Engine.Reset("Scene4");
        DragManagement management = Rounds(3);
        DragProp sock = Piece("Sock", -4f, "Basket");
        DragProp cup = Piece("Cup", -2f, "Shelf");
        DragProp seed = Piece("Seed", 0f, "Pot");
        seed.useNum = 2;
        SpriteRenderer basket = Zone("Basket", -4f);
        SpriteRenderer shelf = Zone("Shelf", -1f);
        SpriteRenderer pot = Zone("Pot", 2f);
        // Two zones share the name Pot, so a piece with several uses can be refused by one Pot and
        // accepted by the other.
        SpriteRenderer otherPot = Zone("Pot", 4f);
        // otherDragonObj is a hidden replacement armature with CheckDragon, which takes the
        // piece's place on a match.
        cup.otherDragonObj = Scenes.Add<UnityArmatureComponent>("CupDragon", 0f, 5f).gameObject;
        cup.otherDragonObj.AddComponent<CheckDragon>();
        cup.otherDragonObj.SetActive(false);
        Group(management, sock, cup, seed);
        Assert.Equal(AnimaState.TALK, Dog());
        // The x positions are compared sorted, so the pieces may trade places within the group as
        // long as -4, -2 and 0 are all still used.
        Assert.Equal(new[] { -4f, -2f, 0f }, new[] { sock, cup, seed }.Select(piece => piece.transform.position.x).OrderBy(x => x));

        // While a piece is held the arrow shows and replays its own clip; a miss glides it home.
        List<string> arrowLoops = new List<string>();
        // The listener records every completed loop of the arrow armature. Two "arrow" entries in
        // 2.1 s show that the clip repeats while the piece is held.
        management.GetArrow().GetComponent<UnityArmatureComponent>().AddEventListener(EventObject.LOOP_COMPLETE, (type, e) => arrowLoops.Add(e.animationState.name));
        Vector2 home = sock.transform.position;
        Player.PointAt(home);
        Input.mouseHeld = true;
        Engine.Run(2.1f);
        Assert.True(management.GetArrow().activeSelf);
        Assert.Equal(new[] { "arrow", "arrow" }, arrowLoops);
        Assert.Equal(AnimaState.IDLE, Dog());
        // A drop on no zone hides the arrow, plays audioClip_false and makes the dog SHAKEHEAD.
        // The piece is home within 1 s.
        Player.Drag(home, new Vector2(0f, 0f));
        Assert.False(management.GetArrow().activeSelf);
        Assert.Same(sock.audioClip_false, sock.audioSource.clip);
        Engine.Run(1f);
        Assert.Equal(home, (Vector2)sock.transform.position);
        Assert.Equal(AnimaState.SHAKEHEAD, Dog());

        // A hit snaps the sock onto the basket. After 1.1 s the sock is gone, the basket shows the
        // sock's sprite and the count goes to 1 with the dog HAPPY.
        Player.Drag(home, basket.transform.position);
        Assert.Equal(basket.transform.position, sock.transform.position);
        Engine.Run(1.1f);
        Assert.False(sock.gameObject.activeSelf);
        Assert.Same(sock.sprite, basket.sprite);
        Assert.Equal(1, management.curmatchCount);
        Assert.Equal(AnimaState.HAPPY, Dog());

        // The replacement armature takes over and counts the match.
        Player.Drag(cup.transform.position, shelf.transform.position);
        // The cup is disabled and both its sprite and the shelf's are cleared, so only the
        // replacement armature shows at the shelf.
        Assert.True(cup.otherDragonObj.activeSelf);
        Assert.Equal(shelf.transform.position, cup.otherDragonObj.transform.position);
        Assert.False(cup.enabled);
        Assert.Null(shelf.sprite);
        Assert.Null(cup.GetComponent<SpriteRenderer>().sprite);
        Engine.Run(1.1f);
        Assert.Equal(2, management.curmatchCount);

        // Two uses: the first comes back, the same pot is refused, the other pot counts.
        home = seed.transform.position;
        Player.Drag(home, pot.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(home, (Vector2)seed.transform.position);
        Assert.Equal(2, management.curmatchCount);
        Player.Drag(home, pot.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(home, (Vector2)seed.transform.position);
        Assert.Same(seed.audioClip_false, seed.audioSource.clip);
        Player.Drag(home, otherPot.transform.position);
        Engine.Run(1.1f);
        Assert.False(seed.gameObject.activeSelf);
        // The third match reaches matchCount 3, which brings CELEBRATE and the finish particles at
        // once. The PlayerPrefs key and UI_Celebrate follow within 1.2 s.
        Assert.Equal(3, management.curmatchCount);
        Assert.Equal(AnimaState.CELEBRATE, Dog());
        Assert.NotNull(GameObject.Find("ParticleFinish(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("scene4"));
        Engine.Run(1.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("scene4"));
        Assert.True(management.UI_Celebrate.activeSelf);
    }

    [Fact]
    public void RelatedPiecesCountOnceTheirPooledUsesAreSpentAndOnlyOnePieceMovesAtATime()
    {
        Engine.Reset("Scene4");
        DragManagement management = Rounds(5);
        DragProp hat = Piece("Hat", -4f, "Hook");
        DragProp scarf = Piece("Scarf", -2f, "Hook");
        // Hat and scarf point at each other through relevancy and share their uses: the hat's hit
        // sends it home with nothing counted, and the scarf's hit then counts once.
        hat.relevancy = scarf;
        scarf.relevancy = hat;
        DragProp bag = Piece("Bag", 2f, "Hook");
        DragProp coat = Piece("Coat", 2f, "Hook");
        SpriteRenderer hook = Zone("Hook", -3f);
        SpriteRenderer otherHook = Zone("Hook", 0f);
        // Each MatchObj here holds a single piece.
        management.matchObj = new[] { new MatchObj { matchObj = new[] { hat.gameObject } }, new MatchObj { matchObj = new[] { scarf.gameObject } } };
        Engine.Step();

        Player.Drag(hat.transform.position, hook.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(new Vector2(-4f, -3f), (Vector2)hat.transform.position);
        Assert.Equal(0, management.curmatchCount);
        Player.Drag(scarf.transform.position, otherHook.transform.position);
        Engine.Run(1.1f);
        Assert.False(scarf.gameObject.activeSelf);
        Assert.Equal(1, management.curmatchCount);

        // Bag and coat start on the same spot, and one drag from there may move only one of them.
        Player.Drag(new Vector2(2f, -3f), new Vector2(2f, 0f));
        Assert.Equal(1, new[] { bag, coat }.Count(piece => piece.transform.position.y > -3f));
    }

    [Fact]
    public void EachStepIsCountedOnItsOwnAndCelebrated()
    {
        Engine.Reset("Scene4");
        DragManagement management = Rounds(1, 2);
        // The empty matchObj array leaves the pieces ungrouped.
        DragProp[] pieces = { Piece("Sock", -4f, "Basket"), Piece("Shoe", -2f, "Basket"), Piece("Boot", 0f, "Basket") };
        SpriteRenderer basket = Zone("Basket", 0f);
        management.matchObj = new MatchObj[0];
        Engine.Step();

        Player.Drag(pieces[0].transform.position, basket.transform.position);
        Engine.Run(1.1f);
        // Step 1 needs one match. Completing it sets curmatchStep to 1 and sets curmatchCount back
        // to 0, celebrates, and marks the scene done.
        Assert.Equal(1, management.curmatchStep);
        Assert.Equal(0, management.curmatchCount);
        Assert.Equal(AnimaState.CELEBRATE, Dog());
        Engine.Run(1.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("scene4"));
        Assert.True(management.UI_Celebrate.activeSelf);

        // UI_Celebrate is hidden again so the final assert sees step 2 show it afresh.
        management.UI_Celebrate.SetActive(false);
        Player.Drag(pieces[1].transform.position, basket.transform.position);
        Engine.Run(1.1f);
        // One match in step 2 gives only HAPPY; the second reaches the step's count of 2 and
        // celebrates.
        Assert.Equal(AnimaState.HAPPY, Dog());
        Assert.Equal(1, management.curmatchStep);
        Player.Drag(pieces[2].transform.position, basket.transform.position);
        Engine.Run(1.1f);
        Assert.Equal(2, management.curmatchCount);
        Assert.Equal(AnimaState.CELEBRATE, Dog());
        Engine.Run(1.2f);
        Assert.True(management.UI_Celebrate.activeSelf);
    }
}
