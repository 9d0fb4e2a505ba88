/*
 * Makes two eye bones follow the mouse. It scrubs four DragonBones clips, one per eye and axis, to
 * a frame chosen from the pointer's offset. While activate is true, Update recomputes all four on
 * every frame; when it is false, Update pins the clips at a fixed time once they exist. Start must
 * run first, because it looks up the bones and records their starting global positions.
 */
using DragonBones;
using UnityEngine;

public class BoyIdle : MonoBehaviour
{
    public UnityArmatureComponent ArmatureBoyIdle;

    public float TurnDistance = 1.5f;

    public Vector2 firstLeftEyePos;
    public Vector2 firstRightEyePos;

    public bool activate;
    /// <summary>
    /// These stay null until UpdateBoyeyes first runs, and Update's else branch acts only once all
    /// four are set.
    /// </summary>
    DragonBones.AnimationState LeftEyeXState;
    DragonBones.AnimationState LeftEyeYState;
    DragonBones.AnimationState RightEyeXState;
    DragonBones.AnimationState RightEyeYState;

    public Bone _leftEyeBone;
    public Bone _rightEyeBone;
    // Start is called before the first frame update
    void Start()
    {
        _leftEyeBone = ArmatureBoyIdle.armature.GetBone("左眼珠");
        _rightEyeBone = ArmatureBoyIdle.armature.GetBone("右眼珠");

        firstLeftEyePos = new Vector2(_leftEyeBone.global.x, _leftEyeBone.global.y);
        firstRightEyePos = new Vector2(_rightEyeBone.global.x, _rightEyeBone.global.y);
    }

    // Update is called once per frame
    void Update()
    {
        if (activate)
        {
            UpdateBoyeyes();
        }
        else if (LeftEyeXState != null && LeftEyeYState != null && RightEyeXState != null && RightEyeYState != null)
        {
            // Holds every clip at time 0.1 instead of following the mouse.
            LeftEyeXState.currentTime = 0.1f;
            LeftEyeYState.currentTime = 0.1f;
            RightEyeXState.currentTime = 0.1f;
            RightEyeYState.currentTime = 0.1f;
        }
    }
    void UpdateBoyeyes()
    {
        // z only sets the depth of the unprojected point; only its x and y are used below.
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane));
        float _worldLookatLeftX = _leftEyeBone.global.x;//眼球效果

        // The offset from eye to pointer is clamped to ±TurnDistance, then mapped to a 0..1
        // fraction of the clip. With TurnDistance 1.5 and the pointer 0.75 right of the eye: 0.5 +
        // (0.75/1.5)·0.5 = 0.75. A pointer 1.5 or more to the left gives 0.
        float LeftbeanX_Distance = Mathf.Clamp(mousePosition.x - _worldLookatLeftX, -TurnDistance, TurnDistance);
        float LeftbeanYuanX_Distance = 0.5f + (LeftbeanX_Distance / TurnDistance) * 0.5f;//眼球效果
        // Each clip fades in as its own group with SameLayerAndGroup, so it fades out only layer-0
        // states of that group and the four clips stay applied together. Setting currentTime and
        // then stopping holds that single frame.
        LeftEyeXState = ArmatureBoyIdle.animation.FadeIn("leftEyeLeftToRight", -1f, 1, 0, "leftEyeLeftToRight", AnimationFadeOutMode.SameLayerAndGroup);
        LeftEyeXState.currentTime = LeftbeanYuanX_Distance * LeftEyeXState.totalTime;
        LeftEyeXState.resetToPose = false;
        LeftEyeXState.Stop();//眼球效果


        float _worldLookatLeftY = _leftEyeBone.global.y;//眼球效果
        // The sign is flipped because the clip runs top to bottom: a pointer above the eye gives a
        // fraction below 0.5, toward the clip's start.
        float LeftbeanY_Distance = -Mathf.Clamp(mousePosition.y - _worldLookatLeftY, -TurnDistance, TurnDistance);
        float LeftbeanYuanY_Distance = 0.5f + (LeftbeanY_Distance / TurnDistance) * 0.5f;//眼球效果
        LeftEyeYState = ArmatureBoyIdle.animation.FadeIn("leftEyeTopToBottom", -1f, 1, 0, "leftEyeTopToBottom", AnimationFadeOutMode.SameLayerAndGroup);
        LeftEyeYState.currentTime = LeftbeanYuanY_Distance * LeftEyeYState.totalTime;
        LeftEyeYState.resetToPose = false;
        LeftEyeYState.Stop();//眼球效果

        float _worldLookatRightX = _rightEyeBone.global.x;//眼球效果
        float RightbeanX_Distance = Mathf.Clamp(mousePosition.x - _worldLookatRightX, -TurnDistance, TurnDistance);
        float RightbeanYuanX_Distance = 0.5f + (RightbeanX_Distance / TurnDistance) * 0.5f;//眼球效果
        RightEyeXState = ArmatureBoyIdle.animation.FadeIn("rightEyeLeftToRight", -1f, 1, 0, "rightEyeLeftToRight", AnimationFadeOutMode.SameLayerAndGroup);
        RightEyeXState.currentTime = RightbeanYuanX_Distance * RightEyeXState.totalTime;
        RightEyeXState.resetToPose = false;
        RightEyeXState.Stop();//眼球效果

        float _worldLookatRightY = _rightEyeBone.global.y;//眼球效果
        float RightbeanY_Distance = -Mathf.Clamp(mousePosition.y - _worldLookatRightY, -TurnDistance, TurnDistance);
        float RightbeanYuanY_Distance = 0.5f + (RightbeanY_Distance / TurnDistance) * 0.5f;//眼球效果
        RightEyeYState = ArmatureBoyIdle.animation.FadeIn("rightEyeTopToBottom", -1f, 1, 0, "rightEyeTopToBottom", AnimationFadeOutMode.SameLayerAndGroup);
        RightEyeYState.currentTime = RightbeanYuanY_Distance * RightEyeYState.totalTime;
        RightEyeYState.resetToPose = false;
        RightEyeYState.Stop();//眼球效果
    }

    /// <summary>
    /// Writes both bones' global x and y directly. Nothing in this class calls it; the positions
    /// saved in Start have the same Vector2 form.
    /// </summary>
    public void SetEyeBonePos(Vector2 left,Vector2 right)
    {
        _leftEyeBone.global.x = left.x;
        _leftEyeBone.global.y = left.y;

        _rightEyeBone.global.x = right.x;
        _rightEyeBone.global.y = right.y;
    }
}
