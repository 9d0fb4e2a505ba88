/*
 * Runs one round of a scene. It shuffles the items in obj, shows only the first, and on each frame
 * reveals the next once the current one has gone inactive. A hint object is pointed at the first
 * revealed item whose tag differs from the starting tag. When the last item goes inactive, a
 * one-time celebration starts: sound, particles and the dog's CELEBRATE state, then after three
 * seconds a saved Scene8 flag and the celebration UI.
 */
using DragonBones;
using System.Collections;
using UnityEngine;

public class Eventmanager : MonoBehaviour
{
    public AnimaFSM doggybehavior;
    public GameObject touch;

    public GameObject[] obj = new GameObject[8];
    private Scene8Touch s;  //被拖拽物
    private int num;    //产生个数

    //特效
    [Header("特效信息")]
    public GameObject ParticleStar;

    //音频
    [Header("音频信息")]
    public AudioSource audioSourceEffect;
    public AudioClip audioClipStar;
    public AudioSource audioSource;
    public AudioClip audioClip1;

    [Header("结束信息")]
    public GameObject UI_Celebrate;

    string str;//标签

    bool bTouch;//触发事件的频率
    bool isAllCompeted;//判定是否全部完成
    LoadingScene load;
    bool hasInvoked;
    // Start is called before the first frame update
    void Start()
    {
        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
        s = GetComponent<Scene8Touch>();

        int count = obj.Length;
        for(int i = 0; i < count; ++i)
        {
            // Swaps each slot with a random slot. The int overload of Random.Range excludes count,
            // so rand is always a valid index.
            int rand = Random.Range(0, count);
            GameObject go = obj[i];
            obj[i] = obj[rand];
            obj[rand] = go;
        }

        // Only obj[0] stays active; Update activates the rest one at a time.
        for(int i = 1; i < count; ++i)
        {
            obj[i].gameObject.SetActive(false);
        }

        //设置初始触发标签
        if(obj[0].tag == "toy")
        {
            touch.GetComponent<TouchTips>().endPos = new Vector2(-2.08f, 0);
        }
        else
        {
            touch.GetComponent<TouchTips>().endPos = new Vector2(0.73f, 0);
        }

        //保存初始标签
        str = obj[0].tag;
    }

    // Update is called once per frame
    void Update()
    {
        //创建物体当触发
        if (num < 7 && !obj[num].gameObject.activeSelf)
        {
            // Example: num is 0 and obj[0] has gone inactive, so num becomes 1 and obj[1] is
            // shown. The num < 7 guard keeps num at most 7, the last index of an 8-entry array.
            num++;
            obj[num].gameObject.SetActive(true);

            if (obj[num].tag != str && !bTouch)
            {
                // bTouch is never cleared, so the hint appears at most once, for the first
                // revealed item with a different tag.
                bTouch = true;
                touch.gameObject.SetActive(true);
                touch.transform.position = obj[num].transform.position;
                if (obj[num].tag == "toy")
                {
                    touch.GetComponent<TouchTips>().endPos = new Vector2(-2.08f, 0);
                }
                else
                {
                    touch.GetComponent<TouchTips>().endPos = new Vector2(0.73f, 0);
                }
            }

        }

        //全部完成
        if (num == 7 && !obj[num].gameObject.activeSelf)
        {
            isAllCompeted = true;
        }

        //全部完成后庆祝
        if (isAllCompeted)
        {
            isAllCompeted = false;

            // obj[7] stays inactive, so completion is flagged again on every later frame.
            // StartCoroutine runs Competed up to its first yield at once, setting hasInvoked, so
            // this return keeps the celebration from restarting.
            if (hasInvoked) return;
            
            StartCoroutine(Competed());
            doggybehavior.setAnimaState(AnimaState.CELEBRATE);
        }

    }

    /// <summary>
    /// 完成特效等待
    /// </summary>
    IEnumerator Competed()
    {
        hasInvoked = true;
        Debug.Log("执行Competed()");
        if (audioClipStar)
        {
            PlayAudioSourceEffect(audioClipStar);
        }

        if (ParticleStar)
        {
            Instantiate(ParticleStar, new Vector3(0, 0, 0), Quaternion.identity);
        }

        yield return new WaitForSeconds(3);

        // Written only after the three-second wait; InitScene's Start sets the same key back to 0.
        PlayerPrefs.SetInt("Scene8", 1);

        //显示庆祝UI
        UI_Celebrate.SetActive(true);
    }

    /// <summary>
    /// 实现音频的播放
    /// </summary>
    /// <param name="_clip"></param>
    private void PlayAudioSource(AudioClip _clip)
    {
        if (audioSource && _clip)
        {
            audioSource.clip = _clip;
            audioSource.Play();
        }
    }

    /// <summary>
    /// 实现特效音频的播放
    /// </summary>
    /// <param name="_clip"></param>
    private void PlayAudioSourceEffect(AudioClip _clip)
    {
        if (audioSourceEffect && _clip)
        {
            audioSourceEffect.clip = _clip;
            audioSourceEffect.Play();
        }
    }
}
