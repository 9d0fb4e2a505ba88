/*
 * Pause menu with three exits, each of which plays the click clip and resets Time.timeScale to 1
 * before acting. Back re-enables the listed canvases and ui_common, then hides its own canvas.
 * Replay and ToMain load a scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Pause : MonoBehaviour
{
    public GameObject ui_common;

    public GameObject[] canvasToShow;
    public string reloadScene = "Entry";

    public AudioClip clipClick;
    public AudioSource audioSourceUI;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Back()
    {
        PlayAudioSourceUI(clipClick);
        // Entries with no Canvas on the object itself are skipped, and an empty array skips the
        // loop.
        if(canvasToShow.Length > 0)
        {
           foreach(GameObject gameobj in canvasToShow)
            {
                Canvas _canvas = gameobj.GetComponent<Canvas>();
                if(_canvas!=null)
                {
                    _canvas.enabled = true;
                }
            }
        }
        Time.timeScale = 1;
        ui_common.GetComponentInChildren<Canvas>().enabled = true;
        this.gameObject.GetComponentInChildren<Canvas>().enabled = false;
    }

    public void Replay()
    {
        PlayAudioSourceUI(clipClick);
        Time.timeScale = 1;
        this.gameObject.GetComponentInChildren<Canvas>().enabled = false;
        // The time scale is restored before loading because Time.timeScale is global and persists
        // into the next scene.
        SceneManager.LoadScene(reloadScene);
    }

    public void ToMain()
    {
        PlayAudioSourceUI(clipClick);
        Time.timeScale = 1;
        SceneManager.LoadScene("Entry");
    }
    private void PlayAudioSourceUI(AudioClip _clip)
    {
        if (audioSourceUI && _clip)
        {
            audioSourceUI.clip = _clip;
            audioSourceUI.Play();
        }
    }
}
