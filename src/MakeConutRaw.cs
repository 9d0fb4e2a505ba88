/*
 * Drags the needle with the mouse once its ButtonDown is chosen. When the needle is released over
 * an unused spot named "New Sprite", it snaps next to that spot and triggers the spot's
 * Collider.PlayObj. isTrue holds the needle in place until the Collider animation ends and clears
 * it, after which the needle glides home.
 */
using UnityEngine;

public class MakeConutRaw : MonoBehaviour
{

    [Header("拖拽速度")]
    public float dragSpeed = 48;
    [Header("返回速度")]
    public float backSpeed = 20;

    ButtonDown b;
    private Vector2 MousePos;//记录鼠标位置
    private Vector2 v;//像素点位置
    GameObject coll;
    private Vector2 ThisPos;//记录自身位置
    private bool isTrigger;//记录是否碰触
   /// <summary>
   /// Marks a drop that is still waiting to fire PlayObj on the next trigger-stay callback.
   /// </summary>
   private bool isTrigging;
    public bool isTrue; //记录是否完成匹配



    void Start()
    {
        b = GetComponent<ButtonDown>();
        ThisPos = transform.position;//记录自身坐标

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButton(0))//检测到鼠标位于按下状态
        {
            MousePos = Input.mousePosition;

            v = Camera.main.ScreenToWorldPoint(MousePos);

            if (b.bChoose)//如果被选中
            {
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime * dragSpeed);//确保自身的位置为鼠标所在的位置
            }


        }
        if (Input.GetMouseButtonUp(0))
        {
            if(isTrigger)
            {
                isTrigging = true;
                isTrue = true;
                // The needle lands one unit right of and one unit above the spot. PlayObj fires
                // only if the needle still overlaps the spot at that position.
                transform.position = new Vector2(coll.transform.position.x+1, coll.transform.position.y+1);

            }
            // bChoose is cleared on every release, so a new drag needs ButtonDown to choose the
            // needle again.
            b.bChoose = false;


        }
        if (!b.bChoose&&!isTrue)
        {

            transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);

        }



    }
    void OnTriggerEnter2D(Collider2D collision)//碰触开始
    {

        if (collision.name == "New Sprite" && !collision.gameObject.GetComponent<Collider>().bActive)
        {

            isTrigger = true;
            // coll is set only for a spot not yet marked bActive. Both the snap position and the
            // exit check use it.
            coll = collision.gameObject;

        }

    }
    void OnTriggerStay2D(Collider2D collision)//碰触中
    {
        if (collision.name == "New Sprite" && isTrigging&&!collision.gameObject.GetComponent<Collider>().bActive)
        {
            collision.GetComponent<Collider>().PlayObj();
            isTrigging = false;

        }

    }

    void OnTriggerExit2D(Collider2D collision)//碰触结束
    {

            // Only the spot the needle last entered clears the flag; other colliders leave it set.
            if (collision.gameObject == coll)
            {
                isTrigger = false;
            }

        


    }


}
