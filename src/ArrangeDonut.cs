/*
 * Drags a donut piece onto its matching target with the mouse. After the placement animation loops
 * once, the piece either hands over to the next piece or records the chosen combination and moves
 * to the next scene. Update turns mouse down, hold and release into select, follow and drop, and
 * unselected, unmatched pieces glide back home. The DragonBones loop-complete event drives the
 * handoff. Pieces chain through Next: an earlier piece stores its number under "Number", and the
 * last piece, whose Next is itself, combines that value into "DonutNumber".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ArrangeDonut : MonoBehaviour
{
    
    [Header("匹配目标")]
    public GameObject matchingTarget;

    [Header("旋转角度")]
    public float angleZ = 0;

    [Header("拖拽速度")]
    public float dragSpeed = 48;

    [Header("返回速度")]
    public float backSpeed = 20;

    [Header("音效信息")]
    public AudioSource audioSourceEffect;
    public AudioClip clipEffect;

    /// <summary>
    /// Set only on a successful drop and never cleared in this class, so after a match the piece
    /// ignores clicks and stops returning home.
    /// </summary>
    public bool isTrue; //记录是否完成匹配
    public GameObject Former;//在其之前的物体  
    public GameObject obj;
    public GameObject Next;//具体的下一个物体 记录 GameObjejt
    

    DragonBones.UnityArmatureComponent db;

    public int number;
    private Vector2 MousePos;//记录鼠标位置
    private Vector2 ThisPos;//记录自身位置
    private Vector2 v;//声明一个用于存储鼠标世界坐标的向量
    private bool isTrigger;//记录是否碰触
    private bool isSelect;//记录是否被选工作

    private float sizeX;//宽的一半
    private float sizeY;//高的一半

    private LoadingScene load;

    void Start()
    {

        ThisPos = transform.position;//记录自身坐标
        // The half sizes of the collider are taken once at start. They define the click box that
        // Distance tests around the home position ThisPos, not around the current position.
        sizeX = GetComponent<BoxCollider2D>().size.x/2;
        sizeY = GetComponent<BoxCollider2D>().size.y/2;

        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();

        db = GetComponent<DragonBones.UnityArmatureComponent>();
        db.AddEventListener("loopComplete", AnimationCompeted);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))//检测到鼠标按下
        {

            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            // Only an unselected, unmatched piece clicked inside its home box is picked. Rotation
            // is zeroed for the drag, and angleZ is restored on release.
            if (Distance(v) && !isSelect && !isTrue)
            {

                isSelect = true;
                transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
        if (Input.GetMouseButton(0))//检测到鼠标位于按下状态
        {
            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            if (isSelect)//如果被选中
            {
                // MoveTowards caps each step at dragSpeed times the frame time. With 48 at 60
                // frames per second, the piece moves at most 0.8 units a frame and trails a fast
                // mouse.
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime * dragSpeed);//确保自身的位置为鼠标所在的位置
            }


        }
        if (Input.GetMouseButtonUp(0) && !isTrue && isSelect)
        {

            isSelect = false;
            transform.localRotation = Quaternion.Euler(0f, 0f, angleZ);
            if (isTrigger)
            {
                // The piece snaps 2.5 units above the target and the animation plays for one loop.
                // Its loop-complete event continues the flow in AnimationCompeted.
                transform.position = new Vector2(matchingTarget.transform.position.x, matchingTarget.transform.position.y + 2.5f);
                db.animation.Play("newAnimation",1);
                isTrue = true;
                // Only a piece with a successor fades in obj through DonutAlpha and plays the
                // effect sound one second later. The last piece activates obj when its animation
                // ends instead.
                if (Next != gameObject)
                {
                    obj.SetActive(true);
                    obj.GetComponent<DonutAlpha>().bStarted=true;
                    StartCoroutine(DelayPlaySound());
                }


            }

        }

        // This runs every frame, so a released miss slides back at backSpeed until it reaches
        // ThisPos.
        if (!isSelect && !isTrue)
        {

            transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);

        }



    }

    IEnumerator DelayPlaySound()
    {
        yield return new WaitForSeconds(1);
        PlayAudioSourceEffect(clipEffect);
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
        if (collision.gameObject == matchingTarget)
        {


            isTrigger = false;

        }


    }

    //用于判断是否选中该物体
    bool Distance(Vector3 v)//计算两点的位置
    {
        // The bounds are open. With ThisPos at (0,0) and a 2 by 1 collider, a click at (0.9, 0.4)
        // selects the piece, but a click at (1, 0) does not.
        if (v.x > ThisPos.x - sizeX && v.x < ThisPos.x + sizeX && v.y > ThisPos.y - sizeY && v.y < ThisPos.y + sizeY)
        {

            return true;
        }
        else
        {

            return false;

        }

    }

    IEnumerator Competed()
    {

        yield return new WaitForSeconds(2);
        load.LoadingScenes("吃甜甜圈");

    }

    void AnimationCompeted(string type, DragonBones.EventObject eventObject)
    {
        switch(type)
        {
            case "loopComplete":
                if(eventObject.animationState.name == "newAnimation")
                {
                    if (Next != gameObject)
                    {
                       
                        // The last piece in the chain reads this back as the Number it combines
                        // with its own number.
                        PlayerPrefs.SetInt("Number", number);//记录空的位置
                        
                        Next.SetActive(true);
                        gameObject.SetActive(false);

                    }else
                    {
                        // For example, a stored Number of 2 and a number of 1 give 2 * 3 + 1 = 7,
                        // which EatDonut turns into prefab index 6.
                        PlayerPrefs.SetInt("DonutNumber", PlayerPrefs.GetInt("Number") * 3 + number);
                        StartCoroutine(Competed());
                        // The piece is moved far off screen rather than deactivated, because
                        // deactivating it would stop the Competed coroutine before it loads the
                        // scene.
                        transform.position = new Vector2(99999, 99999);
                        obj.SetActive(true);


                    }
                }
                break;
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
