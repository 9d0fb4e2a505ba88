/*
 * Maps a higher-level behaviour state onto AnimaFSM. Each Behaviorstate has a do method that sets
 * one AnimaState, on its first frame only, using the same latch pattern as AnimaFSM. It also
 * listens for loop completion on the front armature and returns finished clips to idle, chaining
 * eat into happy2 first. A completed talk clip also resets the behaviour state to INTIAL. Start
 * must find AnimaFSM on the same GameObject and the frontDoggy child before any event arrives.
 */
using DragonBones;
using UnityEngine;

public class DoggyBehavior : MonoBehaviour
{
    public string Talkstr;

    /// <summary>
    /// Changed through SetBehaviorState or by the talk branch of AnimationCompeted; Update acts on
    /// it the next frame.
    /// </summary>
    Behaviorstate thisState;

    AnimaFSM _animation;
    UnityArmatureComponent frontDoggy;
    // Start is called before the first frame update
    void Start()
    {
        _animation = this.gameObject.GetComponent<AnimaFSM>();

        frontDoggy = transform.Find("frontDoggy").GetComponent<UnityArmatureComponent>();

        // Only the front armature is watched, so clips on the walking armature never trigger the
        // returns below.
        frontDoggy.AddEventListener(EventObject.LOOP_COMPLETE, AnimationCompeted);
    }

    // AnimaFSM starts idle by itself, so the first INTIAL needs no setup and a state another script
    // sets at start, such as a talk, is kept.
    bool bINTIAL = true;
    bool bSPEAKING;
    bool bOPERATION;
    bool bFINISHED;
    bool bUNFINISHED;
    bool bALLFINISHED;

    // Update is called once per frame
    void Update()
    {
        switch (thisState)
        {
            case Behaviorstate.INTIAL:
                doIntial();
                break;
            case Behaviorstate.SPEAKING:
                doSpeaking();
                break;
            case Behaviorstate.OPERATION:
                doOperation();
                break;
            case Behaviorstate.FINISHED:
                doFinished();
                break;
            case Behaviorstate.UNFINISHED:
                doUnfinished();
                break;
            case Behaviorstate.ALLFINISHED:
                doAllFinished();
                break;
        }
    }

    /// <summary>
    /// Same latch rule as in AnimaFSM: exactly one flag is true after each call. A do method
    /// therefore acts again only after a different state has been handled.
    /// </summary>
    void SwitchControl(bool intial, bool speaking, bool operation, bool finished, bool unfinished, bool allfinished)
    {
        bINTIAL = intial;
        bSPEAKING = speaking;
        bOPERATION = operation;
        bFINISHED = finished;
        bUNFINISHED = unfinished;
        bALLFINISHED = allfinished;
    }

    void doIntial()
    {
        if (!bINTIAL)
        {
            SwitchControl(true, false, false, false, false, false);

            _animation.setAnimaState(AnimaState.IDLE);
        }
    }

    void doSpeaking()
    {
        if (!bSPEAKING)
        {
            SwitchControl(false, true, false, false, false, false);

            _animation.setAnimaState(AnimaState.TALK);
        }
    }

    void doOperation()
    {
        if (!bOPERATION)
        {
            SwitchControl(false, false, true, false, false, false);
            // OPERATION and INTIAL both ask for IDLE; they differ only in which latch is set.
            _animation.setAnimaState(AnimaState.IDLE);
        }
    }

    void doFinished()
    {
        if (!bFINISHED)
        {
            SwitchControl(false, false, false, true, false, false);
            _animation.setAnimaState(AnimaState.HAPPY);
        }
    }

    void doUnfinished()
    {
        if (!bUNFINISHED)
        {
            SwitchControl(false, false, false, false, true, false);
            _animation.setAnimaState(AnimaState.SHAKEHEAD);
        }
    }

    void doAllFinished()
    {
        if (!bALLFINISHED)
        {
            SwitchControl(false, false, false, false, false, true);
            _animation.setAnimaState(AnimaState.CELEBRATE);
        }
    }

    public void SetBehaviorState(Behaviorstate state)
    {
        thisState = state;
    }

    public Behaviorstate GetBehaviorState()
    {
        return thisState;
    }

    private void AnimationCompeted(string type, EventObject eventObject)
    {
        // The names tested must match the clip names AnimaFSM plays, such as happy2 for HAPPY.
        // Example: an eat loop ends and HAPPY is set; then happy2 ends and IDLE is set. Names not
        // listed, such as idle or openingMouth, cause no change.
        switch (type)
        {
            case EventObject.LOOP_COMPLETE:
                if (eventObject.animationState.name == "upset")
                {
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                if (eventObject.animationState.name == "celebrate")
                {
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                if (eventObject.animationState.name == "happy2")
                {
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                if (eventObject.animationState.name == "shakehead")
                {
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                if(eventObject.animationState.name == "eat")
                {
                    _animation.setAnimaState(AnimaState.HAPPY);
                }
                if(eventObject.animationState.name == "angry")
                {
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                if (eventObject.animationState.name == "talk")
                {
                    // Assigned directly, bypassing SetBehaviorState. bSPEAKING stays true until
                    // doIntial runs next frame and clears it, and that is what lets a later
                    // SPEAKING replay talk.
                    thisState = Behaviorstate.INTIAL;
                    _animation.setAnimaState(AnimaState.IDLE);
                }
                break;
        }
    }
}
