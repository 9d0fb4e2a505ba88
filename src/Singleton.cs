using UnityEngine;

/// <summary>
/// Lazily resolved instance of T. It finds one in the scene or creates a new object that survives
/// scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour
        where T : MonoBehaviour
{
    private static object _lock = new object();

    //单例定义 
    private static T _instance;
    public static T Instance
    {
        get
        {
            // Once the kept instance is destroyed this returns null, so calls made during shutdown
            // never create a new object.
            if (applicationIsQuitting)
            {
                return null;
            }

            lock (_lock)
            {
                if (null == _instance)
                {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // With several instances present, the first one found is returned and nothing
                    // is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }

                    if (null == _instance)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton)" + typeof(T).ToString();
                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }
    }

    private static bool applicationIsQuitting = false;
    /// <summary>
    /// Only the destruction of the kept instance (the one Instance resolves to) sets the flag, and
    /// nothing resets it; a copy that removes itself leaves Instance as it was.
    /// </summary>
    public void OnDestroy()
    {
        if (_instance == this)
        {
            applicationIsQuitting = true;
        }
    }
}
