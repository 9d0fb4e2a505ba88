/*
 * Runs the main scene's horizontal camera panning. On the first run, the showUp coroutine sweeps
 * the camera from showAroundMinX to showAroundMaxX and then to endPostX, and stores a flag so the
 * sweep is not repeated. At other times, Update moves the camera opposite to the pointer's
 * horizontal drag, clamped to MinX..MaxX, and ignores input while the sweep runs.
 * SetDoggyAnimation shows either the front or the walking armature depending on doggyState and
 * plays the given animation on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class MainManagement : MonoBehaviour {
	// 过场景加载
	public LoadingScene loadScene;

	// 背景
	public GameObject BG;
	// doggy状态
	DoggyState doggyState;
	SceneID sceneID;
	// doggy
	public GameObject doggy;
	// 1.Idle, 2.Happy, 3.Angry, 4.Walking
	public GameObject frontDoggy;
	public GameObject walkingDoggy;
	public UnityArmatureComponent frontDoggy_UnityArmatureComponent;
	public UnityArmatureComponent walkingDoggy_UnityArmatureComponent;
	public Vector2 startPos;
	// 背景移动速度
	public float moveFactor = 10.0f;
	// 背景初始坐标
	private float _width;
	public float BGWidth = 16.5f;
	// 当前位置
	Vector2 _targetPoint;

	private Vector2 startpos;
	private Vector2 Camerapos;
	private Vector2 MousePos;
	private Vector2 v;
	private Vector2 S;
	// 滑轮节点
	public GameObject Entries;
	// 滑轮坐标
	public float endPostX;
	private float startPosX;
	private float endPosX;

	/** 新的移动脚本 **/
	[Header("新的移动脚本")]
	public float MinX = -25f;
	public float MaxX = 25f;
	private bool isMouseDown = false;
	private float lastMousePositionX = 0f;

	/** ShowAround脚本 **/
	[Header("ShowAround脚本")]
	public float showAroundMinX = -20f;
	public float showAroundMaxX = 18f;
	public float speed = 0.5f;
	public float phoneMoveSpeed = 0.2f;
	private bool isShowingAround = false;
	private float minDis = 0.1f;


	void Start () {
		/** ShowAround脚本 **/
		string str = PlayerPrefs.GetString("firstTimeEnter", "y");
		// A missing key counts as "y", so the sweep plays until the flag is set to "n" at its very
		// end.
		if (str == "y")
        {
			StartCoroutine(showUp(showAroundMinX, showAroundMaxX, endPostX, speed));
        }

		// _width tracks the background's x as MouseMove shifts it.
		_width = BG.transform.position.x;
		doggy.transform.position = startPos;
		frontDoggy.SetActive(true);
		walkingDoggy.SetActive(false);

		// 不要用多点触控
		if (Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.Android)
		{
			// Touches are reported as mouse input, so Update's mouse calls also work on phones.
			Input.multiTouchEnabled = false;
			Input.simulateMouseWithTouches = true;
		}
	}

	void Update ()
	{
		/** ShowAround脚本 **/
		if (isShowingAround)
        {
			return;
        }

		// 按下鼠标记录鼠标位置
		if (Input.GetMouseButtonDown(0))
		{
			isMouseDown = true;
			startPosX = Input.mousePosition.x;
		}

		// 按下滑动移动相机位置
		if (isMouseDown)
		{
			// 拖动相机
			if (lastMousePositionX != 0f)
			{
				// A lastMousePositionX of 0 means "no previous sample", so the first held frame
				// only records. After that the camera moves opposite to the pointer, e.g. +0.5
				// world units of pointer gives -0.5 on the camera.
				float offsetX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - lastMousePositionX;
				float x = Mathf.Clamp(Camera.main.transform.position.x - offsetX, MinX, MaxX);
				Camera.main.transform.position = new Vector3(x, Camera.main.transform.position.y, Camera.main.transform.position.z);
			}

			// 记录一下鼠标位置
			lastMousePositionX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		}

		if (Input.GetMouseButtonUp(0) && isMouseDown)
		{
			// 停止拖动
			isMouseDown = false;
			lastMousePositionX = 0f;
		}
	}

	/** ShowAround脚本 **/
	public System.Collections.IEnumerator showUp(float minX, float maxX, float endPosX, float speed)
    {
		isShowingAround = true;

		// 左右移动
		float t = 0f;
		while (t < 1)
        {
			// t grows by speed per second, so with speed 0.5 each leg lasts about 2 seconds, and
			// SmoothStep eases its start and end.
			t += Time.deltaTime * speed;

			Camera.main.transform.position = new Vector3(Mathf.SmoothStep(minX, maxX, t), Camera.main.transform.position.y, Camera.main.transform.position.z);
			yield return 0;
        }

		t = 0f;
		while (t < 1)
		{
			t += Time.deltaTime * speed;
			Camera.main.transform.position = new Vector3(Mathf.SmoothStep(maxX, endPosX, t), Camera.main.transform.position.y, Camera.main.transform.position.z);
			yield return 0;
		}
		isShowingAround = false;

		// Written only after both legs finish.
		PlayerPrefs.SetString("firstTimeEnter", "n");
	}

	void MouseMove(float _x, float _y)
	{
		// 背景移动
		_width += _y / 3;
		// 判断是否超出范围
		if(Mathf.Abs(_width) >= BGWidth)
		{
			// The background x moves by a third of _y, e.g. _y 3 gives +1; the step is undone when
			// |_width| reaches BGWidth, so _width stays within ±16.5 by default.
			_width -= _y / 3;
		}

		// 当前位置
		_targetPoint = new Vector2(_width, 0.0f);

		// 背景移动
		BG.transform.position = Vector2.MoveTowards(BG.transform.position, _targetPoint, moveFactor * Time.fixedDeltaTime);
	}
	
	// 设置Doggy动画函数
	void SetDoggyAnimation(string dragDragonName)
	{
		// 判断切换到了走的状态,若没有切换则继续播放
		if(doggyState < DoggyState.Walking)	{
			// 判断是否需要进行切换
			if(!frontDoggy.active)	
			{
				frontDoggy.SetActive(true);
			}
			if(walkingDoggy.active)	
			{
				walkingDoggy.SetActive(false);
			}
			// States before Walking use the front armature and Walking uses the walking one, so
			// only one of them is active at a time.
			frontDoggy_UnityArmatureComponent.animation.Play(dragDragonName, 1);
		}
		else 
		{
			// 判断是否需要进行切换
			if(frontDoggy.active)	
			{
				frontDoggy.SetActive(false);
			}
			if(!walkingDoggy.active)	
			{
				walkingDoggy.SetActive(true);
			}
			walkingDoggy_UnityArmatureComponent.animation.Play(dragDragonName, 1);
		}
	}

	// Doggy状态
	enum DoggyState
	{
		/// <summary>
		/// Walking must stay last, because SetDoggyAnimation's comparison treats every earlier
		/// state as a front-facing one.
		/// </summary>
		Idle,
		Happy,
		Angry,
		Walking
	}

	// 场景ID
	enum SceneID
	{
		Scene1_Main,
		Scene2_TV,
		Scene3_Knife,
		Scene4_Sort,
		Scene5_Repair,
		Scene6_Making,
		Scene7_Eating,
		Scene8_MistakenlySwallowed
	}
}
