using UnityEngine;

/// <summary>
/// Swaps objects whenever this object's ButtonDown reports a choice; it repeats every frame while
/// bChoose stays true.
/// </summary>
public class BottleButton : MonoBehaviour
{

    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<ButtonDown>().bChoose)
        {

            obj3.SetActive(true);
            
            obj2.SetActive(true);
            obj1.SetActive(false);

        }
        
    }
}
