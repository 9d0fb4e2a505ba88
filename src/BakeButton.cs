/*
 * Runs a three-step frying sequence by polling other components each frame. Choosing obj3 starts
 * the particles, the finished fade that ObjAlpha reports on obj4 swaps in obj5, and choosing obj5
 * loads the next scene after half a second. Each step flag makes its step run once, even though
 * the conditions stay true on later frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BakeButton : MonoBehaviour
{

    public bool btnOn;
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    public GameObject obj4;
    public GameObject obj5;
    public GameObject obj6;

    [Header("音效")]
    public AudioClip clipBo;

    public AudioSource audioSourceEffect;//音源

    bool step1Invoked = false;
    bool step2Invoked = false;
    bool step3Invoked = false;
    // Start is called before the first frame update
    void Start()
    {
        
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

    // Update is called once per frame
    void Update()
    {
        // obj3 is deactivated here, but ObjAlpha keeps reading its ButtonDown to drive the obj4
        // fade.
        if(obj3.GetComponent<ButtonDown>().bChoose&&!step1Invoked)
        {
            PlayAudioSourceEffect(clipBo);
            step1Invoked = true;
            obj3.SetActive(false);
            obj1.SetActive(false);
            obj4.transform.Find("Particle System").gameObject.SetActive(true);
            obj6.transform.Find("Particle System").gameObject.SetActive(true);
            
        }
        if(obj4.GetComponent<ObjAlpha>().bCompeted&&!step2Invoked)
        {
            step2Invoked = true;
            obj2.SetActive(false);
            obj5.SetActive(true);
            obj4.transform.Find("Particle System").gameObject.SetActive(false);
            obj6.transform.Find("Particle System").gameObject.SetActive(false);

        }

        if(obj5.GetComponent<ButtonDown>().bChoose&&!step3Invoked)
        {
            PlayAudioSourceEffect(clipBo);
            step3Invoked = true;
            // step3Invoked prevents a second coroutine and a second scene load while obj5 stays
            // chosen.
            StartCoroutine(Start_GoToNext());
        }


    }

    IEnumerator Start_GoToNext()
    {
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadSceneAsync("装饰甜甜圈");

    }
}
