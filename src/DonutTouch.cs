/*
 * Lets the player drag one donut to a target and exposes its drag state for EatDonut to poll.
 * Mouse down inside the collider box around the home position selects it, and holding the button
 * drags it. Releasing over the target sets isTrue without moving the donut; otherwise the donut
 * slides home. While a drag is held, BoyIdle.activate is set on the object named frontDoggy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DonutTouch : MonoBehaviour
{

    [Header("拖拽速度")]
    public float dragSpeed = 48;
    [Header("返回速度")]
    public float backSpeed = 20;
    [Header("匹配目标")]
    public GameObject matchingTarget;

    public bool isTrue; //记录是否完成匹配

    private Vector2 MousePos;//记录鼠标位置
    private Vector2 ThisPos;//记录自身位置
    private Vector2 v;//实际位置

    private BoyIdle boyidle;

    /// <summary>
    /// These flags are public because EatDonut reads and clears them to pick the doggy's animation.
    /// </summary>
    public bool isTrigger;//记录是否碰触
    public bool isSelect;//记录是否被选工作

    private float sizeX;//宽的一半
    private float sizeY;//高的一半

    private LoadingScene load;

    void Start () {

        ThisPos = transform.position;//记录自身坐标
        sizeX = GetComponent<BoxCollider2D>().size.x/2;
        sizeY = GetComponent<BoxCollider2D>().size.y/2;

        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
        boyidle = GameObject.Find("frontDoggy").GetComponent<BoyIdle>();

    }

    // Update is called once per frame
    void Update () {

    if(Input.GetMouseButtonDown(0))//检测到鼠标按下
        {

            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);
            
            if (Distance(v) && !isSelect && !isTrue)
            {

                isSelect = true;
                boyidle.activate = true;
            }
        }
        if(Input.GetMouseButton(0))//检测到鼠标位于按下状态
        {
            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            if (isSelect)//如果被选中
            {
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime*dragSpeed);//确保自身的位置为鼠标所在的位置
            }


        }
        // activate is cleared on every release, even when no drag was in progress.
        if (Input.GetMouseButtonUp(0))
        {

            if (!isTrue && isSelect)
            {

                isSelect = false;

                // A successful drop only sets isTrue. The donut stays where it was released,
                // because the return step below is skipped while isTrue holds, until another
                // script hides or resets it.
                if(isTrigger)
                {
                    isTrue = true;
                }

            }
            boyidle.activate = false;

        }

        if (!isSelect && !isTrue)
        {

            transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);

        }
        
    }
 
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)//碰触开始
    {

        // Matching compares names, so any collider whose name equals the target's name counts, not
        // just that object.
        if (collision.name == matchingTarget.name)
        {

            isTrigger = true;

        }

    }

    void OnTriggerExit2D(Collider2D collision)//碰触结束
    {

        if (collision.name == matchingTarget.name)
        {
            isTrigger = false;

        }


    }

    //用于判断是否选中该物体
    bool Distance(Vector3 v)//计算两点的位置
    {

        if (v.x > ThisPos.x - sizeX && v.x < ThisPos.x + sizeX && v.y > ThisPos.y - sizeY && v.y < ThisPos.y + sizeY)
        {

            return true;
        }
        else
        {

            return false;

        }

    }

}
