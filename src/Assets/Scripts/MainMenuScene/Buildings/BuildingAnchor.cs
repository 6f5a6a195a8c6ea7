/*
 * Puts a name tip over a 3D building. Start spawns the tip under UI_AnchorPoint and adds
 * UIFollowTarget so it tracks the building from the world camera into UI space. Start also labels
 * the tip. About once a second, Update shows the tip when the camera is within HideDistance and
 * hides it otherwise. Hide forces the tip off. Show only clears the flag, so the tip comes back at
 * the next check if the camera is in range.
 */
using UnityEngine;

public class BuildingAnchor : MonoBehaviour {

	public string BuildingName;

	public Camera UI_Camera;
	Camera World_Camera;

	public GameObject UI_TipPrefab;

	public GameObject UI_AnchorPoint;

	public int HideDistance;

	GameObject UI_Tip;

	bool m_isHide = false;

	float m_updateSep = 0f;

	// Use this for initialization
	void Start () {
		World_Camera = MainMenuSceneCameraManager.GetInstance().GetUsedCamera();
		// This only logs; AddChild still runs afterwards.
		if (UI_TipPrefab == null)
		{
			Debug.LogError("BuildingTip: UI_TipPrefab not set");
		}
		UI_Tip = NGUITools.AddChild(UI_AnchorPoint, UI_TipPrefab);
		UIFollowTarget tmp = UI_Tip.AddComponent<UIFollowTarget>();
		tmp.target = gameObject.transform;
		tmp.gameCamera = World_Camera;
		tmp.uiCamera = UI_Camera;
		UI_Tip.GetComponent<BuildingTip>().setBuildingTip(BuildingName);
	}

	public void Hide() {
		m_isHide = true;
		UI_Tip.SetActive(false);
	}

	public void Show() {
		m_isHide = false;
	}

	// Update is called once per frame
	void Update () {
		m_updateSep += Time.deltaTime;
		if (m_updateSep >= 1) {
			// Dropping the integer part keeps the remainder, so 1.03 becomes 0.03; after a 2.5 s
			// frame it becomes 0.5, and only one check runs.
			m_updateSep -= (int)m_updateSep;

			if (m_isHide) {
				return;
			}

			if (Vector3.Distance(World_Camera.gameObject.transform.position, gameObject.transform.position) > HideDistance) {
				UI_Tip.SetActive(false);
			} else {
				UI_Tip.SetActive(true);
			}
		}
	}


}
