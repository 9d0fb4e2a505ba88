using UnityEngine;

/// <summary>
/// Clears the saved done flags for each scene so a fresh run begins with nothing completed.
/// </summary>
public class InitScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("scene2", 0);
        PlayerPrefs.SetInt("scene4", 0);
        PlayerPrefs.SetInt("scene5", 0);
        PlayerPrefs.SetInt("制作甜甜圈", 0);
        PlayerPrefs.SetInt("刀具归类安全插座场景", 0);
        // Must match the key Eventmanager writes when this scene is finished.
        PlayerPrefs.SetInt("Scene8", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
