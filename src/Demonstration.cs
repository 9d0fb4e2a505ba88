using UnityEngine;
using UnityEngine.UI;

public class Demonstration : MonoBehaviour
{
    public MainManagement Management;

    public GameObject Targets;

    // Start is called before the first frame update
    void Start()
    {
        // The default "y" means an absent key counts as the first visit.
        if (PlayerPrefs.GetString("FirstTimeEnter","y") == "y")
        {
            PlayerPrefs.SetString("FirstTimeEnter", "n");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
