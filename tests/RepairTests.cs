/*
 * Exercises Scene5Management's two-level progress: each big step shows one of its sorts, and each
 * sort is a chain of small steps in which exactly one of three draggable pieces matches the step's
 * zone. Sort builds such chains and Place drags a piece onto a zone, then steps once. Finishing a
 * small step reveals the next one and swaps the audio clip. Finishing a big step zooms the camera,
 * spawns stars and then advances; the last big step saves the flag and loads the main scene after
 * loadTime.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RepairTests
{
    /// <summary>
    /// An arrangement of small steps; in each, one piece fits the step's zone and two don't.
    /// </summary>
    static Scene5_Sort Sort(string name, int smallSteps)
    {
        Scene5_Sort sort = new Scene5_Sort { sortObj = Scenes.Object(name), step = new Scene5_SmallStep[smallSteps] };
        for (int i = 0; i < smallSteps; i++)
        {
            // Zones sit at y 2 and pieces at y -3 with x -4, -2 and 0, far enough apart that a
            // drop lands only on the intended target.
            GameObject zone = Scenes.Box(name + "Zone" + i, 0f, 2f, 1.5f);
            zone.transform.parent = sort.sortObj.transform;
            GameObject[] pieces = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                DragProp piece = Scenes.Box(name + "Piece" + i + j, -4f + 2f * j, -3f, 1f, true).AddComponent<DragProp>();
                piece.transform.parent = sort.sortObj.transform;
                piece.managementStage = ManagementStage.Scene5Management;
                piece.bDragon = false;
                // Only piece 0's matchName equals the zone's name; the other two use a name no
                // zone has, so dropping them counts as wrong.
                piece.matchName = j == 0 ? zone.name : "NoZone";
                pieces[j] = piece.gameObject;
            }
            sort.step[i] = new Scene5_SmallStep { obj = pieces, matchObj = zone, audioClip = new AudioClip() };
        }
        return sort;
    }

    static void Place(GameObject piece, GameObject zone)
    {
        Player.Drag(piece.transform.position, zone.transform.position);
        Engine.Step();
    }

    [Fact]
    public void SmallStepsThenBigStepsAdvanceAndTheLastOneSavesAndLeaves()
    {
        Engine.Reset("Scene5");
        LoadingScene loading = Scenes.MainCamera();
        Scene5Management repair = Scenes.Add<Scene5Management>("Management");
        repair.loadScene = loading;
        repair.loadTime = 3f;
        repair.sceneName = "scene5";
        repair.audioSource = repair.gameObject.AddComponent<AudioSource>();
        repair.ClipStars = new AudioClip();
        repair.camera = loading.transform;
        repair.cameraSpeed = 15f;
        repair.cameraTargetPos = new Vector3(1f, 1f, -5f);
        repair.ParticleStars = Scenes.Prefab("ParticleStars");
        repair.step = new[]
        {
            new Scene5_BigStep { sort = new[] { Sort("Left", 2), Sort("Right", 2) } },
            new Scene5_BigStep { sort = new[] { Sort("Middle", 1) } },
            new Scene5_BigStep { sort = new[] { Sort("Last", 1) } }
        };
        Engine.Step();
        // Two steps let the start logic run and pick a sort before currentId is read.
        Engine.Step();

        Scene5_Sort chosen = repair.step[0].sort[repair.step[0].currentId];
        Assert.Equal(1, repair.step[0].sort.Count(sort => sort.sortObj.activeSelf));
        Assert.True(chosen.sortObj.activeSelf);
        Scene5_SmallStep first = chosen.step[0];
        Scene5_SmallStep second = chosen.step[1];
        Assert.True(first.obj.All(piece => piece.activeSelf) && first.matchObj.activeSelf);
        Assert.False(second.obj.Any(piece => piece.activeSelf) || second.matchObj.activeSelf);
        Assert.Same(first.audioClip, repair.audioSource.clip);
        // Pieces are shuffled among the three slots, so only the set of x positions is fixed, not
        // which piece holds which slot.
        Assert.Equal(new[] { -4f, -2f, 0f }, first.obj.Select(piece => piece.transform.position.x).OrderBy(x => x));

        // Shuffled again, a piece dropped wrong glides back to where it now stands.
        Vector2 home = first.obj[1].transform.position;
        // RandPos can leave a piece where it was, so it is rerun until piece 1 actually moves,
        // proving the return target follows the shuffle.
        while ((Vector2)first.obj[1].transform.position == home)
        {
            repair.RandPos();
        }
        Engine.Step();
        home = first.obj[1].transform.position;
        Place(first.obj[1], first.matchObj);
        Engine.Run(1f);
        Assert.Equal(home, (Vector2)first.obj[1].transform.position);
        Assert.Equal(0, repair.curSmallStep);

        Place(first.obj[0], first.matchObj);
        Assert.Equal(1, repair.curSmallStep);
        Assert.False(first.obj.Any(piece => piece.activeSelf) || first.matchObj.activeSelf);
        Assert.True(second.obj.All(piece => piece.activeSelf) && second.matchObj.activeSelf);
        Assert.Same(second.audioClip, repair.audioSource.clip);

        // The big step ends: the camera zooms in, stars play, then the next big step starts.
        Place(second.obj[0], second.matchObj);
        // The zoom switches to perspective and moves toward cameraTargetPos at cameraSpeed; at 15
        // it arrives within one second.
        Assert.False(Camera.main.orthographic);
        Engine.Run(1f);
        Assert.Equal(repair.cameraTargetPos, Camera.main.transform.position);
        Assert.NotNull(GameObject.Find("ParticleStars(Clone)"));
        Engine.Run(1f);
        Assert.Equal(1, repair.curBigStep);
        Assert.True(Camera.main.orthographic);
        // Advancing restores orthographic mode and the position 0, 0, -10, and hides the finished
        // sort.
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
        Assert.False(chosen.sortObj.activeSelf);
        Scene5_SmallStep middle = repair.step[1].sort[0].step[0];
        Assert.True(middle.obj.All(piece => piece.activeSelf));

        // A zoom still under way when the wait ends stops, and the camera stays where it was put back.
        repair.cameraSpeed = 1f;
        Place(middle.obj[0], middle.matchObj);
        // At speed 1 the zoom has not arrived when the wait ends after about two seconds; the
        // camera is put back, and it must still be there half a second later.
        Engine.Run(2.1f);
        Assert.Equal(2, repair.curBigStep);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
        Scene5_SmallStep last = repair.step[2].sort[0].step[0];

        Place(last.obj[0], last.matchObj);
        Engine.Run(2.8f);
        Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
        // At 2.8 s the flag is not yet saved; at 3.1 s, past loadTime of 3, it is, and the loading
        // scene then targets MainScene.
        Assert.Equal(0, PlayerPrefs.GetInt("scene5"));
        Engine.Run(0.3f);
        Assert.Equal(1, PlayerPrefs.GetInt("scene5"));
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("MainScene", loading.GetNextSceneName());
    }
}
