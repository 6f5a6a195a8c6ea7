/*
 * Shows seven sprite tips over matching points in the 3D scene. A tip is shown only while the 3D
 * camera is within 120 units of its point, and it is moved to that point's screen position. Start
 * scales every sprite once to the screen height and then places them. Update repeats the placement
 * every frame, so the tips follow the camera as it moves.
 */
using UnityEngine;

public class BuildNameTip : MonoBehaviour {

	public Camera m_3DCamera;
	public Camera m_2DCamera;
	public GameObject UI_TipPoint_10002;
	public GameObject UI_TipPoint_10003;
	public GameObject UI_TipPoint_10004;
	public GameObject UI_TipPoint_10005;
	public GameObject UI_TipPoint_10007;
	public GameObject UI_TipPoint_10008;
	public GameObject UI_TipPoint_10009;
	public UISprite UI_Tip_10002;
	public UISprite UI_Tip_10003;
	public UISprite UI_Tip_10004;
	public UISprite UI_Tip_10005;
	public UISprite UI_Tip_10007;
	public UISprite UI_Tip_10008;
	public UISprite UI_Tip_10009;

	void Start () {

		// Sprites are sized for a 480-pixel-high screen and then reduced by 0.8. For example, a
		// 960-pixel-high screen gives 960/480 × 0.8 = 1.6, so each sprite's existing scale grows
		// by 1.6.
		float scaleSize = Screen.height/480.0f * 0.8f;
		
		UI_Tip_10002.transform.localScale = UI_Tip_10002.transform.localScale * scaleSize;
		UI_Tip_10003.transform.localScale = UI_Tip_10003.transform.localScale * scaleSize;
		UI_Tip_10004.transform.localScale = UI_Tip_10004.transform.localScale * scaleSize;
		UI_Tip_10005.transform.localScale = UI_Tip_10005.transform.localScale * scaleSize;
		UI_Tip_10007.transform.localScale = UI_Tip_10007.transform.localScale * scaleSize;
		UI_Tip_10008.transform.localScale = UI_Tip_10008.transform.localScale * scaleSize;
		UI_Tip_10009.transform.localScale = UI_Tip_10009.transform.localScale * scaleSize;

		refreshAllTips();
	}
	
	void Update()
	{
		refreshAllTips ();
	}

	void refreshAllTips()
	{
		refreshTip (UI_TipPoint_10002, UI_Tip_10002);
		refreshTip (UI_TipPoint_10003, UI_Tip_10003);
		refreshTip (UI_TipPoint_10004, UI_Tip_10004);
		refreshTip (UI_TipPoint_10005, UI_Tip_10005);
		refreshTip (UI_TipPoint_10007, UI_Tip_10007);
		refreshTip (UI_TipPoint_10008, UI_Tip_10008);
		refreshTip (UI_TipPoint_10009, UI_Tip_10009);
	}
	
	void refreshTip(GameObject point, UISprite tip)
	{
		// The distance is measured from the camera's own position to the point, so rotating the
		// camera in place does not change which tips show.
		if (Vector3.Distance(m_3DCamera.gameObject.transform.position, point.transform.position) <= 120)
		{
			tip.gameObject.SetActive(true);
			Vector3 tempClickPoint = m_3DCamera.WorldToScreenPoint(point.transform.position);
			
			// The pixel position from WorldToScreenPoint, including its z depth value, is written
			// straight into the tip's localPosition.
			tip.gameObject.transform.localPosition = tempClickPoint;
		}
		else
		{
			tip.gameObject.SetActive(false);
		}
	}
}
