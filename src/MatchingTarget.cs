using UnityEngine;

/// <summary>
/// Holds one completion flag for a target; nothing here sets it besides SetCompeted.
/// </summary>
public class MatchingTarget : MonoBehaviour
{
    private bool isCompeted;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetCompeted(bool b)
    {
        isCompeted = b;
    }

    public bool IsCompeted()
    {
        return isCompeted;
    }
}
