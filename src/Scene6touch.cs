/*
 * Drags an ingredient onto its target, plays its pour animation, and finishes the scene for the
 * object named BlenderBody. While dragged, the ingredient sorts at order 100. A miss slides it
 * back home and restores the old order. A hit snaps it above the target, plays the effect sound
 * and animation, and sets DoggyBehavior to FINISHED. Animation events drive the rest: the "drop"
 * frame event turns on the child particles, and the loop end either reveals obj1 or, for
 * BlenderBody, sets isAllCompeted, so the next Update plays the closing clip and loads the next
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene6touch : MonoBehaviour
{

    [Header("拖拽速度")]
    public float dragSpeed;
    [Header("返回速度")]
    public float backSpeed;
    [Header("匹配目标")]
    public GameObject matchingTarget;

    [Header("音频信息")]
    public AudioSource audioSource;
    public AudioClip audioClip1;
    public AudioClip audioClip2;
    public AudioSource audioSourceEffect;
    public AudioClip audioClipEffect;

    public DoggyBehavior doggybehavior;

    DragonBones.UnityArmatureComponent armatureComponent;

    private Vector2 MousePos;//记录鼠标位置
    private Vector2 ThisPos;//记录自身位置
    private Vector2 v;//鼠标位置
    private Vector2 TargetPos;//目标位置

    public GameObject obj1;
    
    private float sizeX;//宽的一半
    private float sizeY;//高的一半
    private float scaleX;//缩放
    private float scaleY;//缩放
    private int order;//原先layer
    private bool isTrue; //记录是否完成匹配
    private bool isSelect;//记录是否被选
    private bool isTrigger;//记录是否碰触
    private bool isAllCompeted;//记录全部任务是否完成

    public AudioClip clipBreakEgg;

    // Use this for initialization
    void Start () {
	
		ThisPos = transform.position;//记录自身坐标
        sizeX = GetComponent<BoxCollider2D>().size.x/2;
        sizeY = GetComponent<BoxCollider2D>().size.y/2;
        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;
        // Order and scale are captured once, so a drag can raise the sort order and a miss can
        // restore both.
        order = GetComponent<DragonBones.UnityArmatureComponent>().sortingOrder;

        armatureComponent = GetComponent<DragonBones.UnityArmatureComponent>();
        armatureComponent.AddEventListener("loopComplete", AnimationCompeted);
        armatureComponent.AddEventListener("frameEvent", AnimationFrame);

        audioSource.clip = audioClip1;
        audioSource.Play();

    }

    void Update () {

        if (Input.GetMouseButtonDown(0))//检测到鼠标按下
        {

            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            if (Distance(v)&&!isSelect&&!isTrue)
            {

                isSelect = true;
                // Order 100 draws the dragged object in front of any sibling sprite with a lower
                // sorting order during the drag.
                SetOrder(100);
            }
        }
        //检测到鼠标位于按下状态
        if (Input.GetMouseButton(0))
        {
            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            if (isSelect)//如果被选中
            {
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime*dragSpeed);//确保自身的位置为鼠标所在的位置
            }


        }
        if (Input.GetMouseButtonUp(0)&&!isTrue&&isSelect)
        {
            isSelect = false;
            if (isTrigger)
            {
                // Matching sets isTrue, so from here the object no longer returns home or accepts
                // clicks.
                Matching(matchingTarget);
                doggybehavior.SetBehaviorState(Behaviorstate.FINISHED);
                SetOrder(order);
            }
            else
            {
                // A miss restores the starting scale and leaves the return step below to carry the
                // object home.
                transform.localScale = new Vector2(scaleX, scaleY);
            }

        }
        if (!isSelect&&!isTrue)
        {
            
            transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);
            // MoveTowards lands exactly on ThisPos on its last step, so the x comparison becomes
            // true on arrival and the order drops back from 100. It can also become true earlier
            // when the path is purely vertical.
            if (transform.position.x == ThisPos.x)
            {
                SetOrder(order);
            }
                
            

        }


        // isAllCompeted is cleared right after Competed starts, so the closing clip and scene load
        // start only once.
        if(isAllCompeted)
        {
            audioSource.clip = audioClip2;
            audioSource.Play();
            StartCoroutine(Competed());
            isAllCompeted = false;
        }


    }
    
    void Matching(GameObject ob)
    {
        transform.position = new Vector2(ob.transform.position.x, ob.transform.position.y+2.5f);
        isTrue = true;
        if(name=="egg")
        {
            
            PlayAudioSourceEffect(audioClipEffect);
            GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("newAnimation", 1);
            


        }
        else
        {

            
            PlayAudioSourceEffect(audioClipEffect);
            GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("newAnimation", 1);

        }

    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)//碰触开始
    {

        if (collision.gameObject == matchingTarget)
        {

            isTrigger = true;

        }

    }

    void OnTriggerExit2D(Collider2D collision)//碰触结束
    {
        if (collision.gameObject== matchingTarget)
        {
            
            isTrigger = false;
            
        }


    }

    /// <summary>
    /// Uses the same open-bounds click test around the home position as the other drag scripts.
    /// </summary>
    bool Distance(Vector3 v)//计算两点的位置
    {

        if(v.x> ThisPos.x - sizeX && v.x < ThisPos.x + sizeX && v.y > ThisPos.y - sizeY && v.y < ThisPos.y + sizeY)
        {

            return true;
        }
        else
        {

            return false;

        }
       
    }



    void SetOrder(int order)
    {

        //改变layer的値
        GetComponent<DragonBones.UnityArmatureComponent>().sortingOrder=order;
    }

    void AnimationCompeted(string type, DragonBones.EventObject eventObject)
    {
        switch (type)
        {

            case "loopComplete":
                if(eventObject.animationState.name== "newAnimation")
                {
                    // The object is moved far off screen rather than deactivated, so it keeps
                    // running and the Competed coroutine can finish and load the scene.
                    transform.position = new Vector2(999999, 999999);

                    if (name == "BlenderBody")
                    {
                        isAllCompeted = true;
                    }
                    else
                    {
                        // Ingredients other than BlenderBody hand over by activating obj1.
                        obj1.SetActive(true);
                    }
                    
                }
                break;
            
        }


    }
    void AnimationFrame(string type, DragonBones.EventObject eventObject)
    {
        switch(type)
        {
            case "frameEvent":
                if (eventObject.name == "drop")
                {
                    // The "drop" frame event turns on the child particle system at that point in
                    // the animation, and nothing in this class turns it off.
                    transform.Find("Particle System").gameObject.SetActive(true);
                }
               break;
        }


    }

    IEnumerator Competed()
    {


        // DoggyBehavior is set to ALLFINISHED at once, and the scene load follows four seconds
        // later.
        doggybehavior.SetBehaviorState(Behaviorstate.ALLFINISHED);

        yield return new WaitForSeconds(4);
        SceneManager.LoadSceneAsync("画甜甜圈");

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
