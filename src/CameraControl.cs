using UnityEngine;

/// <summary>
/// Moves the main camera from startPos to endPos at cameraSpeed world units per second, and stops
/// once it arrives.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;

    public float cameraSpeed;

    Vector2 m_screenPos;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.transform.position = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, endPos, Time.deltaTime * cameraSpeed);
        print(Camera.main.transform.position);
    }
}
