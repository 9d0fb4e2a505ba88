/*
 * Drives a dog character's DragonBones animations from a single state value. Other scripts call
 * setAnimaState, and Update maps the current state to its Play method on every frame. A Play
 * method starts its clip only on the first frame of its state. It sets its own flag through
 * SwitchControl, which clears all the others, so the clip is not restarted each frame. Every state
 * uses the front armature except WALK, which hides it and shows the walking one, and EAT also
 * plays a sound; Start must find both armatures before Update runs.
 */
using DragonBones;
using UnityEngine;

public class AnimaFSM : MonoBehaviour
{
    /// <summary>
    /// Child armatures found by name in Start. Every SetDoggyActive call shown enables exactly one
    /// of their GameObjects.
    /// </summary>
    UnityArmatureComponent walkingDoggy;
    UnityArmatureComponent frontDoggy;

    BoyIdle boyidle;

    /// <summary>
    /// Written only by setAnimaState and read by Update, so a change takes effect on the next frame
    /// rather than at the call.
    /// </summary>
    AnimaState thisState;

    /// <summary>
    /// Used only by PlayEAT, which assigns audioClip1 to this source before playing it.
    /// </summary>
    public AudioSource audioSource;
    public AudioClip audioClip1;
    // Start is called before the first frame update
    void Start()
    {
        frontDoggy = transform.Find("frontDoggy").GetComponent<UnityArmatureComponent>();
        walkingDoggy = transform.Find("walkingDoggy").GetComponent<UnityArmatureComponent>();

        boyidle = transform.Find("frontDoggy").GetComponent<BoyIdle>();

        // The idle clip itself starts on the first Update, because bIDLE is still false then.
        setAnimaState(AnimaState.IDLE);

        SetDoggyActive(true, false);
    }

    /// <summary>
    /// One latch per state; after any SwitchControl call exactly one is true. Setting the same
    /// state again while its latch is set does nothing. A clip replays only after Update has
    /// handled a different state in between, so A, B, A set within one frame gives no replay.
    /// </summary>
    bool bIDLE;
    bool bTALK;
    bool bWALK;
    bool bEAT;
    bool bHAPPY;
    bool bCELEBRATE;
    bool bOPENINGMOUTH;
    bool bUPSET;
    bool bANGRY;
    bool bSHAKEHEAD;
    // Update is called once per frame
    void Update()
    {
        switch (thisState)
        {
            case AnimaState.IDLE:
                PlayIDLE();
                break;
            case AnimaState.TALK:
                PlayTALK();
                break;
            case AnimaState.WALK:
                PlayWALK();
                break;
            case AnimaState.EAT:
                PlayEAT();
                break;
            case AnimaState.HAPPY:
                PlayHAPPY();
                break;
            case AnimaState.CELEBRATE:
                PlayCELEBRATE();
                break;
            case AnimaState.OPENINGMOUTH:
                PlayOPENINGMOUTH();
                break;
            case AnimaState.UPSET:
                PlayUPSET();
                break;
            case AnimaState.ANGRY:
                PlayANGRY();
                break;
            case AnimaState.SHAKEHEAD:
                PlaySHAKEHEAD();
                break;
        }
    }

    /// <summary>
    /// Each Play method passes true only in its own position, so entering one state rearms every
    /// other.
    /// </summary>
    void SwitchControl(bool idle, bool talk, bool walk, bool eat, bool happy, bool celebrate, bool openingmouth, bool upset, bool angry, bool shakehead)
    {
        bIDLE = idle;
        bTALK = talk;
        bWALK = walk;
        bEAT = eat;
        bHAPPY = happy;
        bCELEBRATE = celebrate;
        bOPENINGMOUTH = openingmouth;
        bUPSET = upset;
        bANGRY = angry;
        bSHAKEHEAD = shakehead;
    }

    void SetDoggyActive(bool front, bool walking)
    {
        frontDoggy.gameObject.SetActive(front);
        walkingDoggy.gameObject.SetActive(walking);
    }

    void PlayIDLE()
    {
        // Example: IDLE, then TALK, then IDLE. The TALK frame finds bTALK false, plays talk and
        // clears bIDLE, so the next IDLE frame plays idle again.
        if (!bIDLE)
        {
            SwitchControl(true, false, false, false, false, false, false, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("idle");

        }
    }

    void PlayTALK()
    {
        if (!bTALK)
        {
            SwitchControl(false, true, false, false, false, false, false, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("talk");
        }
    }

    void PlayWALK()
    {
        if (!bWALK)
        {
            SwitchControl(false, false, true, false, false, false, false, false, false, false);

            // WALK is the only state that shows the walking armature and plays on it.
            SetDoggyActive(false, true);
            walkingDoggy.animation.Play("walk");

        }
    }

    void PlayEAT()
    {
        if (!bEAT)
        {
            SwitchControl(false, false, false, true, false, false, false, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("eat");
            // The clip is reassigned on each entry, so audioClip1 restarts whenever EAT is
            // entered.
            audioSource.clip = audioClip1;
            audioSource.Play();
        }
    }

    void PlayHAPPY()
    {
        if (!bHAPPY)
        {
            SwitchControl(false, false, false, false, true, false, false, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("happy2");
        }
    }

    void PlayCELEBRATE()
    {
        if (!bCELEBRATE)
        {
            SwitchControl(false, false, false, false, false, true, false, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("celebrate");
        }
    }

    void PlayOPENINGMOUTH()
    {
        if (!bOPENINGMOUTH)
        {
            SwitchControl(false, false, false, false, false, false, true, false, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("openingMouth");
        }
    }

    void PlayUPSET()
    {
        if(!bUPSET)
        {
            SwitchControl(false, false, false, false, false, false, false, true, false, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("upset");
        }
    }

    void PlayANGRY()
    {
        if(!bANGRY)
        {
            SwitchControl(false, false, false, false, false, false, false, false, true, false);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("angry");
        }
    }

    void PlaySHAKEHEAD()
    {
        if(!bSHAKEHEAD)
        {
            SwitchControl(false, false, false, false, false, false, false, false, false, true);

            SetDoggyActive(true, false);
            frontDoggy.animation.Play("shakehead");
        }
    }

    /// <summary>
    /// Only stores the state. The clip starts in the next Update, and only if that state's latch is
    /// clear.
    /// </summary>
    public void setAnimaState(AnimaState animastate)
    {
        thisState = animastate;
    }

    public AnimaState getAnimaState()
    {
        return thisState;
    }
}
