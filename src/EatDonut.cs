/*
 * Spawns the donut chosen earlier and runs the feeding exchange with the doggy. The first two
 * drops are eaten and the third is refused, after which the celebration UI appears. Update reads
 * the DonutTouch flags to set AnimaFSM states. The loop-complete handler for the "eat" animation
 * on frontDoggy puts the donut back and counts the bite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EatDonut : MonoBehaviour
{

    [Header("音频信息")]
    public AudioSource audioSource;//创建音源组件变量
    public AudioClip audioClip1;

    public AnimaFSM doggy;

    [Header("完成任务信息")]
    public GameObject ParticleFinish;
    public GameObject UI_Celebrate;

    public GameObject[] obj = new GameObject[9];

    private DonutTouch donutTouch;
    private LoadingScene load;
    private DragonBones.UnityArmatureComponent frontDoggy;

    private int number;
    private int eatnumber;
    private bool isAllCompeted;
    public Vector2 pos;

    private GameObject Donut;

    public float scale = 0.5f;

    // Start is called before the first frame update
    void Start()
    {

        number = PlayerPrefs.GetInt("DonutNumber");

        // DonutNumber is 1-based, so a stored 7 picks obj[6].
        Donut = Instantiate(obj[number - 1]);

        Donut.transform.position = pos;
        Donut.transform.localScale = new Vector2(scale, scale);

        donutTouch = Donut.GetComponent<DonutTouch>();
        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
        frontDoggy = GameObject.Find("frontDoggy").GetComponent<DragonBones.UnityArmatureComponent>();
        frontDoggy.AddEventListener("loopComplete", AnimationCompeted);
    }

    // Update is called once per frame
    void Update()
    {
        if(eatnumber<2&&!isAllCompeted)
        {
            if (donutTouch.isTrigger && donutTouch.isSelect)
            {
                doggy.setAnimaState(AnimaState.OPENINGMOUTH);

            }
            if (!donutTouch.isTrigger && donutTouch.isSelect&& doggy.getAnimaState() != AnimaState.EAT)
            {
                doggy.setAnimaState(AnimaState.IDLE);
            }

            if (donutTouch.isTrue)
            {
                donutTouch.isTrue = false;
                // Hiding the donut keeps the EAT state set on every frame until the eat loop
                // completes and reactivates it.
                Donut.SetActive(false);

            }
            if (!Donut.activeSelf)
            {
                doggy.setAnimaState(AnimaState.EAT);
            }

        }
        // From the third round on, the mouth opens whenever the donut is over the target, even
        // when it is not held. A drop makes the doggy shake its head instead of eating.
        if (eatnumber >= 2 && !isAllCompeted)
        {
            if (donutTouch.isTrigger)
            {
                doggy.setAnimaState(AnimaState.OPENINGMOUTH);


            }
            if (!donutTouch.isTrigger && donutTouch.isSelect && doggy.getAnimaState() != AnimaState.EAT)
            {
                doggy.setAnimaState(AnimaState.IDLE);
            }

            if (donutTouch.isTrue)
            {
                donutTouch.isTrigger = false;
                donutTouch.isTrue = false;
                doggy.setAnimaState(AnimaState.SHAKEHEAD);
                StartCoroutine(Competed());
                isAllCompeted = true;

            }

        }
        // After completion, any further drop is cleared here so nothing else reacts to it.
        if(isAllCompeted&&donutTouch.isTrue)
        {
            donutTouch.isTrigger = false;
            donutTouch.isTrue = false;
        }



    }

    IEnumerator Competed()
    {

        yield return new WaitForSeconds(2);
        PlayerPrefs.SetInt("制作甜甜圈", 1);
        UI_Celebrate.SetActive(true);

    }

    void AnimationCompeted(string type, DragonBones.EventObject eventObject)
    {
        switch(type)
        {

            case "loopComplete":
                if (eventObject.animationState.name == "eat")
                {
                    Donut.SetActive(true);
                    Donut.transform.position = pos;
                    // After two completed eat loops, Update switches to the refusal branch.
                    eatnumber++;
                }

                   

                break;




        }


    }
}
