// Stand-in for HUD Text (HUDText, UIFollowTarget), written from the game's calls. No screen following here.
using UnityEngine;

public class HUDText : MonoBehaviour { }

// The game's variant adds the UI and world offsets.
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;

	public void setUIOffset(Vector2 offset) { }

	public void setWorldOffset(Vector3 offset) { }
}
