/*
 * Reacts to a pointer press delivered by the EventSystem: it plays the click clip when both the
 * source and the clip are set, then switches the listed objects on and off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ButtonEvent : MonoBehaviour, IPointerDownHandler  
{
    [Header("音频信息")]
    public AudioSource audioSource;
    public AudioClip audioClip_click;
    public GameObject[] active_true = new GameObject[0];
    public GameObject[] active_false = new GameObject[0];
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        PlayAudioSource(audioClip_click);
        for (int i = 0; i < active_true.Length; i++)
        {
            active_true[i].SetActive(true);
        }
        // Runs after the activation loop, so an object listed in both arrays ends up inactive.
        for (int i = 0; i < active_false.Length; i++)
        {
            active_false[i].SetActive(false);
        }
    }
    void PlayAudioSource(AudioClip _clip)
    {
        if (audioSource && _clip)
        {
            audioSource.clip = _clip;
            audioSource.Play();
        }
    }
}
