/*
 * More-apps panel built the same way as the rating panel. GoToApp passes a chosen package name to
 * the activity's RateUs method, and Back hides the panel. Both play the click clip, set
 * Time.timeScale back to 1 and re-enable the home buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class UI_More : MonoBehaviour
{
    public GameObject btnInfo;
    public GameObject btnSetting;
    public GameObject btnMore;

    public AudioClip clip;
    AndroidJavaObject ajc;

    [Header("音效信息")]
    public AudioSource audioSourceUI;
    public AudioClip audioClipUI;

    void Start()
    {
        // Caches the current Android activity once, and GoToApp relies on it being set.
        AndroidJavaClass jframework = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jframework.GetStatic<AndroidJavaObject>("currentActivity");
    }
    private void PlayAudioSourceUI(AudioClip _clip)
    {
        if (audioSourceUI && _clip)
        {
            audioSourceUI.clip = _clip;
            audioSourceUI.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void GoToApp(string packageName)
    {
        PlayAudioSourceUI(audioClipUI);
        // packageName is passed through unchanged as the second array element, and the panel's
        // Canvas is not hidden here.
        ajc.Call("RateUs", new string[2] { "", packageName});
        Time.timeScale = 1;
        btnInfo.GetComponent<Button>().enabled = true;
        btnSetting.GetComponent<Button>().enabled = true;
        btnMore.GetComponent<Button>().enabled = true;
    }

    public void Back()
    {
        PlayAudioSourceUI(audioClipUI);
        Time.timeScale = 1;
        this.gameObject.GetComponentInChildren<Canvas>().enabled = false;
        btnInfo.GetComponent<Button>().enabled = true;
        btnSetting.GetComponent<Button>().enabled = true;
        btnMore.GetComponent<Button>().enabled = true;
    }
}
