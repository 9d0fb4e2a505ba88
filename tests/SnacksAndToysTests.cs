/*
 * Plays Scene8 to completion: each item tagged snack must be dragged to the dog's mouth, and each
 * item tagged toy to the toy box, with one item shown at a time. Open resets and builds the scene,
 * then waits half a second for the first item and the hint. Current returns the single active item
 * and fails if none or several are active. The dog's animation state is read after each drop to
 * check its reaction.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SnacksAndToysTests
{
    static Eventmanager Open()
    {
        Engine.Reset("Scene8");
        Eventmanager scene = Scenes.Scene8();
        Engine.Run(0.5f);
        return scene;
    }

    static GameObject Current(Eventmanager scene)
    {
        return scene.obj.Single(item => item.activeSelf);
    }

    [Fact]
    public void SnacksAreEatenToysGoInTheBoxThenTheSceneIsDone()
    {
        Eventmanager scene = Open();
        TouchTips hint = scene.touch.GetComponent<TouchTips>();
        string firstKind = Current(scene).tag;
        Assert.True(hint.gameObject.activeSelf);
        // The hint's end x depends on the current item's kind: -2.08 for a toy and 0.73 for a
        // snack.
        Assert.Equal(firstKind == "toy" ? -2.08f : 0.73f, hint.endPos.x);
        float away = Vector3.Distance(hint.transform.position, hint.endPos);
        Engine.Run(0.2f);
        // The hint is moving toward endPos, so its distance shrinks within 0.2 s.
        Assert.True(Vector3.Distance(hint.transform.position, hint.endPos) < away);
        Vector2 mouth = GameObject.Find("Mouth").transform.position;
        Vector2 box = GameObject.Find("ToyBox").transform.position;
        bool toyOffered = false;
        bool eaten = false;
        bool otherKind = false;

        // Eight drops, one per item; the loop expects exactly eight items in the scene.
        for (int i = 0; i < 8; i++)
        {
            GameObject item = Current(scene);
            Vector2 home = item.transform.position;
            if (item.tag != firstKind && !otherKind)
            {
                // The first item of the other kind brings the hint back, pointing where it goes.
                otherKind = true;
                Assert.True(hint.gameObject.activeSelf);
                Assert.Equal(item.tag == "toy" ? -2.08f : 0.73f, hint.endPos.x);
            }
            if (item.tag == "toy" && !toyOffered)
            {
                toyOffered = true;
                // The first toy is also tried on the mouth: the dog turns angry and the toy
                // springs back, staying the current item.
                Player.Drag(home, mouth);
                Assert.Equal(AnimaState.ANGRY, scene.doggybehavior.getAnimaState());
                Engine.Run(0.5f);
                Assert.Same(item, Current(scene));
                Assert.Equal(home, (Vector2)item.transform.position);
            }
            bool snack = item.tag == "snack";
            Player.Drag(home, snack ? mouth : box);
            Assert.False(hint.gameObject.activeSelf);
            Assert.True(snack ? scene.doggybehavior.getAnimaState() == AnimaState.EAT : item.activeSelf);
            // An eaten snack disappears within 0.1 s, while a toy takes up to 0.8 s to go into the
            // box.
            Engine.Run(snack ? 0.1f : 0.8f);
            Assert.False(item.activeSelf);
            if (snack && !eaten)
            {
                // Eating goes on to happy after one loop, and happy back to idle.
                eaten = true;
                Engine.Run(1f);
                Assert.Equal(AnimaState.HAPPY, scene.doggybehavior.getAnimaState());
                Engine.Run(1.1f);
                Assert.Equal(AnimaState.IDLE, scene.doggybehavior.getAnimaState());
            }
        }

        Assert.Equal(AnimaState.CELEBRATE, scene.doggybehavior.getAnimaState());
        Assert.NotNull(GameObject.Find("ParticleStar(Clone)"));
        // The completion flag is saved only after the celebration has run for 3 seconds.
        Assert.Equal(0, PlayerPrefs.GetInt("Scene8"));
        Engine.Run(3f);
        Assert.Equal(1, PlayerPrefs.GetInt("Scene8"));
        Assert.True(scene.UI_Celebrate.activeSelf);
    }

    [Fact]
    public void ASnackInTheBoxSinksButUpsetsTheDog()
    {
        Eventmanager scene = Open();
        GameObject snack = scene.obj.First(item => item.tag == "snack");
        // Leaves only the snack active, so the drag picks it up alone.
        scene.obj.Where(item => item != snack).ToList().ForEach(item => item.SetActive(false));
        snack.SetActive(true);

        Player.Drag(snack.transform.position, GameObject.Find("ToyBox").transform.position);
        Assert.Equal(AnimaState.UPSET, scene.doggybehavior.getAnimaState());
        // A snack dropped in the box still counts as placed, so it is removed and the dog returns
        // to idle.
        Assert.True(snack.GetComponent<Scene8Touch>().isTrue);
        Engine.Run(1.2f);
        Assert.False(snack.activeSelf);
        Assert.Equal(AnimaState.IDLE, scene.doggybehavior.getAnimaState());
    }
}
