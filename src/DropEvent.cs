using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the baking scene three seconds after every spot reports bActive.
/// </summary>
public class DropEvent : MonoBehaviour
{


    public GameObject[] obj = new GameObject[4];

    private bool isAllCompeted;
    private bool anyUndone;
    private int num;
    private LoadingScene load;

    // Start is called before the first frame update
    void Start()
    {
        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
    }

    // Update is called once per frame
    void Update()
    {
        anyUndone = false;
        for (int a = 0; a < obj.Length; a++)
        {
            // Every entry must be assigned and carry Collider, or this throws.
            if (!obj[a].GetComponent<Collider>().bActive)
            {
                anyUndone = true;
            }

        }
        if (!anyUndone)
        {
            isAllCompeted = true;
        }
        
        if(isAllCompeted)
        {
            StartCoroutine(Competed());
            isAllCompeted = false;
            // Every spot stays active, so polling stops here and the scene is asked for once; the
            // coroutine runs on while this is disabled.
            enabled = false;
        }
    }

    IEnumerator Competed()
    {

        yield return new WaitForSeconds(3);
        load.LoadingScenes("烘焙");

    }
}
