/*
 * Fades the sprite in while the ButtonDown on BakeButton's obj3 is chosen, and reports the end
 * through bCompeted, which BakeButton polls to advance its sequence.
 */
using UnityEngine;

public class ObjAlpha : MonoBehaviour
{

    private float alpha = 0;
    private float r;
    private float g;
    private float b;

    public bool bCompeted;
    private BakeButton bakebutton;

    // Start is called before the first frame update
    void Start()
    {
        r = GetComponent<SpriteRenderer>().color.r;
        g = GetComponent<SpriteRenderer>().color.g;
        b = GetComponent<SpriteRenderer>().color.b;

        GetComponent<SpriteRenderer>().color = new Color(r, g, b, 0);

        bakebutton = GameObject.Find("DonutFryMachine").GetComponent<BakeButton>();

    }

    // Update is called once per frame
    void Update()
    {

        if(bakebutton.obj3.GetComponent<ButtonDown>().bChoose)
        {

            if (alpha < 1)
            {
                // At 0.15 alpha per second a full fade takes about 6.7 seconds of chosen time. The
                // fade pauses whenever bChoose is false.
                alpha += Time.deltaTime * 0.15f;
                GetComponent<SpriteRenderer>().color = new Color(r, g, b, alpha);
            }
            else
            {
                bCompeted = true;
            }

        }
    }


}
