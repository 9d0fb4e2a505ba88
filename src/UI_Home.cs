/*
 * Home-screen button handlers that each pause the game and open one panel. Each handler plays the
 * click clip through PlayAudioSourceUI and sets Time.timeScale to 0. It then enables the panel's
 * child Canvas and disables the home buttons so they cannot be pressed again while the panel is
 * open. Nothing in this class restores the time scale or the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class UI_Home : MonoBehaviour
{
    public GameObject ui_Info;
    public GameObject ui_Setting;
    public GameObject ui_More;

    public GameObject btn_Info;
    public GameObject btnSetting;
    public GameObject btnMore;

    [Header("音效信息")]
    public AudioSource audioSourceUI;
    public AudioClip audioClipUI;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void PlayAudioSourceUI(AudioClip _clip)
    {
        // Unity's object truth test skips playback when either the source or the clip is
        // unassigned or destroyed.
        if (audioSourceUI && _clip)
        {
            audioSourceUI.clip = _clip;
            audioSourceUI.Play();
        }
    }
    private void InitMore()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Unlike the other show methods, this leaves btnMore enabled.
    /// </summary>
    public void showInfo()
    {
        PlayAudioSourceUI(audioClipUI);
        // A zero time scale freezes time-scaled updates until something sets it back to 1.
        Time.timeScale = 0;
        ui_Info.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<Button>().enabled = false;
        btnSetting.GetComponent<Button>().enabled = false;
    }
    /// <summary>
    /// Opens the same ui_Info canvas as showInfo but also disables btnMore.
    /// </summary>
    public void showLikeUs()
    {
        PlayAudioSourceUI(audioClipUI);
        Time.timeScale = 0;
        ui_Info.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<Button>().enabled = false;
        btnSetting.GetComponent<Button>().enabled = false;
        btnMore.GetComponent<Button>().enabled = false;
    }
    public void showConfig()
    {
        PlayAudioSourceUI(audioClipUI);
        Time.timeScale = 0;
        ui_Setting.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<Button>().enabled = false;
        btnSetting.GetComponent<Button>().enabled = false;
        btnMore.GetComponent<Button>().enabled = false;
    }
    public void showMore()
    {
        PlayAudioSourceUI(audioClipUI);
        Time.timeScale = 0;
        ui_More.GetComponentInChildren<Canvas>().enabled = true;
        btn_Info.GetComponent<Button>().enabled = false;
        btnSetting.GetComponent<Button>().enabled = false;
        btnMore.GetComponent<Button>().enabled = false;
    }
}
