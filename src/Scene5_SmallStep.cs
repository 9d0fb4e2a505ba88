/*
 * Serializable data for one step: objects, a match target, a background and a clip.
 */
using UnityEngine;

[System.Serializable]
public class Scene5_SmallStep
{
    public GameObject[] obj = new GameObject[3];
    public GameObject matchObj;
    public GameObject bgObj;
    public AudioClip audioClip;
}
