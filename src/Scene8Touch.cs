/*
 * Makes one sprite draggable with the mouse and resolves where it is dropped. A press inside a box
 * around its home position selects it, and holding the button drags it toward the pointer. On
 * release it checks which of two trigger targets it overlaps, then either matches or glides home.
 * A match on target 1 sets the dog to EAT and hides the item at once. A match on target 2 drops
 * the item from above and hides it on arrival. Tags pick the dog's reaction: a toy on target 1
 * angers it, and a snack on target 2 upsets it.
 */
using DragonBones;
using UnityEngine;

public class Scene8Touch : MonoBehaviour
{
    [Header("匹配目标")]
    public GameObject matchingTarget1;   //匹配目标
    public GameObject matchingTarget2;   //匹配目标


    [Header("拖拽速度")]
    public float dragSpeed = 48;         //拖拽速度
    [Header("返回速度")]
    public float backSpeed = 20;         //返回速度

    //音频
    [Header("音频信息")]
    public AudioSource audioSourceEffect;
    public AudioClip clipDrop;
    public AudioSource audioSource;
    public AudioClip audioClip1;
    public AudioClip audioClip2;
    public AudioClip audioClip3;

    public AnimaFSM doggybehavior;

    UnityArmatureComponent armatureComponent;  //骨骼

    Vector2 MousePos;    //鼠标位置
    Vector2 ThisPos;    //物体原始位置
    Vector2 v;           //2D位置
    Vector2 TargetPos;   //目标位置

    float sizeX;            //宽
    float sizeY;            //高

    float scaleX;           //宽
    float scaleY;           //高

    int order;

    public bool isTrue;    //匹配物体
    bool isSelect;  //选中状态
    bool isTrigger;     //碰撞状态
    bool isNotTrigger;  //没碰撞状态

    // Start is called before the first frame update
    void Start()
    {
        ThisPos = transform.position;

        // The hit box half-size is a sixth of the collider's size in its own unscaled units. A
        // collider 3 wide gives sizeX 0.5, so a press must land within 0.5 of the home x.
        sizeX = GetComponent<BoxCollider2D>().size.x / 6;
        sizeY = GetComponent<BoxCollider2D>().size.y / 6;

        scaleX = transform.localScale.x;
        scaleY = transform.localScale.y;

        // SetOrder(100) raises the item while it is dragged, and this saved value restores it.
        order = transform.GetComponent<SpriteRenderer>().sortingOrder;

        armatureComponent = GetComponent<UnityArmatureComponent>();
    }

    // Update is called once per frame
    void Update()
    {
        //判定选中状态
        if (Input.GetMouseButtonDown(0))
        {
            MousePos = Input.mousePosition;
            v = Camera.main.ScreenToWorldPoint(MousePos);
            // Tested against the home position, not the current one; matched items (isTrue) can't
            // be picked again.
            if (Distance(v) && !isSelect && !isTrue)
            {
                isSelect = true;
                SetOrder(100);
            }

            // Runs on every press, whether or not this item was hit.
            PlayAudioSource(audioClip1);
        }

        //拖拽
        if (Input.GetMouseButton(0))
        {
            MousePos = Input.mousePosition;
            v = Camera.main.ScreenToWorldPoint(MousePos);
            if (isSelect)
            {
                // Moves at most dragSpeed·deltaTime per frame, so the item trails fast pointer
                // moves: 48 at 60 frames per second is 0.8 units a frame.
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime * dragSpeed);
            }
        }

        //释放拖拽
        if (Input.GetMouseButtonUp(0) && !isTrue && isSelect)
        {
            isSelect = false;

            //获取匹配目标
            if(isTrigger)
            {
                // isTrigger and isNotTrigger are kept by the trigger callbacks and tell which
                // target the item overlaps at release.
                SetOrder(order);
                if (tag == "snack")
                {
                    doggybehavior.setAnimaState(AnimaState.UPSET);
                    Matching(matchingTarget2);
                    PlayAudioSource(audioClip2);
                }
                else
                {
                    Matching(matchingTarget2);
                }
            }

            if(isNotTrigger)
            {
                SetOrder(order);
                // A toy is never matched to target 1. It stays unmatched and the return block
                // sends it home. The dog stays ANGRY because OnTriggerExit2D resets to IDLE only
                // during a drag.
                if(tag == "toy")
                {
                    doggybehavior.setAnimaState(AnimaState.ANGRY);
                    PlayAudioSource(audioClip3);
                }
                else
                {
                    Matching(matchingTarget1);
                }
            }
        
        }

        //返回原位
        if(!isSelect && !isTrue)
        {
            // MoveTowards lands exactly on ThisPos, so the exact x comparison succeeds once the
            // item is home.
            transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);
            
            if(transform.position.x == ThisPos.x)
            {
                SetOrder(order);
            }
        }

        //匹配成功
        if (isTrue)
        {
            // Matched items sink at 2 units a second; from 1.5 above the target that takes 0.75 s,
            // after which the object is deactivated.
            transform.position = Vector2.MoveTowards(transform.position, TargetPos, Time.deltaTime * 2);
            if (transform.position.y == TargetPos.y)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 匹配位置
    /// </summary>
    /// <param name="ob"></param>
    void Matching(GameObject ob)
    {
        isTrue = true;
        TargetPos = ob.transform.position;
        // Target 2 starts the drop 1.5 units above the target. Target 1 deactivates the item at
        // once, so the sinking step in Update never runs for it.
        if (ob == matchingTarget2)
        {
            PlayAudioSourceEffect(clipDrop);
            transform.position = new Vector2(ob.transform.position.x, ob.transform.position.y + 1.5f);
        }
        else
        {
            doggybehavior.setAnimaState(AnimaState.EAT);
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == matchingTarget1)//判断碰到对话框触发碰撞事件
        {
            isNotTrigger = true;
            // Entering target 1 opens the dog's mouth even while an unselected item is gliding
            // home.
            doggybehavior.setAnimaState(AnimaState.OPENINGMOUTH);
        }

        if (collision.gameObject == matchingTarget2)//判断碰到对话框触发碰撞事件
        {
            isTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == matchingTarget1)//判断碰到对话框取消碰撞事件
        {
            isNotTrigger = false;
            if(isSelect)
            {
                doggybehavior.setAnimaState(AnimaState.IDLE);
            }
        }

        if (collision.gameObject == matchingTarget2)//判断碰到对话框取消碰撞事件
        {
            isTrigger = false;
        }
    }

    /// <summary>
    /// 限制选中范围
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    bool Distance(Vector3 v)
    {
        if (v.x > ThisPos.x - sizeX && v.x < ThisPos.x + sizeX
             && v.y > ThisPos.y - sizeY && v.y < ThisPos.y + sizeY)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置order
    /// </summary>
    void SetOrder(int order)
    {
        transform.GetComponent<SpriteRenderer>().sortingOrder = order;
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
