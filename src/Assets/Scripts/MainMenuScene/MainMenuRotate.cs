/*
 * Turns horizontal drags into an orbit of the used camera around RoundCenter, clamped between -115
 * and 115 degrees. It also decides whether a press counts as a click. A release whose total drag
 * is under MAX_ONCLICK sets m_isCanClick on the camera's MenuMenu3DOnClick. Update clears that
 * flag again 0.25 seconds later.
 */
using UnityEngine;

public class MainMenuRotate : MonoBehaviour {

	public static float MAX_ONCLICK = 4;
	public static float LeftAngle = 115, RightAngle=-115;
	Camera m_main3dCamera;
	MenuMenu3DOnClick m_3dOnClick;
	public float AngelPerScreen;
	public Transform RoundCenter;
	public float m_CurrectAngle;
	Vector2 m_totalDelta = new Vector2(0,0);

	float onClickTime;
	// Use this for initialization
	void Start () {
		// Reads the camera that MainMenuSceneManager.Awake registered.
		m_main3dCamera = MainMenuSceneCameraManager.GetInstance().GetUsedCamera();
		m_3dOnClick = m_main3dCamera.GetComponent<MenuMenu3DOnClick>();
		onClickTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		// The click flag stays open for 0.25 seconds of real time after release, then closes.
		if (m_3dOnClick.m_isCanClick && Time.realtimeSinceStartup - onClickTime > 0.25f)
		{
			m_3dOnClick.m_isCanClick = false;
		}
	}

	void OnPress(bool isPress)
	{
		if (isPress)
		{
			m_totalDelta = new Vector2(0,0);
			m_3dOnClick.m_isCanClick = false;
		}
		else
		{
			if (m_totalDelta.magnitude < MAX_ONCLICK)
			{
				m_3dOnClick.m_isCanClick = true;
				onClickTime = Time.realtimeSinceStartup;
			}
		}
	}

	void OnDrag(Vector2 delta)
	{
		// Drags with |x| ≤ 1 are ignored completely and are not added to the click total.
		if (delta.x <= 1 && delta.x >= -1)
		{
			return;
		}
		
		m_totalDelta += new Vector2(delta.x, delta.y);
		
		// For example, with AngelPerScreen 180, a 100-pixel drag on a 1000-pixel-wide screen turns
		// the camera 18 degrees.
		float angleRot = AngelPerScreen * delta.x / Screen.width;
		float angel = m_CurrectAngle;
		m_CurrectAngle += angleRot;
		if (m_CurrectAngle > LeftAngle)
		{
			m_CurrectAngle = LeftAngle;
			// The step is cut to the distance left. For example, at 110 degrees with an 18-degree
			// step, the angle stops at 115 and the camera turns only 5 degrees.
			angleRot = LeftAngle - angel;
		}
		if (m_CurrectAngle < RightAngle)
		{
			m_CurrectAngle = RightAngle;
			angleRot = RightAngle - angel;
		}
		m_main3dCamera.transform.RotateAround(RoundCenter.position, Vector3.up, angleRot);
		
	}
	
}
