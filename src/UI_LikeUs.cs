/*
 * Rating panel whose two choices both play the click clip, set Time.timeScale back to 1 and
 * re-enable the three home buttons. Start caches the current Android activity so that LikeUs can
 * call its RateUs method.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LikeUs : MonoBehaviour
{

    public AudioClip clip;
    public GameObject btnInfo;
    public GameObject btnSetting;
    public GameObject btnMore;

    [Header("音效信息")]
    public AudioSource audioSourceUI;
    public AudioClip audioClipUI;

    AndroidJavaObject ajc;

    void Start()
    {
        // This class only resolves on an Android player, so LikeUs depends on running there.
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
    public void LikeUs()
    {
        PlayAudioSourceUI(audioClipUI);
        // Sends a two-element string array; unlike DontLikeUs, this leaves the panel's Canvas
        // enabled.
        ajc.Call("RateUs", new string[2] { "", "com.examplestudio.app" });
        Time.timeScale = 1;
        btnInfo.GetComponent<Button>().enabled = true;
        btnSetting.GetComponent<Button>().enabled = true;
        btnMore.GetComponent<Button>().enabled = true;
    }
    public void DontLikeUs()
    {
        PlayAudioSourceUI(audioClipUI);
        this.gameObject.GetComponentInChildren<Canvas>().enabled = false;
        Time.timeScale = 1;
        btnInfo.GetComponent<Button>().enabled = true;
        btnSetting.GetComponent<Button>().enabled = true;
        btnMore.GetComponent<Button>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
