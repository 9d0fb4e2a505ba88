/*
 * Checks this object's SpriteRenderer each frame and turns arrowObj off once any enabled condition
 * holds; nothing here turns it back on.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

    private SpriteRenderer spriteRender;

    //是否箭头为空的
    public bool bNone;
    //是否箭头要渐变的
    public bool bColorFade;
    //是否箭头要渐变的
    public bool bColorFade2;
    //箭头物体
    public GameObject arrowObj;

    void Start () {
        spriteRender = GetComponent<SpriteRenderer>();
    }
    void Awake()
    {

    }
	void Update () {
        // Example: with bColorFade set, a sprite whose alpha is still 0.6 hides the arrow that
        // frame.
        if ((bNone && spriteRender.sprite == null) || (bColorFade && spriteRender.color.a < 1.0f) || (bColorFade2 && spriteRender.color.a > 0.0f))
        {
            arrowObj.SetActive(false);
        }

    }


}
