// Stand-in for NGUI 2 layout and camera parts (UIGrid, UITable, UIDraggablePanel, UIDragPanelContents, SpringPanel, UICamera, UIRoot, UIAnchor, UIViewport), written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	// lays the active children out in one row, cellWidth apart (by name when sorted)
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; ++i) list[i].localPosition = new Vector3(i * cellWidth, 0f, list[i].localPosition.z);
	}
}

// No widget sizes here: Reposition only takes the request.
public class UITable : MonoBehaviour
{
	public bool repositionNow;
	// the game's own addition: the rows it keeps in order
	public List<Transform> mSortedChildren = new List<Transform>();

	void Update() { if (repositionNow) Reposition(); }

	public void Reposition() { repositionNow = false; }
}

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 mOrigin;

	void Awake() { mOrigin = transform.localPosition; }

	// The game's own addition: back to where the panel started.
	public void ResetPositionByOrigiPosition() { MoveRelative(mOrigin - transform.localPosition); }

	// No content bounds here: the start position stands for the top of the content.
	public void ResetPosition() { ResetPositionByOrigiPosition(); }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipRange = new Vector4(panel.clipRange.x - relative.x, panel.clipRange.y - relative.y, panel.clipRange.z, panel.clipRange.w);
	}

	public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

// Moves its panel to target at its next update, then calls onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		Vector3 delta = target - transform.localPosition;
		if (drag != null) drag.MoveRelative(delta);
		else transform.localPosition = target;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 totalDelta;
	}

	public static Vector2 lastTouchPosition;
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// the camera of the first UICamera in the scene
	public static Camera mainCamera
	{
		get { UICamera c = (UICamera)Object.FindObjectOfType(typeof(UICamera)); return c != null ? c.GetComponent<Camera>() : null; }
	}

	// no event in flight here: the main UI camera
	public static Camera currentCamera { get { return mainCamera; } }
}

// The game's own addition to UICamera: how far a touch may move and still count as a click.
public static class UICameraConfig
{
	public static float m_onClickDelta;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }

	public Scaling scalingStyle = Scaling.PixelPerfect;
}

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}

// The game's variant adds leftMax/rightMax/restrictFrame. No camera rects here.
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public Transform leftMax;
	public Transform rightMax;
	public bool restrictFrame;
}
