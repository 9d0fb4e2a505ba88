using UnityEngine;

/// <summary>
/// Grows the object by scale when SetPlug is called, then shrinks it 0.01 per frame back down to
/// its start size.
/// </summary>
public class Plug : MonoBehaviour
{
    bool shrinking;
    public float scale;
    float startScale;
    // Start is called before the first frame update
    void Start()
    {
        startScale = transform.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (shrinking)
        {
            transform.localScale = new Vector2(transform.localScale.x - 0.01f, transform.localScale.y - 0.01f);

            // The loop stops just under the start size, so the final scale can sit up to 0.01
            // below the original.
            if (transform.localScale.x < startScale)
            {
                shrinking = false;
            }
        }
    }

    public void SetPlug()
    {
        shrinking = true;

        // A scale of 1 or less leaves the object at or below its start size, so the shrink ends
        // after one frame.
        transform.localScale = new Vector2(transform.localScale.x * scale, transform.localScale.y * scale);
    }
}
