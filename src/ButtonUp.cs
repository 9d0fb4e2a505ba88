using UnityEngine;

/// <summary>
/// Makes the same selection as ButtonDown, but decides it on release. A press-release pair counts
/// as a tap only when the pointer moved at most dragOffset screen pixels horizontally, so
/// horizontal swipes don't select. The tap must then pass the same world-distance test before
/// bChoose is set and the sound plays.
/// </summary>
public class ButtonUp : MonoBehaviour
{
    Vector3 startPoint;
    Vector3 screenPoint;
    Vector3 offset;
    Vector3 targetPoint;

    //是否被选中
    public bool bChoose;
    [Header("音效信息")]
    public AudioSource audioSourceEffect;
    public AudioClip audioClipEffect;
    //按钮偏移量
    [Header("按钮偏移量")]
    public float dragOffset = 0.5f;

    float startPosX;
    float endPosX;
    bool isMouseDown;
    float lastMousePositionX;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) //当按下鼠标按键时
        {
            // isMouseDown ties the release to a press this script saw, so a release with no
            // recorded press is ignored.
            isMouseDown = true;
            startPosX = Input.mousePosition.x;
        }
        if (Input.GetMouseButtonUp(0))
        {
            if(isMouseDown)
            {
                isMouseDown = false;
                lastMousePositionX = 0;
                endPosX = Input.mousePosition.x;
                // Example with the default 0.5: a press at x 300 and release at 300.4 give 0.4 and
                // trigger; a release at 320 gives 20 and is ignored.
                float distanceX = Mathf.Abs(endPosX - startPosX);
                if (distanceX <= dragOffset)
                {
                    if (!bChoose)
                    {
                        Trigger();
                    }
                }
            }
     
        }
    }

    void Trigger()
    {
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPoint.z));
        }

        // Here dragOffset is compared with world units, while in Update it was compared with
        // pixels.
        if (Vector3.Distance(transform.position, offset) <= dragOffset)
        {
            if (audioClipEffect)
            {
                PlayAudioSourceEffect(audioClipEffect);
            }
            offset = transform.position - offset;
            bChoose = true;
        }

    }

    void PlayAudioSourceEffect(AudioClip _clip)
    {
        if (audioSourceEffect && _clip)
        {
            audioSourceEffect.clip = _clip;
            audioSourceEffect.Play();
        }
    }
}
