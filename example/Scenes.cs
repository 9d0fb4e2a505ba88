using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects that the game's scene files would hold, built in code with the values their
/// inspector fields would have.
/// </summary>
public static class Scenes
{
    public static GameObject Object(string name, float x = 0f, float y = 0f, UnityEngine.Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    public static T Add<T>(string name, float x = 0f, float y = 0f, UnityEngine.Transform parent = null) where T : Component
    {
        return Object(name, x, y, parent).AddComponent<T>();
    }

    /// <summary>
    /// A prefab: kept out of the scene until a script instantiates it.
    /// </summary>
    public static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        Engine.MakePrefab(prefab);
        return prefab;
    }

    /// <summary>
    /// A box that the drag-and-drop scripts hit: sized in world units, with a Rigidbody2D when it
    /// moves.
    /// </summary>
    public static GameObject Box(string name, float x, float y, float size, bool moves = false)
    {
        GameObject go = Object(name, x, y);
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        go.AddComponent<SpriteRenderer>();
        if (moves)
        {
            go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        }
        return go;
    }

    /// <summary>
    /// "Main Camera", tagged MainCamera, with LoadingScene on it.
    /// </summary>
    public static LoadingScene MainCamera()
    {
        GameObject go = Object("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0f, 0f, -10f);
        go.AddComponent<Camera>();
        return go.AddComponent<LoadingScene>();
    }

    public static LoadingScene Loading()
    {
        LoadingScene loading = MainCamera();
        loading.text = Add<Text>("Progress");
        loading.slider = Add<Image>("Bar");
        loading.slider.fillAmount = 0f;
        return loading;
    }

    /// <summary>
    /// The dog: AnimaFSM and DoggyBehavior, with the front armature (and its BoyIdle eyes) and the
    /// walking armature as children.
    /// </summary>
    public static AnimaFSM Dog(float x, float y)
    {
        GameObject dog = Object("Doggy", x, y);
        AnimaFSM fsm = dog.AddComponent<AnimaFSM>();
        fsm.audioSource = dog.AddComponent<AudioSource>();
        fsm.audioClip1 = new AudioClip();
        dog.AddComponent<DoggyBehavior>();
        UnityArmatureComponent front = Add<UnityArmatureComponent>("frontDoggy", x, y, dog.transform);
        front.gameObject.AddComponent<BoyIdle>().ArmatureBoyIdle = front;
        Add<UnityArmatureComponent>("walkingDoggy", x, y, dog.transform);
        return fsm;
    }

    /// <summary>
    /// Snacks and toys: four of each come one at a time; snacks go to the dog's mouth, toys into
    /// the box.
    /// </summary>
    public static Eventmanager Scene8()
    {
        MainCamera();
        AnimaFSM dog = Dog(0.73f, 1.5f);
        GameObject mouth = Box("Mouth", 0.73f, 0f, 1f);
        GameObject box = Box("ToyBox", -2.08f, 0f, 2f);
        Eventmanager manager = Add<Eventmanager>("Eventmanager");
        manager.doggybehavior = dog;
        manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
        manager.audioClip1 = new AudioClip();
        manager.audioSourceEffect = manager.gameObject.AddComponent<AudioSource>();
        manager.audioClipStar = new AudioClip();
        manager.ParticleStar = Prefab("ParticleStar");
        manager.UI_Celebrate = Object("UI_Celebrate");
        manager.UI_Celebrate.SetActive(false);
        manager.touch = Add<TouchTips>("Touch", 4f, -3f).gameObject;
        string[] names = { "Apple", "Biscuit", "Candy", "Milk", "Ball", "Car", "Doll", "Blocks" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject item = Box(names[i], 4f, -3f, 1.2f, true);
            item.tag = i < 4 ? "snack" : "toy";
            item.AddComponent<UnityArmatureComponent>();
            Scene8Touch touch = item.AddComponent<Scene8Touch>();
            touch.matchingTarget1 = mouth;
            touch.matchingTarget2 = box;
            touch.doggybehavior = dog;
            touch.audioSource = manager.audioSource;
            touch.audioClip1 = new AudioClip();
            touch.audioClip2 = new AudioClip();
            touch.audioClip3 = new AudioClip();
            touch.audioSourceEffect = manager.audioSourceEffect;
            touch.clipDrop = new AudioClip();
            manager.obj[i] = item;
        }
        return manager;
    }
}

/// <summary>
/// The player's pointer, given in world points and driven frame by frame.
/// </summary>
public static class Player
{
    public static void PointAt(Vector2 world)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
    }

    public static void Tap(Vector2 at)
    {
        PointAt(at);
        Input.mouseHeld = true;
        Engine.Step();
        Input.mouseHeld = false;
        Engine.Step();
    }

    /// <summary>
    /// Presses at from, moves the pointer a little each frame to to, holds it there a moment and
    /// releases.
    /// </summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
        PointAt(from);
        Input.mouseHeld = true;
        Engine.Step();
        while (from != to)
        {
            from = Vector2.MoveTowards(from, to, 0.25f);
            PointAt(from);
            Engine.Step();
        }
        Engine.Run(0.1f);
        Input.mouseHeld = false;
        Engine.Step();
    }
}
