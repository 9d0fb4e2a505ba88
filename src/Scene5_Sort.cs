/*
 * Serializable data pairing a sort object with its Scene5_SmallStep entries.
 */
using UnityEngine;

[System.Serializable]
public class Scene5_Sort
{
    public GameObject sortObj;
    public Scene5_SmallStep[] step = new Scene5_SmallStep[1];
}
