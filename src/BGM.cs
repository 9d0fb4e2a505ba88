/*
 * Keeps one BGM object alive across scene loads: the first Awake claims the static instance, and
 * any later copy destroys its own GameObject.
 */
using UnityEngine;

public class BGM : MonoBehaviour
{
    public static BGM instance = null;

    void Start()
    {

    }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(instance);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
