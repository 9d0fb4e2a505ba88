using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part for the snacks-and-toys scene. It opens the scene through
/// the loading screen, then drags each item as it appears to where it belongs, and prints what the
/// game's scripts make of it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Eventmanager scene8 = null;
        Engine.Reset("Entry");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "LoadingScene")
            {
                Scenes.Loading();
            }
            else if (scene.name == "Scene8")
            {
                scene8 = Scenes.Scene8();
            }
        };

        // The first scene: its button asks the loading screen for Scene8, as the map does.
        Scenes.MainCamera().LoadingScenes("Scene8");
        string shown = "";
        while (SceneManager.GetActiveScene().name != "Scene8")
        {
            Engine.Step();
            UnityEngine.UI.Text progress = GameObject.Find("Progress")?.GetComponent<UnityEngine.UI.Text>();
            if (progress && progress.text != shown && progress.text.EndsWith("0%"))
            {
                shown = progress.text;
                Console.WriteLine("Loading " + shown);
            }
        }
        Console.WriteLine("Scene opened: " + SceneManager.GetActiveScene().name);
        Engine.Run(0.5f);

        AnimaFSM dog = scene8.doggybehavior;
        Vector2 mouth = GameObject.Find("Mouth").transform.position;
        Vector2 box = GameObject.Find("ToyBox").transform.position;
        bool toyOffered = false;
        for (int i = 0; i < 8; i++)
        {
            GameObject item = scene8.obj.First(go => go.activeSelf);
            Vector2 home = item.transform.position;
            if (item.tag == "toy" && !toyOffered)
            {
                toyOffered = true;
                Player.Drag(home, mouth);
                Console.WriteLine($"{i + 1}. {item.name} (toy) offered to the mouth: the dog is {dog.getAnimaState()}");
                Engine.Run(0.5f);
            }
            bool snack = item.tag == "snack";
            Player.Drag(home, snack ? mouth : box);
            Console.WriteLine($"{i + 1}. {item.name} ({item.tag}) dropped {(snack ? "on the mouth" : "into the box")}: the dog is {dog.getAnimaState()}");
            Engine.Run(1.5f);
        }
        Engine.Run(3.5f);
        Console.WriteLine("Scene8 flag: " + PlayerPrefs.GetInt("Scene8"));
        Console.WriteLine("Celebration panel shown: " + scene8.UI_Celebrate.activeSelf);
    }
}
