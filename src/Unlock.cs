/*
 * Opens the unlock canvas when the player taps near this object. On press, Update records the
 * pointer x. On release, it treats a horizontal move of at most dragOffset pixels as a tap.
 * OnPageTrigger then projects the pointer into world space. If that point is within dragOffset
 * world units of the transform, it plays the effect clip and enables CVSUnlock.
 */
using DragonBones;
using UnityEngine;

public class Unlock : MonoBehaviour
{
    //拖动信息.
    Vector3 startPoint;
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 targetPoint;

    //音效信息.
    [Header("音效信息")]
    public AudioSource audioSourceEffect;
    public AudioClip audioClipEffect;

    [Header("解锁界面")]
    public Canvas CVSUnlock;


    private float startPosX;
    private float endPosX;

    private bool isMouseDown;
    private float lastMousePositionX;
    [Header("按钮偏移量")]
    public float dragOffset = 0.5f;


    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        //滑动拖拽判断
        if (Input.GetMouseButtonDown(0))
        {
            this.isMouseDown = true;
            startPosX = Input.mousePosition.x;

        }

        // isMouseDown ignores a release whose press this component did not see.
        if (Input.GetMouseButtonUp(0) && this.isMouseDown)
        {
            this.isMouseDown = false;
            lastMousePositionX = 0;

            this.endPosX = Input.mousePosition.x;


            float moveDis = Mathf.Abs(this.endPosX - this.startPosX);
            // Example: a press at x=100 and a release at x=100.3 give 0.3, which is at most the
            // default 0.5, so it counts as a tap.
            if (moveDis <= this.dragOffset)
            {
                OnPageTrigger();

            }
        }
    }

    
    void OnPageTrigger()
    {
        screenPoint = Camera.main.WorldToScreenPoint(this.transform.position);


        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Using the object's screen depth places the projected point at the same camera
            // distance as the transform.
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPoint.z));
        }
        // The same dragOffset is reused here as a world-space radius.
        if (Vector3.Distance(this.transform.position, offset) <= this.dragOffset)
        {
            if (audioClipEffect)
            {
                PlayAudioSourceEffect(audioClipEffect);
            }
            
            offset = this.transform.position - offset;
            ShowUnlock();
        }
    }

    public void ShowUnlock()
    {
        CVSUnlock.enabled = true;
    }

    private void PlayAudioSourceEffect(AudioClip _clip)
    {
        if (audioSourceEffect && _clip)
        {
            audioSourceEffect.clip = _clip;
            audioSourceEffect.Play();
        }
    }
}
