/*
 * Serializable Inspector data: Scene5_Sort entries plus a runtime currentId index.
 */
using UnityEngine;

[System.Serializable]
public class Scene5_BigStep
{
    public Scene5_Sort[] sort = new Scene5_Sort[1];
    public int currentId { get; set; }
}
