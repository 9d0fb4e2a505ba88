/*
 * Shared enums for management stages, behaviour progress and character animation states, each with
 * explicit integer values so numbers stored or compared elsewhere stay stable.
 */
using UnityEngine;

public enum ManagementStage
{
    DragManagement = 0,
    Scene5Management = 1
}
public enum Behaviorstate
{
    INTIAL = 0,
    SPEAKING = 1,
    OPERATION = 2,
    FINISHED = 3,
    UNFINISHED = 4,
    ALLFINISHED = 5
}
public enum AnimaState
{
    IDLE = 0,
    TALK = 1,
    WALK = 2,
    EAT = 3,
    HAPPY = 4,
    CELEBRATE = 5,
    OPENINGMOUTH = 6,
    UPSET = 7,
    ANGRY = 8,
    SHAKEHEAD = 9,
    LEFTEYELEFTTORIGHT = 10,
    LEFTEYETOPTOBOTTOM = 11,
    RIGHTEYETOPTOBOTTON = 12,
    RIGHTEYELEFTTORIGHT = 13
}
