using UnityEngine;

/// <summary>
/// The hint hand: while shown it glides from where it was put towards endPos and starts over from
/// there each time it arrives; the player's press hides it.
/// </summary>
public class TouchTips : MonoBehaviour
{
    [Header("提示终点")]
    public Vector2 endPos;
    [Header("移动速度")]
    public float moveSpeed = 3;

    Vector2 startPos;
    bool isMoving;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isMoving = false;
            gameObject.SetActive(false);
            return;
        }

        // The start is taken on the first frame shown, after the caller has placed the hint.
        if (!isMoving)
        {
            startPos = transform.position;
            isMoving = true;
        }

        transform.position = Vector2.MoveTowards(transform.position, endPos, Time.deltaTime * moveSpeed);
        if ((Vector2)transform.position == endPos)
        {
            transform.position = startPos;
        }
    }
}
