/*
 * Runs a two-stage matching task over obj. Every entry from index 2 up must be matched through its
 * Scene3Touch before the first two entries appear. Once those two are matched as well, the finish
 * effects play. The stage-one reveal, voice clip and touch activation run once under
 * isPartCompeted. The finish runs once under isAllCompeted and stores a completion flag in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Event3 : MonoBehaviour
{

    public GameObject[] obj = new GameObject[5];

    public AnimaFSM doggybehavior;

    [Header("音频信息")]
    public AudioSource audioSource;//创建音源组件变量
    public AudioSource audioSourceEffect;
    public AudioClip audioClipStar;
    public AudioClip audioClip1;
    public AudioClip audioClip2;

    public GameObject touch;

    [Header("完成任务信息")]
    public GameObject ParticleFinish;
    public GameObject UI_Celebrate;

    private bool isPartCompeted;
    private bool isAllCompeted;
    private LoadingScene load;

    // Use this for initialization
    void Start()
    {
        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
        // The first two entries start hidden and are shown only when the rest are matched.
        for (int a = 0; a < 2; a++)
        {
            obj[a].SetActive(false);
        }


    }

    // Update is called once per frame
    void Update()
    {


        bool anyUnmatched = false;
        // With the default five entries this checks indices 2, 3 and 4. Any unmatched one blocks
        // both stages for this frame.
        for (int i = 2; i < obj.Length; i++)
        {
            if (!obj[i].gameObject.GetComponent<Scene3Touch>().isTrue)
            {
                anyUnmatched = true;
            }

        }
        
            if(!anyUnmatched)
            {
                if (!isPartCompeted)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        obj[i].SetActive(true);
                    }

                    isPartCompeted = true;


                    PlayAudioSource(audioClip1);
                    touch.SetActive(true);
                }
                
                // Reuses anyUnmatched, which is false here, so it reflects only the first two
                // entries.
                for (int i = 0; i < 2; i++)
                {
                    if (!obj[i].gameObject.GetComponent<Scene3Touch>().isTrue)
                {
                    anyUnmatched = true;
                }
            }
                // Stage two is rechecked every frame after stage one, so it fires on the first
                // frame in which both of the first two entries are matched.
                if (!anyUnmatched&&!isAllCompeted)
                {
                    StartCoroutine(Competed());
                isAllCompeted = true;
                PlayerPrefs.SetInt("刀具归类安全插座场景", 1);

            }
            }
        

    }

    IEnumerator Competed()
    {
        PlayAudioSourceEffect(audioClipStar);
        // The finish particles spawn at a fixed world position, and the celebration UI shows 1.5
        // seconds later.
        Instantiate(ParticleFinish, new Vector3(-5.5f, 1.5f, 0), Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        UI_Celebrate.SetActive(true);
    }

    void PlayAudioSource(AudioClip _clip)
    {
        //播放音频
        if (audioSource && _clip)
        {

            audioSource.clip = _clip;
            audioSource.Play();
        }

    }

    void PlayAudioSourceEffect(AudioClip _clip)
    {

        //播放特效音频
        if (audioSourceEffect && _clip)
        {

            audioSourceEffect.clip = _clip;
            audioSourceEffect.Play();
        }

    }
}
