/*
 * Switches scenes through an intermediate scene named LoadingScene. LoadingScenes stores the
 * target name in a static field and loads that scene. When it starts, the instance in LoadingScene
 * loads the target asynchronously and fills a text and a bar from 0 to 100 percent before letting
 * it activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    /// <summary>
    /// Static so the names survive the scene load that destroys the calling instance.
    /// </summary>
    private static string NextSceneName;
    private static string BeforeSceneName = string.Empty;

    public Text text;
    public Image slider;
    int loadNum = 1;

    string loadingName = "LoadingScene";

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "LoadingScene")
        {
            StartCoroutine(Start_Load(NextSceneName));
        }
    }

    // 跳转到过场景
    public void LoadingScenes(string SceneName)
    {
        BeforeSceneName = SceneManager.GetActiveScene().name;
        NextSceneName = SceneName;
        SceneManager.LoadScene(loadingName);
    }

    // 根据当前进度改变UI的模拟显示进度
    IEnumerator Start_Load(string _SceneName)
    {
        NextSceneName = _SceneName;

        yield return new WaitForEndOfFrame();
        //读取场景
        AsyncOperation prog = SceneManager.LoadSceneAsync(NextSceneName);
        //阻止当加载完成自动切换
        prog.allowSceneActivation = false;

        //模拟读取效果
        for (int i = 0; i <= 100; i++)
        {
            if (text)
            {
                text.text = i.ToString() + "%";
            }

            if (slider)
            {
                slider.fillAmount = i * 0.01f;
            }

            // allowSceneActivation stays false during 101 waits of 0.01 s, so the switch takes at
            // least one second, and longer at low frame rates because each wait lasts at least one
            // frame.
            yield return new WaitForSeconds(0.01f);
        }
        //显示读取之后的场景
        prog.allowSceneActivation = true;
    }

    public string GetBeforeSceneName()
    {
        return BeforeSceneName;
    }

    public string GetNextSceneName()
    {
        return NextSceneName;
    }

    // 退出游戏
    public void Quit()
    {
        Application.Quit();
    }
}
