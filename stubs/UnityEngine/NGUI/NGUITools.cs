// Stand-in for NGUI 2 helpers (NGUITools, NGUIMath), written from the game's calls.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T[] FindActive<T>() where T : Component
	{
		return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(T)), o => (T)o);
	}

	// a copy of prefab (or a new object) under parent, with parent's layer and a reset local transform
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera cam = (Camera)o;
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}

// No widget sizes here: every bounds is empty, at the origin.
public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return new Bounds(Vector3.zero, Vector3.zero); }

	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans) { return new Bounds(Vector3.zero, Vector3.zero); }

	public static Bounds CalculateRelativeInnerBounds(Transform root, UISprite sprite) { return new Bounds(Vector3.zero, Vector3.zero); }
}
