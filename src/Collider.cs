/*
 * Marks one target spot as done by playing its DragonBones animation once. When that loop ends, it
 * clears isTrue on the MakeConutRaw found on "Needle", so the needle can return home and be used
 * again. bActive stays true once PlayObj sets it, and both MakeConutRaw and DropEvent read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Collider : MonoBehaviour
{
    public DragonBones.UnityArmatureComponent obj;//任务完成动画

    public bool bActive;

    private MakeConutRaw MCR;
    // Start is called before the first frame update
    void Start()
    {
        MCR = GameObject.Find("Needle").GetComponent<MakeConutRaw>();
        obj.AddEventListener("loopComplete", AnimationCompeted);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayObj()
    {
        obj.gameObject.SetActive(true);
        obj.animation.Play("newAnimation", 1);
        bActive = true;
    }
    void AnimationCompeted(string type, DragonBones.EventObject eventObject)
    {
        switch (type)
        {

            case "loopComplete":
                if (eventObject.animationState.name == "newAnimation")
                {
                    MCR.isTrue = false;
                }
                break;




        }


    }
}
