/*
 * Marks this object as chosen when a left-click or tap lands within dragOffset world units of its
 * position, and plays an optional sound when it does. Update only tests while bChoose is false,
 * and nothing here clears the flag, so the choice is made once. Other scripts read bChoose to act
 * on the choice.
 */
using UnityEngine;

public class ButtonDown : MonoBehaviour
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

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) //当按下鼠标按键时
        {
            if (!bChoose)
            {
                MouseDown();
            }
        }
    }

    void MouseUp()
    {
    }

    void MouseDown()
    {
        // Only the depth of the object's screen position is used, so the pointer is projected onto
        // the plane at the object's distance from the camera.
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            offset = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPoint.z));
        }

        if (Vector3.Distance(transform.position, offset) <= dragOffset)
        {
            if (audioClipEffect)
            {
                PlayAudioSourceEffect(audioClipEffect);
            }
            // offset is reused: it first holds the pointer's world point, then the vector from
            // that point to the object.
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
