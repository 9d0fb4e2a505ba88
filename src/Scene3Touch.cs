/*
 * Lets one piece be dragged with the mouse onto its matchingTarget. A press inside the piece's box
 * around its home position selects it, and holding moves it toward the pointer at dragSpeed. On
 * release it snaps to the target if its trigger overlaps that target, and otherwise slides home at
 * backSpeed. Pieces named P2 or P3 show child Plug1 while held and Plug2 or Plug3 otherwise, and
 * their sort order lives on Plug1.
 */
using UnityEngine;

public class Scene3Touch : MonoBehaviour {
    [Header("匹配目标")]
    public GameObject matchingTarget;

    [Header("拖拽速度")]
    public float dragSpeed = 40;

    [Header("返回速度")]
    public float backSpeed = 20;

    [Header("旋转角度")]
    public float angleZ;

    [Header("音频信息")]
    public AudioSource audioSource;
    public AudioClip audioClip1;

    public AnimaFSM doggybehavior;
    Vector2 MousePos;
    Vector2 ThisPos;
    Vector2 v;
    Vector2 TargetPos;
    //根据大小判断匹配范围
    float sizeX;
    float sizeY;
    /// <summary>
    /// Sorting order read in Start and restored on release after dragging raised it to 100.
    /// </summary>
    int order;
    /// <summary>
    /// Set once the piece is matched; from then on it blocks selection and the slide home.
    /// </summary>
    public bool isTrue;
    bool isSelect;
    bool isTrigger;
    // Start is called before the first frame update
    void Start()
    {
        ThisPos = transform.position;
        sizeX = GetComponent<BoxCollider2D>().size.x / 2;
        sizeY = GetComponent<BoxCollider2D>().size.y / 2;
        ReleasePlug();
        print("播放场景3语音");
        doggybehavior.setAnimaState(AnimaState.TALK);
        if (name == "P2" || name == "P3")
        {
            order = transform.Find("Plug1").GetComponent<SpriteRenderer>().sortingOrder;
        }
        else
        {
            order = transform.GetComponent<SpriteRenderer>().sortingOrder;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            MousePos = Input.mousePosition;
            v = Camera.main.ScreenToWorldPoint(MousePos);
            // Every piece receives the same click and tests it against its own home rectangle.
            if (Distance(v))
                if (isSelect == false && !isTrue)
                {
                    isSelect = true;
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    SelectPlug();
                    SetOrder(100);
                }
        }
        if (Input.GetMouseButton(0))
        {
            MousePos = Input.mousePosition;
            v = Camera.main.ScreenToWorldPoint(MousePos);
            if (isSelect)
            {
                transform.position = Vector2.MoveTowards(transform.position, v, Time.deltaTime * dragSpeed);
            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            if (isTrue == false)
                if (isSelect == true)
                {
                    isSelect = false;
                    transform.localRotation = Quaternion.Euler(0, 0, angleZ);
                    // isTrigger reflects overlap with matchingTarget at release time and is kept
                    // up by the trigger callbacks below.
                    if (isTrigger)
                    {

                        Matching(matchingTarget);
                        doggybehavior.setAnimaState(AnimaState.HAPPY);
                        audioSource.clip = audioClip1;
                        audioSource.Play();
                    }
                    else
                    {
                        ReleasePlug();
                    }
                }
            // Runs on every release, selected or not, so each piece returns to its saved order.
            SetOrder(order);
        }
        if (isSelect == false && isTrue == false)
            this.transform.position = Vector2.MoveTowards(transform.position, ThisPos, Time.deltaTime * backSpeed);

        if (isTrue == true)
            this.transform.position = Vector2.MoveTowards(transform.position, TargetPos, Time.deltaTime * 1);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == matchingTarget)
        {
            isTrigger = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == matchingTarget)
        {
            isTrigger = false;
        }
    }
    void Matching(GameObject ob)
    {
        // A target named Trench holds several slots as children; the piece takes the first child
        // whose MatchingTarget is not yet complete and marks it complete.
        if (ob.name == "Trench")
        {
            for (int i = 0; i < ob.transform.childCount; i++)
            {
                if (ob.transform.GetChild(i).GetComponent<MatchingTarget>().IsCompeted() == false)
                {
                    ob.transform.GetChild(i).GetComponent<MatchingTarget>().SetCompeted(true);
                    TargetPos = ob.transform.GetChild(i).transform.position;
                    transform.position = new Vector2(TargetPos.x, TargetPos.y + 0.5f);
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                    isTrue = true;
                    break;
                }

            }

        }
        else
        {
            // Any other target gives a single point 0.1 below its position, which the piece
            // reaches at once, and SetPlug is called on Plug1's Plug component.
            TargetPos = new Vector2(ob.transform.position.x, ob.transform.position.y - 0.1f);
            transform.position = new Vector2(TargetPos.x, TargetPos.y);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            transform.Find("Plug1").GetComponent<Plug>().SetPlug();

            isTrue = true;
        }
        isTrue = true;

    }

    //未选中时显示的插头
    void ReleasePlug()
    {
        // Only P2 and P3 have alternate idle visuals; pieces with other names leave their children
        // as they are.
        if (name == "P2")
        {
            transform.Find("Plug1").gameObject.SetActive(false);
            transform.Find("Plug2").gameObject.SetActive(true);
        }
        if (name == "P3")
        {
            transform.Find("Plug1").gameObject.SetActive(false);
            transform.Find("Plug3").gameObject.SetActive(true);
        }

    }

    //选中时显示的插头
    void SelectPlug()
    {
        if (name == "P2")
        {
            transform.Find("Plug1").gameObject.SetActive(true);
            transform.Find("Plug2").gameObject.SetActive(false);
        }
        if (name == "P3")
        {
            transform.Find("Plug1").gameObject.SetActive(true);
            transform.Find("Plug3").gameObject.SetActive(false);
        }
    }

    //调整谁在上层显示
    void SetOrder(int order)
    {
        if (name == "P2" || name == "P3")
        {
            transform.Find("Plug1").GetComponent<SpriteRenderer>().sortingOrder = order;
        }
        else
        {
            transform.GetComponent<SpriteRenderer>().sortingOrder = order;
        }
    }

    //判断是否在范围内
    bool Distance(Vector3 v)
    {
        // Uses strict bounds around the home position ThisPos, not the current position. Example:
        // ThisPos (0, 0) and collider size (2, 1) give half extents 1 and 0.5, so a click at (0.8,
        // 0.3) is inside and one at (1.2, 0) is not.
        if (v.x > ThisPos.x - sizeX && v.x < ThisPos.x + sizeX && v.y > ThisPos.y - sizeY && v.y < ThisPos.y + sizeY)
            return true;
        return false;
    }
}
