/*
 * Runs a matching exercise split into steps. At start it shuffles the positions of the objects in
 * each MatchObj group and shows them all, then waits for other scripts to report matches. Each
 * Chage call counts one match, and the next Update judges it once. A count that reaches the
 * current step's target plays the celebration and then ends the exercise or moves to the next
 * step; any other count plays a random encouragement clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class MatchObj
{
    public GameObject[] matchObj = new GameObject[1];
}

public class DragManagement : MonoBehaviour {
    [Header("完成信息")]
    //匹配任务完成，结束之后人物对话
    public GameObject UI_Celebrate;

    //特效
    [Header("特效信息")]
    public GameObject ParticleFinish;
    public Vector3 ParticlePos;

    //音效
    [Header("音频信息")]
    public AudioSource audioSource;
    public AudioSource audioSourceEffect;
    public AudioClip effectStars;
    public AudioClip OverMusic;
    public AudioClip[] TrueMusic = new AudioClip[0];

    //箭头
    [Header("箭头预制体")]
    public GameObject arrowPrefab;
    GameObject arrowObj;

    [Header("匹配数量")]
    public int[] matchCount = new int[0];
    [Header("匹配步骤")]
    public int matchStep = 1;
    
    public MatchObj[] matchObj = new MatchObj[1];

    [Header("下列内容不需要填写！")]
    public int curmatchStep;
    public int curmatchCount;
    public GameObject curDragObj;
    /// <summary>
    /// false means a match has been reported but not yet judged; Update sets it back to true after
    /// each judgement, so one Chage call gives one evaluation.
    /// </summary>
    private bool bFinish;

    //暂时不用（过场动画）
    public float loadTime = 4.0f;
    public string loadSceneName = "MainScene";

    //保存状态
    public string sceneName;

    public LoadingScene loadScene;

    public DoggyBehavior doggyBehavior;

    //切换场景动画耗时
    IEnumerator LoadingSceneBack()
    {
        yield return new WaitForSeconds(1.2f);

        // Stores 1 under the key held in sceneName before the celebration UI appears, 1.2 seconds
        // after the step completed.
        PlayerPrefs.SetInt(sceneName, 1);

        UI_Celebrate.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        //创建箭头
        if (arrowPrefab)
        {
            arrowObj = Instantiate(arrowPrefab);
            arrowObj.SetActive(false);
        }

        curmatchStep = 0;
        curmatchCount = 0;
        // Starting true keeps Update idle until the first Chage call.
        bFinish = true;
        //狗子状态
        if (doggyBehavior)
        {
            doggyBehavior.SetBehaviorState(Behaviorstate.SPEAKING);
        }

        //随机
        Random.seed = Random.Range(0, 100);
     
        for (int matchObjIndex = 0; matchObjIndex < matchObj.Length; matchObjIndex++)
        {
            for (int objIndex = 0; objIndex < matchObj[matchObjIndex].matchObj.Length; objIndex++)
            {
                // Each member swaps positions with a random member of its group, possibly itself;
                // the objects move while the array order stays.
                int targetIndex = Random.Range(0, matchObj[matchObjIndex].matchObj.Length);

                Vector3 tempPos = matchObj[matchObjIndex].matchObj[objIndex].transform.position;
                matchObj[matchObjIndex].matchObj[objIndex].transform.position = matchObj[matchObjIndex].matchObj[targetIndex].transform.position;
                matchObj[matchObjIndex].matchObj[targetIndex].transform.position = tempPos;
            }
        }


        //显示组
        for (int matchObjIndex = 0; matchObjIndex < matchObj.Length; matchObjIndex++)
        {
            for (int objIndex = 0; objIndex < matchObj[matchObjIndex].matchObj.Length; objIndex++)
            {
                if (!matchObj[matchObjIndex].matchObj[objIndex].active)
                {
                    matchObj[matchObjIndex].matchObj[objIndex].SetActive(true);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!bFinish)
        {
            //判断是否该步骤完成
            if (matchCount[curmatchStep] == curmatchCount)
            {
                //实例化烟花
                if (ParticleFinish)
                {
                    Instantiate(ParticleFinish, ParticlePos, Quaternion.identity);
                }

                //播放音效
                if (effectStars)
                {
                    PlayAudioSourceEffect(effectStars);
                }

                if (OverMusic)
                {
                    PlayAudioSource(OverMusic);
                }
                //狗子状态
                if (doggyBehavior)
                {
                    doggyBehavior.SetBehaviorState(Behaviorstate.ALLFINISHED);
                }


                //最后一个步骤
                if (curmatchStep >= matchStep - 1)
                {
                    //整个任务过程完成  结束
                    bFinish = true;
                }
                else
                {
                    // When this is not the last step, counting restarts from zero toward the next
                    // step's own target.
                    curmatchCount = 0;
                    curmatchStep++;
                    // The match is counted; the next step waits for its own.
                    bFinish = true;
                }

                // Started after every completed step, not only after the last.
                StartCoroutine(LoadingSceneBack());
            }
            else
            {
                if (TrueMusic.Length > 0)
                {
                    PlayAudioSource(TrueMusic[Random.Range(0, TrueMusic.Length)]);
                }
                //狗子状态
                if (doggyBehavior)
                {
                    doggyBehavior.SetBehaviorState(Behaviorstate.FINISHED);
                }
                bFinish = true;
            }
        }
       
    }

    //自身功能
    void PlayAudioSource(AudioClip _clip)
    {
        if (audioSource && _clip)
        {
            audioSource.clip = _clip;
            audioSource.Play();
        }
    }

    void PlayAudioSourceEffect(AudioClip _clip)
    {
        if (audioSourceEffect && _clip)
        {
            audioSourceEffect.clip = _clip;
            audioSourceEffect.Play();
        }
    }


    //外部调用
    public void Chage()
    {
        bFinish = false;
        curmatchCount++;
    }

    public void Drag()
    {
        //狗子状态
        if (doggyBehavior)
        {
            doggyBehavior.SetBehaviorState(Behaviorstate.OPERATION);
        }
    }

    public void DragOver()
    {
        //狗子状态
        if (doggyBehavior)
        {
            doggyBehavior.SetBehaviorState(Behaviorstate.UNFINISHED);
        }
    }

    /// <summary>
    /// Returns the hidden arrow instance made in Start, or null when no arrowPrefab was set.
    /// </summary>
    public GameObject GetArrow()
    {
        return arrowObj;
    }
}
