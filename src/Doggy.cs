/*
 * Waits for one ButtonDown entry under goTargets to be chosen, walks the dog toward it for 1.5
 * seconds, then asks LoadingScene to load the scene named after that entry's GameObject. The front
 * and side-walk views are swapped for the walk and swapped back on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Doggy : MonoBehaviour
{
    public GameObject doggyFront;
    public GameObject doggySideWalk;
    public GameObject goTargets;
    public bool move;

    string _chosenSceneName;

    LoadingScene load;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an object named Main Camera that carries a LoadingScene component; the scene
        // load at the end of the walk goes through it.
        load = GameObject.Find("Main Camera").GetComponent<LoadingScene>();
    }

    public void Walk(Vector3 targetPos,string _sceneName)    //走路
    {
        _chosenSceneName = _sceneName;
        foreach(ButtonDown buttondown in goTargets.GetComponentsInChildren<ButtonDown>())
        {
            buttondown.enabled = false;
        }
        doggyFront.SetActive(false); 
        doggySideWalk.SetActive(true);
        Vector3 startPosition = doggySideWalk.transform.position;
        // The walk keeps the side-walk view's current height and takes only x and z from the
        // target.
        Vector3 endPosition = new Vector3(targetPos.x,startPosition.y,targetPos.z);
        StartCoroutine(MoveObject_Time(startPosition, endPosition, 1.5f));
    }

    IEnumerator MoveObject_Time(Vector3 startPos, Vector3 endPos, float time)
    {
        if (endPos.x > startPos.x)
        {
            doggySideWalk.transform.localScale = new Vector3(-0.8f, 0.8f, 0.8f);
        }
        else
        {
            doggySideWalk.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        float dur = 0;
        while (dur <= time)
        {
            dur = dur + Time.deltaTime;
            // Lerp clamps dur / time at 1, so the last frame, where dur passes time, lands exactly
            // on endPos.
            transform.position = Vector3.Lerp(startPos, endPos, dur / time);
            yield return null;
        }
        doggyFront.SetActive(true);
        doggySideWalk.SetActive(false);
        load.LoadingScenes(_chosenSceneName);
        Debug.Log("测试");

    }
    // Update is called once per frame
    void Update()
    {
        // A tapped entry reports bChoose; Walk disables every entry, so the choice is taken once.
        foreach (ButtonDown buttondown in goTargets.GetComponentsInChildren<ButtonDown>())
        {
            if (buttondown.enabled && buttondown.bChoose)
            {
                Walk(buttondown.transform.position, buttondown.name);
                break;
            }
        }
    }
}
