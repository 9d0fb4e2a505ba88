/*
 * Fades the sprite in from fully transparent once bStarted is set, which ArrangeDonut does.
 */
using UnityEngine;

public class DonutAlpha : MonoBehaviour
{

    private float alpha = 0;
    private float r;
    private float g;
    private float b;
    public bool bStarted;

    // Start is called before the first frame update
    void Start()
    {
        r = GetComponent<SpriteRenderer>().color.r;
        g = GetComponent<SpriteRenderer>().color.g;
        b = GetComponent<SpriteRenderer>().color.b;

        GetComponent<SpriteRenderer>().color = new Color(r, g, b, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if(bStarted)
        {
            if (alpha<1)
            {
                // At 0.4 alpha per second the fade takes about 2.5 seconds. alpha is never reset,
                // so setting bStarted again afterward only clears it on the next frame.
                alpha += Time.deltaTime * 0.4f;
                GetComponent<SpriteRenderer>().color = new Color(r, g, b, alpha);
            }
            else
            {
                bStarted = false;
            }
            

        }

    }


}
