/*
 * Runs a staged matching exercise made of big steps, where each big step holds several alternative
 * sorts and each sort is a list of small steps with draggable objects, a match target and an
 * optional background. Start hides every sort and calls InitStep, which picks one sort at random,
 * stores it in that big step's currentId, shows its first small step and shuffles object
 * positions. Chage moves through small steps using curBigStep, curSmallStep and currentId; past
 * the last small step it starts OverStep. OverStep plays a camera zoom, then either initialises
 * the next big step or, on the last one, plays closing music and loads another scene. RandPos
 * reshuffles the visible small step.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Scene5Management : MonoBehaviour
{
    [HeaderAttribute("箭头预制体")]
    public GameObject arrowPrefab;

    public LoadingScene loadScene;
    public string loadSceneName = "MainScene";
    public float loadTime = 4f;
    public string sceneName;

    public AudioSource audioSource;
    public AudioClip OverMusic;
    public float waitTimeNextStep = 2;

    public Transform camera;
    public float cameraSpeed = 1;
    public Vector3 cameraTargetPos = new Vector3(0, 0, 0);
    private Vector3 targetPos;
    private Vector3 cameraStartPos;
    // The running zoom, so the end of a big step can stop it.
    private IEnumerator cameraMove;

    [HeaderAttribute("下列内容不需要填写！")]
    public int curBigStep;
    public int curSmallStep;
    public GameObject curDragObj;
    public bool bFinish;

    public Scene5_BigStep[] step = new Scene5_BigStep[1];

    [HeaderAttribute("每一小步骤完成后的特效")]
    public GameObject ParticleStars;

    public AudioClip ClipStars;
    public bool bStart;

    /// <summary>
    /// Started only from the last-big-step branch of OverStep; it records the scene as done in
    /// PlayerPrefs, then loads loadSceneName after loadTime.
    /// </summary>
    IEnumerator LoadingSceneBack()
    {
        yield return new WaitForSeconds(loadTime);
        PlayerPrefs.SetInt(sceneName, 1);
        loadScene.LoadingScenes(loadSceneName);
    }

    // Start is called before the first frame update
    void Start()
    {
        curBigStep = 0;
        curSmallStep = 0;
        curDragObj = null;
        // Hides the sorts of every big step, not just the first, so later big steps stay hidden
        // until InitStep picks their sort.
        for (int i = 0; i < step.Length; i++)
        {
            for (int j = 0; j < step[i].sort.Length; j++)
            {
                step[i].sort[j].sortObj.SetActive(false);
            }
        }
        InitStep(curBigStep);

        // Recorded after InitStep; every zoom and small-step change snaps the camera back to this
        // position.
        cameraStartPos = camera.position;
    }
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        
    }
    /// <summary>
    /// Play sound effect with specified audio clip
    /// </summary>
    void PlayAudioSource(AudioClip _clip)
    {
        // Does nothing if either the source or the clip is unassigned.
        if (audioSource && _clip)
        {
            audioSource.clip = _clip;
            audioSource.Play();
        }
    }
    /// <summary>
    /// Go to the next small step
    /// </summary>
    public void Chage()
    {
        // bFinish is set only once the last big step has finished, after which further calls do
        // nothing.
        if (!bFinish)
        {
            // Incrementing first means curSmallStep - 1 is the step just completed. With 3 small
            // steps, calls raise it 0→1 and 1→2 and show the next step; the third call raises it
            // to 3, fails 3 <= 2, and starts OverStep with curSmallStep left at 3.
            curSmallStep = curSmallStep + 1;

            if (curSmallStep <= step[curBigStep].sort[step[curBigStep].currentId].step.Length - 1)
            {
                StopCoroutine(CameraMove());
                camera.position = cameraStartPos;

                int id = step[curBigStep].currentId;
                Scene5_SmallStep[] ss = step[curBigStep].sort[id].step;
                int length = ss[curSmallStep - 1].obj.Length;

                if (ss[curSmallStep - 1].bgObj)
                {
                    ss[curSmallStep - 1].bgObj.SetActive(false);
                }
                // The finished step's match target and objects are hidden before the next step is
                // shown.
                ss[curSmallStep - 1].matchObj.SetActive(false);
                for (int j = 0; j < length; j++)
                {
                    ss[curSmallStep - 1].obj[j].SetActive(false);
                }
                                 
                if (ss[curSmallStep].audioClip)
                {
                    PlayAudioSource(ss[curSmallStep].audioClip);
                }
                
                length = ss[curSmallStep].obj.Length;
                if (ss[curSmallStep].bgObj)
                {
                    ss[curSmallStep].bgObj.SetActive(true);
                }
                ss[curSmallStep].matchObj.SetActive(true);
                // Each object swaps positions with a randomly chosen object of the same step,
                // possibly itself, so the objects only trade their existing places. For example,
                // with 3 objects, j=0 swapping with index 2 exchanges the first and last
                // positions.
                for (int j = 0; j < length; j++)
                {
                    int randId = Random.Range(0, length);

                    Vector3 tmp = ss[curSmallStep].obj[j].transform.position;
                    ss[curSmallStep].obj[j].transform.position = ss[curSmallStep].obj[randId].transform.position;
                    ss[curSmallStep].obj[randId].transform.position = tmp;

                    ss[curSmallStep].obj[j].SetActive(true);
                }
            }
            else
            {
                StartCoroutine(OverStep());
            }
        }
    }

    /// <summary>
    /// Moves the camera toward targetPos by cameraSpeed * Time.deltaTime per pass, waiting 0.02 s
    /// between passes. The star particles and sound play only if the camera arrives; if OverStep
    /// stops the coroutine first, neither plays.
    /// </summary>
    IEnumerator CameraMove()
    {
        while (Vector3.Distance(camera.position, targetPos) > 0.00001f)
        {
            camera.position = Vector3.MoveTowards(camera.position, targetPos, cameraSpeed * Time.deltaTime);
            yield return new WaitForSeconds(0.02f);
        }

        Debug.Log("播放例子特效");
        // The particle object is spawned at the world origin and removed after 2 seconds.
        GameObject go = Instantiate(ParticleStars, new Vector3(0, 0, 0), Quaternion.identity);
        Destroy(go, 2);
        PlayAudioSource(ClipStars);
    }

    IEnumerator OverStep()
    {
        // Every big step except the last moves straight on to the next one; the last ends the
        // scene.
        if (curBigStep < step.Length - 1)
        {
            // curSmallStep - 1 is the last small step of the current sort, because Chage left
            // curSmallStep one past the end.
            for (int i = 0; i < step[curBigStep].sort[step[curBigStep].currentId].step[curSmallStep - 1].obj.Length; i++)
            {
                step[curBigStep].sort[step[curBigStep].currentId].step[curSmallStep - 1].obj[i].SetActive(false);
            }

            camera.position = cameraStartPos;

            targetPos = cameraTargetPos;
            cameraMove = CameraMove();
            StartCoroutine(cameraMove);
            // The camera is set to perspective only for the zoom, then set back to orthographic
            // after waitTimeNextStep.
            camera.GetComponent<Camera>().orthographic = false;

            yield return new WaitForSeconds(waitTimeNextStep);

            StopCoroutine(cameraMove);
            camera.position = cameraStartPos;
            camera.GetComponent<Camera>().orthographic = true;

            step[curBigStep].sort[step[curBigStep].currentId].sortObj.SetActive(false);

            curBigStep = curBigStep + 1;
            curSmallStep = 0;
            curDragObj = null;
            // InitStep reads curBigStep, so curBigStep must be advanced before this call.
            InitStep(curBigStep);
            bFinish = false;
        }
        else
        {
            // Without a loader, the last big step only sets bFinish, and no music, zoom or scene
            // load happens.
            if (loadScene)
            {
                    PlayAudioSource(OverMusic);
                    for (int i = 0; i < step[curBigStep].sort[step[curBigStep].currentId].step[curSmallStep - 1].obj.Length; i++)
                    {
                        step[curBigStep].sort[step[curBigStep].currentId].step[curSmallStep - 1].obj[i].SetActive(false);
                    }

                    targetPos = cameraTargetPos;
                    cameraMove = CameraMove();
                    StartCoroutine(cameraMove);
                    camera.GetComponent<Camera>().orthographic = false;

                    // Runs alongside the zoom, so the scene load follows loadTime from this point,
                    // independent of waitTimeNextStep.
                    StartCoroutine(LoadingSceneBack());

                    yield return new WaitForSeconds(waitTimeNextStep);

                    StopCoroutine(cameraMove);
                    camera.position = cameraStartPos;
                    camera.GetComponent<Camera>().orthographic = true;

                    bFinish = true;
            }
            else
            {
                bFinish = true;
            }
        }
    }

    /// <summary>
    /// Initialize the current big step
    /// </summary>
    private void InitStep(int bigStepId = 0)
    {
        int randId;
        // Uses curBigStep rather than the bigStepId parameter.
        int count = step[curBigStep].sort.Length;
        if (count > 1)
        {
            // The upper bound of the int overload of Random.Range is exclusive, so with count 3
            // the chosen sort is 0, 1 or 2.
            randId = Random.Range(0, count);
        }
        else
        {
            randId = 0;
        }

        // Chage, OverStep and RandPos all read currentId to find the active sort.
        step[curBigStep].currentId = randId;

        for (int i = 0; i < step[curBigStep].sort.Length; i++)
        {
            step[curBigStep].sort[i].sortObj.SetActive(false);
        }
        // Exactly one sort of the big step is left visible.
        step[curBigStep].sort[randId].sortObj.SetActive(true);

        Scene5_SmallStep[] ss = step[curBigStep].sort[randId].step;

        if (step[curBigStep].sort[randId].step[0].audioClip)
        {
            PlayAudioSource(step[curBigStep].sort[randId].step[0].audioClip);
        }

        int length = ss[0].obj.Length;
        if (ss[0].bgObj)
        {
            ss[0].bgObj.SetActive(true);
        }
        ss[0].matchObj.SetActive(true);
        for (int j = 0; j < length; j++)
        {
            int randId2 = Random.Range(0, length);

            Vector3 tmp = ss[0].obj[j].transform.position;
            ss[0].obj[j].transform.position = ss[0].obj[randId2].transform.position;
            ss[0].obj[randId2].transform.position = tmp;

            ss[0].obj[j].SetActive(true);
        }



        // Later small steps are shuffled and hidden now, and Chage shuffles them again when it
        // reveals them.
        for (int i = 1; i < ss.Length; i++)
        {
            length = ss[i].obj.Length;
            if (ss[i].bgObj)
            {
                ss[i].bgObj.SetActive(false);
            }
            ss[i].matchObj.SetActive(false);
            for (int j = 0; j < length; j++)
            {
                int randId2 = Random.Range(0, length);

                Vector3 tmp = ss[i].obj[j].transform.position;
                ss[i].obj[j].transform.position = ss[i].obj[randId2].transform.position;
                ss[i].obj[randId2].transform.position = tmp;

                ss[i].obj[j].SetActive(false);
            }
            ss[i].matchObj.SetActive(false);
        }

    }

    /// <summary>
    /// Reshuffles the current small step with the same swap scheme that Chage uses.
    /// </summary>
    public void RandPos()
    {
        int id = step[curBigStep].currentId;
        Scene5_SmallStep[] ss = step[curBigStep].sort[id].step;
        int length = ss[curSmallStep].obj.Length;
        for (int j = 0; j < length; j++)
        {
            int randId = Random.Range(0, length);

            Vector3 tmp = ss[curSmallStep].obj[j].transform.position;
            ss[curSmallStep].obj[j].transform.position = ss[curSmallStep].obj[randId].transform.position;
            ss[curSmallStep].obj[randId].transform.position = tmp;

            ss[curSmallStep].obj[j].SetActive(true);
        }

        for (int j = 0; j < length; j++)
        {
            ss[curSmallStep].obj[j].SetActive(false);
            ss[curSmallStep].obj[j].SetActive(true);
            // A piece glides back to where it now stands when dropped wrong.
            ss[curSmallStep].obj[j].GetComponent<DragProp>().SetStartPosition();
        }

    }
}
