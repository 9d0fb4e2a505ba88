using DragonBones;
using UnityEngine;

/// <summary>
/// A piece's replacement armature (DragProp.otherDragonObj): once the piece lands, the zone's
/// picture gives way to it, and when its clip completes a loop it counts the match for the piece.
/// </summary>
public class CheckDragon : MonoBehaviour
{
    bool isPlaying;

    void Awake()
    {
        GetComponent<UnityArmatureComponent>().AddEventListener(EventObject.LOOP_COMPLETE, FinishPlay);
    }

    public void StartPlay(SpriteRenderer zone)
    {
        zone.sprite = null;
        isPlaying = true;
    }

    void FinishPlay(string type, EventObject eventObject)
    {
        if (!isPlaying)
        {
            return;
        }
        isPlaying = false;

        // Counts the match as DragProp.FinishDragFunc does for a piece without a replacement.
        GameObject management = GameObject.Find("Management");
        DragManagement dragManagment = management.GetComponent<DragManagement>();
        if (dragManagment)
        {
            dragManagment.curDragObj = null;
            dragManagment.Chage();
        }
        else
        {
            management.GetComponent<Scene5Management>().Chage();
        }
    }
}
