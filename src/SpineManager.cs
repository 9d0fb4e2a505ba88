/*
 * Keeps a single SpineManager alive across scene loads. On Start it loads one DragonBones skeleton
 * and texture atlas into the shared factory, so CreateSpine can later build armatures by name.
 */
using UnityEngine;
using System.Collections;

public class SpineManager : Singleton<SpineManager>
{
    public SpineManager() { }

    // Use this for initialization    

    void Awake()
    {
        // A copy whose object is not the one Instance resolves to destroys its whole GameObject.
        if (SpineManager.Instance.gameObject != this.gameObject)
        {
            DestroyObject(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.transform.gameObject);
        }
    }

    void Start()
    {
        Init();
    }
    public void Init()
    {
        StartCoroutine(LoadSpine());
    }

    IEnumerator LoadSpine()
    {
        print("加载骨骼资源");
        DragonBones.UnityFactory.factory.LoadDragonBonesData("Sticker1LeftBottom/Sticker1LeftBottom_ske");
        DragonBones.UnityFactory.factory.LoadTextureAtlasData("Sticker1LeftBottom/Sticker1LeftBottom_tex");
        // Both loads are issued before this single yield.
        yield return 0;
    }

    public DragonBones.UnityArmatureComponent CreateSpine(string spineName)
    {
        DragonBones.UnityArmatureComponent spineAnimation = DragonBones.UnityFactory.factory.BuildArmatureComponent(spineName);
        Debug.Log(spineName);
        return spineAnimation;
    }
}
