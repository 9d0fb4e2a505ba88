/*
 * Writes one fixed debug message when it starts; Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerManagement : MonoBehaviour {
	void Start () {
		Debug.Log("让主角播放说话介绍操作！并调用事件说话完毕显示该显示的！");
	}
	
	void Update () {
		
	}
}
