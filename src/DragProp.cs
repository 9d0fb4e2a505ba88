/*
 * A 2D prop the player can drag onto a matching area. A press within dragOffset of the prop starts
 * a drag, and the prop then follows the pointer. On release it either snaps into an overlapped
 * trigger area whose name equals matchName, or glides back to its start. Update reads the mouse on
 * Windows or the first touch on iOS/Android and routes it to MouseDown, MouseDrag and MouseUp.
 * OnTriggerEnter2D and OnTriggerExit2D keep bTrigger and colliderObj, which MouseUp reads. A match
 * runs FinshWork, which counts the use right away or after a DragonBones animation loop (through
 * FinishDrag); FinishDragFunc then hides or resets the prop, and DragManagement's curDragObj acts
 * as a one-prop-at-a-time lock.
 */
using UnityEngine;
using DragonBones;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(BoxCollider2D))]
public class DragProp : MonoBehaviour
{
    // 起始位置
    Vector3 startPoint;
    // 屏幕位置
    Vector3 screenPoint;
    // 偏移
    Vector3 offset;
    // 目标点
    Vector3 targetPoint;

    // 指引箭头
    GameObject arrowObj;
    /// <summary>
    /// These three values are applied to the shared arrow in Start and again on every accepted
    /// press, because other props using the same arrow may have moved it.
    /// </summary>
    [Header("管理类为DragManagement时的箭头Transform信息")]
    public Vector3 arrowPosition = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 arrowRotation = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// With the default zero scale the arrow stays invisible until a scale is set in the Inspector.
    /// </summary>
    public Vector3 arrowLoscal = new Vector3(0.0f, 0.0f, 0.0f);
    [Header("箭头龙骨动画名")]
    public string arrowDragonName = "newAnimation";

    // 在管理类为Scene5Management时的箭头信息
    [Header("管理类为Scene5Management时的箭头信息")]
    public GameObject arrowObj_scene5;

    /// <summary>
    /// Per-second cap for MoveTowards while following the pointer; at 48 and 60 fps the prop moves
    /// at most 0.8 units per frame, so fast swipes trail behind.
    /// </summary>
    [Header("拖拽移动速度")]
    public float maxMoveSpeed = 48.0f;
    /// <summary>
    /// Used by MouseUp on each frame of the trip home; at 8 units per second and 60 fps that is
    /// about 0.13 units per frame.
    /// </summary>
    [Header("回来移动速度")]
    public float maxReturnSpeed = 8.0f;

    [Header("拖拽缩放大小")]
    public float dragScale = 1.0f;
    [Header("回来缩放大小")]
    public float returnScale = 1.0f;
    [Header("匹配缩放大小")]
    public float matchingScale = 0.65f;

    /// <summary>
    /// World-space radius around the prop's pivot in which a press starts a drag; the collider's
    /// size plays no part in this test.
    /// </summary>
    [Header("拖拽偏移量")]
    public float dragOffset = 0.5f;

    /// <summary>
    /// Number of successful drops before the prop is used up; it also sizes matchedObj, and Update
    /// reads matchedObj[0], so it must be at least 1.
    /// </summary>
    [Header("使用次数")]
    public int useNum = 1;

    // 图片变换
    [Header("图片变化")]
    public Sprite idleSprite;
    public Sprite mouseMoveSprite;
    /// <summary>
    /// Count of drops counted so far; a prop that names this one as relevancy adds it to its own
    /// count.
    /// </summary>
    public int currentuseNum;
    /// <summary>
    /// When set, the prop is used up once both counts together reach both limits together, e.g. 1 +
    /// 1 &gt;= 1 + 1.
    /// </summary>
    public DragProp relevancy;

    /// <summary>
    /// When true, an UnityArmatureComponent is needed on this object or on otherDragonObj, and draw
    /// order is raised through its sortingOrder instead of the SpriteRenderer's sorting layer.
    /// </summary>
    [Header("是否使用龙骨动画")]
    public bool bDragon = true;
    [Header("完成拖拽后使用的龙骨动画")]
    public string dragDragonName = "newAnimation";

    // 音频变化
    [Header("音频信息")]
    public AudioSource audioSource;
    public AudioClip audioClip_true;
    public AudioClip audioClip_false;
    /// <summary>
    /// Keeps the failure clip from restarting on every frame of the trip home; cleared once the
    /// prop arrives.
    /// </summary>
    bool bisPlaying;

    /// <summary>
    /// Compared with the overlapped collider's GameObject name.
    /// </summary>
    [Header("匹配的区域名称")]
    public string matchName;
    /// <summary>
    /// When null, the overlapped area itself receives the sprite and the prop's position.
    /// </summary>
    [Header("匹配后物体位置对象(无则默认为是碰撞的地方)")]
    public GameObject matchObj;

    /// <summary>
    /// Given to the area when a drop is counted; a null value clears the area's sprite.
    /// </summary>
    [Header("匹配的区域匹配后图片")]
    public Sprite sprite;

    /// <summary>
    /// When set, this object is shown at the drop point and driven by its CheckDragon component,
    /// and this component disables itself.
    /// </summary>
    [Header("是否是要替换龙骨对象")]
    public GameObject otherDragonObj;

    [Header("管理类选择")]
    public ManagementStage managementStage = ManagementStage.DragManagement;

    /// <summary>
    /// True from an accepted press until the prop has either finished or returned home.
    /// </summary>
    public bool bDrag;
    /// <summary>
    /// Blocks input handling in Update for props run by DragManagement; FinishDragFunc clears it
    /// again while uses remain.
    /// </summary>
    public bool bFinish;
    /// <summary>
    /// True while overlapping a matching area during a drag.
    /// </summary>
    public bool bTrigger;
    /// <summary>
    /// Keeps MouseUp running on later frames with no input, so the return glide can continue.
    /// </summary>
    bool bMouseUp;

    /// <summary>
    /// The last matching area entered while dragging.
    /// </summary>
    GameObject colliderObj;
    /// <summary>
    /// Areas already used, one slot per use; a drop on an area already listed here is not counted
    /// again.
    /// </summary>
    public GameObject[] matchedObj;

    // 相关管理类
    DragManagement dragManagment;
    Scene5Management scene5Management;

    UnityArmatureComponent armatureComponent;

    void Start()
    {
        bDrag = false;
        bFinish = false;
        // 初始位置
        startPoint = transform.position;
        // 受重力影响设置为0
        GetComponent<Rigidbody2D>().gravityScale = 0;
        // A trigger collider with continuous detection reports overlaps through
        // OnTriggerEnter2D/Exit2D while the prop is moved by setting its position, and it causes
        // no physical push-back.
        GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        GetComponent<BoxCollider2D>().isTrigger = true;

        // 初始化
        switch (managementStage)
        {
            case ManagementStage.DragManagement:
                // Start needs a GameObject named "Management" that carries the selected manager
                // component.
                dragManagment = GameObject.Find("Management").GetComponent<DragManagement>();
                arrowObj = dragManagment.GetArrow();
                if (arrowObj)
                {
                    arrowObj.transform.position = arrowPosition;
                    arrowObj.transform.rotation = Quaternion.Euler(arrowRotation);
                    arrowObj.transform.localScale = arrowLoscal;

                    // The arrow stays hidden until a press is accepted.
                    if (arrowObj.active)
                    {
                        arrowObj.SetActive(false);
                    }

                    // Each loop of the arrow animation calls FinishArrow, which replays it while
                    // the arrow is visible.
                    arrowObj.GetComponent<UnityArmatureComponent>().AddEventListener(EventObject.LOOP_COMPLETE, FinishArrow);
                }
                break;

            case ManagementStage.Scene5Management:
                scene5Management = GameObject.Find("Management").GetComponent<Scene5Management>();
                break;
        }

        if (bDragon)
        {
            // 判断是否是要替换龙骨对象
            if (otherDragonObj == false)
            {
                // Only this object's own armature gets a listener; with otherDragonObj set, the
                // use is counted in FinshWork and no FinishDrag callback follows.
                armatureComponent = this.GetComponent<UnityArmatureComponent>();
                // 添加回调函数
                armatureComponent.AddEventListener(EventObject.LOOP_COMPLETE, FinishDrag);
            }
            // 若是则设置为要替换龙骨的对象
            else
            {
                armatureComponent = otherDragonObj.GetComponent<UnityArmatureComponent>();
            }
        }

        // Allocated in Start with useNum slots, which all start as null.
        matchedObj = new GameObject[useNum];
    }

    /// <summary>
    /// Awake runs before Start; both record the position, so a move made in between is picked up by
    /// Start.
    /// </summary>
    void Awake()
    {
        // 初始位置
        startPoint = transform.position;
    }

    void Update()
    {
        // Input is handled when this prop is unfinished and DragManagement's lock is free or held
        // by this prop, or whenever a Scene5Management is present (bFinish is not checked then).
        if ((!bFinish && dragManagment && (dragManagment.curDragObj == null || dragManagment.curDragObj == this.gameObject)) || scene5Management)
        {
            // 判断运行平台为电脑
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // 判断在物体上按下
                if (Input.GetMouseButtonDown(0) && !bDrag)
                {
                    // Every eligible prop receives the press; MouseDown's distance test decides
                    // which one takes it.
                    MouseDown();
                }
                // 判断是在拖拽
                else if (Input.GetMouseButton(0) && bDrag)
                {
                    MouseDrag();
                }
                // 判断是放开鼠标
                else if (Input.GetMouseButtonUp(0) && bDrag)
                {
                    // Set before the area bookkeeping so MouseUp keeps running on later frames
                    // without any further input.
                    bMouseUp = true;

                    // Example with useNum 2 and matchedObj [A, null]: a drop on A clears bTrigger
                    // and returns before MouseUp, so the next frame's MouseUp sends the prop home;
                    // a drop on B stores B in slot 1.
                    if (matchedObj[0] != null)
                    {
                        for (int i = 0; i < matchedObj.Length; i++)
                        {
                            // 判断是否碰撞到相同的区域
                            if (matchedObj[i] == colliderObj)
                            {
                                bTrigger = false;
                                return;
                            }

                            // 没有使用过
                            if (matchedObj[i] == null)
                            {
                                // 标记为已使用过
                                matchedObj[i] = colliderObj;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 标记为已使用过
                        matchedObj[0] = colliderObj;
                    }
                }

                // Runs on every frame while bMouseUp stays set, until the prop is finished or back
                // home.
                if (bMouseUp == true)
                {
                    // 执行放开鼠标事件
                    MouseUp();
                }
            }
            // 判断运行平台为手机
            else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // Only the first touch is read.
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began && !bDrag)
                {
                    MouseDown();
                }
                else if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved && bDrag)
                {
                    MouseDrag();
                }
                else if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && bDrag)
                {
                    bMouseUp = true;

                    if (matchedObj[0] != null)
                    {
                        for (int i = 0; i < matchedObj.Length; i++)
                        {
                            // 判断是否碰撞到相同的区域
                            if (matchedObj[i] == colliderObj)
                            {
                                bTrigger = false;
                                return;
                            }

                            // 没有使用过
                            if (matchedObj[i] == null)
                            {
                                // 标记为已使用过
                                matchedObj[i] = colliderObj;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // 标记为已使用过
                        matchedObj[0] = colliderObj;
                    }
                }

                if (bMouseUp == true)
                {
                    // 执行放开鼠标事件
                    MouseUp();
                }
            }
        }
        // 判断是否完成该拖拽物体
        else if (bFinish && dragManagment.curDragObj == this.gameObject)
        {
            // Releases the lock after a finish so other props react to input again.
            dragManagment.curDragObj = null;
        }
    }

    // 设置起始位置
    public void SetStartPosition()
    {
        // Lets other code re-anchor the point the prop returns to after it has been moved.
        startPoint = transform.position;
    }

    // 播放音频
    void PlayAudioSource(AudioClip _clip)
    {
        // 来点背景音乐
        if (audioSource && _clip)
        {
            // Replaces whatever clip the source was playing.
            audioSource.clip = _clip;
            audioSource.Play();
        }
    }

    // 鼠标按下
    void MouseDown()
    {
        // 记录位置
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);

        // 判断运行平台为电脑
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // For now, offset holds the pointer's world point at the prop's screen depth.
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
        // 判断运行平台为手机
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPoint.z));
        }

        // 判断点击位置是否在物体上
        if (Vector3.Distance(transform.position, offset) <= dragOffset)
        {
            // Reached only within dragOffset of the pivot, e.g. with 0.5 a press 0.3 units away
            // starts a drag and one 0.6 away does not.
            if (dragManagment)
            {
                dragManagment.curDragObj = this.gameObject;
            }
            //计算偏移
            offset = transform.position - offset;
            // offset now holds the prop position minus the pointer, e.g. prop (2,1) pressed at
            // (2.2,1.1) gives (-0.2,-0.1), which MouseDrag adds back so the grabbed spot stays
            // under the pointer.
            bDrag = true;

            //设置缩放
            transform.localScale = new Vector3(dragScale, dragScale, 0.0f);

            //设置拖拽时图片
            if (mouseMoveSprite)
            {
                GetComponent<SpriteRenderer>().sprite = mouseMoveSprite;
            }

            // 开始拖拽
            if (dragManagment)
            {
                dragManagment.Drag();
            }

            // 如果是龙骨动画则将层级设置到最高层
            if (bDragon)
            {
                // Draws above other props during the drag; MouseUp resets it to 0 once the prop is
                // home.
                armatureComponent.sortingOrder = 100;
            }
            // 否则设置到选择层
            else
            {
                // Needs a sorting layer named "Choose"; MouseUp switches back to "Prop".
                GetComponent<SpriteRenderer>().sortingLayerName = "Choose";
            }

            if (managementStage == ManagementStage.DragManagement && arrowObj)
            {
                arrowObj.transform.position = arrowPosition;
                arrowObj.transform.rotation = Quaternion.Euler(arrowRotation);
                arrowObj.transform.localScale = arrowLoscal;
                arrowObj.SetActive(true);
                // Plays a single loop; FinishArrow starts it again after each loop.
                arrowObj.GetComponent<UnityArmatureComponent>().animation.Play(arrowDragonName, 1);
            }
            else if (managementStage == ManagementStage.Scene5Management && arrowObj_scene5)
            {
                arrowObj_scene5.SetActive(true);
            }
        }
    }

    // 鼠标抬起
    void MouseUp()
    {
        // The arrow is hidden on release, and playing "None" stops its loop.
        if (managementStage == ManagementStage.DragManagement && arrowObj && arrowObj.active)
        {
            arrowObj.SetActive(false);
            arrowObj.GetComponent<UnityArmatureComponent>().animation.Play("None", 1);
        }
        else if (managementStage == ManagementStage.Scene5Management && arrowObj_scene5 && arrowObj_scene5.active)
        {
            arrowObj_scene5.SetActive(false);
        }

        // bTrigger means the prop was still over a matching area when released.
        if (bTrigger == true)
        {
            // 判断是否完成了
            CheckTrigger();
        }
        else
        {
            // The failure clip plays once per trip home.
            if (audioClip_false && bisPlaying == false)
            {
                PlayAudioSource(audioClip_false);
                bisPlaying = true;
            }

            // 没有匹配到
            bDrag = false;
            // 移动到起始位置
            targetPoint = startPoint;
            // One capped step per call; since MouseUp runs once per frame through bMouseUp, the
            // prop glides home over several frames.
            transform.position = Vector3.MoveTowards(transform.position, targetPoint, maxReturnSpeed * Time.deltaTime);

            // 判断是否掉回去
            if (Vector3.Distance(transform.position, startPoint) <= 0.5f)
            {
                // Snaps home once within 0.5 units, e.g. at 0.4 units away the prop jumps to
                // startPoint.
                bisPlaying = false;
                transform.position = startPoint;
                transform.localScale = new Vector3(returnScale, returnScale, 0.0f);

                // 若存在时则恢复
                if (idleSprite)
                {
                    GetComponent<SpriteRenderer>().sprite = idleSprite;
                }

                if (dragManagment)
                {
                    dragManagment.curDragObj = null;
                }

                // 结束拖拽
                if (dragManagment)
                {
                    dragManagment.DragOver();
                }

                // Stops Update from calling MouseUp again.
                bMouseUp = false;

                // 如果是龙骨动画则将层级设置到正常层
                if (bDragon)
                {
                    armatureComponent.sortingOrder = 0;
                }
                // 否则设置到道具层
                else
                {
                    GetComponent<SpriteRenderer>().sortingLayerName = "Prop";
                }
            }
        }
    }

    // 拖拽
    void MouseDrag()
    {
        // 判断运行平台为电脑
        Vector3 mousePosition = Vector3.zero;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // Uses the press-time depth screenPoint.z, so ScreenToWorldPoint returns a point in
            // the prop's own plane.
            mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        }
        // 判断运行平台为手机
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            mousePosition = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPoint.z);
        }

        // The pointer's world point plus the grab offset from MouseDown.
        targetPoint = Camera.main.ScreenToWorldPoint(mousePosition) + offset;
        transform.position = Vector3.MoveTowards(transform.position, targetPoint, maxMoveSpeed * Time.deltaTime);
    }

    // 检测是否匹配成
    void CheckTrigger()
    {
        // 判断运行平台为电脑
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // 判断是否放开鼠标
            if (Input.GetMouseButtonUp(0) == true && bDrag)
            {
                // Completes only when the release happens in this same frame, which holds when
                // Update calls MouseUp right after handling the release.
                FinshWork();
            }
        }
        // 判断运行平台为手机
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended && bDrag)
            {
                FinshWork();
            }
        }
    }

    // 完成工作内容
    void FinshWork()
    {
        if (audioClip_true)
        {
            Debug.Log("执行了330");
        }

        // PlayAudioSource does nothing when the clip is null.
        PlayAudioSource(audioClip_true);

        // 没有匹配成时则设置到碰撞点
        if (matchObj == null)
        {
            // Without a replacement armature the area's sprite is swapped now; with one,
            // CheckDragon gets the area's SpriteRenderer instead.
            if (otherDragonObj == false)
            {
                if (sprite != null)
                {
                    colliderObj.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                else
                {
                    colliderObj.GetComponent<SpriteRenderer>().sprite = null;
                }
            }

            // Snaps the prop onto the area it overlapped.
            transform.position = colliderObj.transform.position;
        }
        // 匹配了设置到匹配后的点
        else
        {
            // 判断是否要改变图片
            if (otherDragonObj == false)
            {
                if (sprite != null)
                {
                    matchObj.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                else
                {
                    matchObj.GetComponent<SpriteRenderer>().sprite = null;
                }
            }

            // 设置到匹配点上
            transform.position = matchObj.transform.position;
        }

        // A Vector2 sets the z scale to 0.
        transform.localScale = new Vector2(matchingScale, matchingScale);

        // 如果是龙骨动画
        if (bDragon)
        {
            // 判断是否有替换龙骨
            if (otherDragonObj)
            {
                // 将替换的龙骨动画设置到该位置
                otherDragonObj.transform.position = transform.position;
                // 保持状态
                transform.localScale = new Vector2(matchingScale, matchingScale);
                // 显示出替换龙骨动画
                otherDragonObj.SetActive(true);

                // The SpriteRenderer of whichever object received the drop, matchObj if set,
                // otherwise the overlapped area.
                SpriteRenderer colliderSpriteRenderer;
                if (matchObj == null)
                {
                    colliderSpriteRenderer = colliderObj.GetComponent<SpriteRenderer>();
                }
                else
                {
                    colliderSpriteRenderer = matchObj.GetComponent<SpriteRenderer>();
                }

                // 播放替换龙骨动画
                otherDragonObj.GetComponent<CheckDragon>().StartPlay(colliderSpriteRenderer);

                // 停止拖拽
                bDrag = false;
                // Here armatureComponent belongs to otherDragonObj, which has no FinishDrag
                // listener, so the prop finishes at once and disables this script, and Update
                // stops.
                bFinish = true;

                // 播放完成标志要替换的选中道具动画
                armatureComponent.animation.Play(dragDragonName, 1);

                // Hides this prop's own sprite, leaving the replacement armature on show.
                GetComponent<SpriteRenderer>().sprite = null;

                // 禁用
                GetComponent<DragProp>().enabled = false;
            }

            //播放完成拖拽后使用的龙骨动画
            armatureComponent.animation.Play(dragDragonName, 1);
        }
        // 否则
        else
        {
            // Without DragonBones the use is counted immediately; with this object's own armature
            // it is counted when the dragDragonName loop ends and FinishDrag runs.
            FinishDragFunc();
        }

        // 停止拖拽
        bDrag = false;
        // Blocks further input for DragManagement props until FinishDragFunc clears it again.
        bFinish = true;
    }

    // 碰撞进入
    void OnTriggerEnter2D(Collider2D collider)
    {
        // 判断碰撞物体名称是否一致
        if (collider.name == matchName && bDrag)
        {
            // Only counts while dragging, and the most recently entered matching area wins.
            bTrigger = true;
            colliderObj = collider.gameObject;
        }
    }

    // 碰撞停留
    void OnTriggerStay2D(Collider2D collider)
    {

    }

    // 碰撞掉出
    void OnTriggerExit2D(Collider2D collider)
    {
        // 判断碰撞物体名称是否一致
        if (collider.name == matchName && bDrag && bTrigger)
        {
            // 判断是否是多个使用
            if (((useNum > 1) && (colliderObj == collider.gameObject)) || (useNum == 1))
            {
                // With several uses only leaving the recorded area clears the match; with a single
                // use any matching exit clears it.
                bTrigger = false;
                colliderObj = null;
            }
        }
    }

    // 完成拖拽
    public void FinishDragFunc()
    {
        // Example with useNum 3 and no relevancy: the first and second calls fail 1 >= 3 and 2 >=
        // 3 and send the prop home, and the third, 3 >= 3, uses it up.
        currentuseNum++;
        // 判断关联的道具是否达到使用次数
        if ((relevancy && currentuseNum + relevancy.currentuseNum >= useNum + relevancy.useNum) || (relevancy == null && currentuseNum >= useNum))
        {
            // 没有匹配成时则设置到碰撞点
            if (matchObj == null)
            {
                // 判断是否要改变图片
                if (sprite != null)
                {
                    colliderObj.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                else
                {
                    colliderObj.GetComponent<SpriteRenderer>().sprite = null;
                }

            }
            // 匹配了设置到匹配后的点
            else
            {
                // 判断是否要改变图片
                if (sprite != null)
                {
                    matchObj.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                else
                {
                    matchObj.GetComponent<SpriteRenderer>().sprite = null;
                }
            }

            if (dragManagment)
            {
                dragManagment.curDragObj = null;
                // The manager is told that a prop is finished, and its lock is released before
                // that call.
                dragManagment.Chage();
            }
            else if (scene5Management)
            {
                scene5Management.Chage();
            }

            // Deactivating the GameObject also stops this script's Update.
            this.gameObject.SetActive(false);
        }
        // 没有达到使用次数
        else
        {
            // 回到起始位置
            transform.position = startPoint;

            // 恢复图片为待机状态
            GetComponent<SpriteRenderer>().sprite = idleSprite;

            // 如果有碰到区域则设置为null
            if (bTrigger)
            {
                // Cleared so the next drag needs a fresh overlap.
                bTrigger = false;
                colliderObj = null;
            }

            // 恢复缩放
            transform.localScale = new Vector3(returnScale, returnScale, returnScale);

            // Uses are left, so the prop can be dragged again.
            bFinish = false;
        }

        // Ends the repeated MouseUp calls from Update.
        bMouseUp = false;
    }

    // 完成拖拽
    void FinishDrag(string type, EventObject eventObject)
    {
        // Registered on this object's own armature; once the dragDragonName loop ends, the area's
        // sprite is set and the use is counted.
        if (type == EventObject.LOOP_COMPLETE)
        {
            // 拖拽完成
            if (eventObject.animationState.name == dragDragonName)
            {
                // 没有匹配成时则设置到碰撞点
                if (matchObj == null)
                {
                    // 判断是否要改变图片
                    if (sprite != null)
                    {
                        colliderObj.GetComponent<SpriteRenderer>().sprite = sprite;
                    }
                    else
                    {
                        colliderObj.GetComponent<SpriteRenderer>().sprite = null;
                    }

                }
                // 匹配了设置到匹配后的点
                else
                {
                    // 判断是否要改变图片
                    if (sprite != null)
                    {
                        matchObj.GetComponent<SpriteRenderer>().sprite = sprite;
                    }
                    else
                    {
                        matchObj.GetComponent<SpriteRenderer>().sprite = null;
                    }
                }

                // FinishDragFunc sets the area's sprite the same way again before deciding whether
                // the prop is used up.
                FinishDragFunc();
            }
        }
    }

    // 箭头动画循环
    void FinishArrow(string type, EventObject eventObject)
    {
        // With a play count of 1 each loop ends, so the arrow is restarted here while it is still
        // visible.
        if (type == EventObject.LOOP_COMPLETE)
        {
            // 箭头动画播放完成
            if (eventObject.animationState.name == arrowDragonName)
            {
                // 箭头显示时继续播放
                if (arrowObj.active)
                {
                    arrowObj.GetComponent<UnityArmatureComponent>().animation.Play(arrowDragonName, 1);
                }
            }
        }
    }
}
