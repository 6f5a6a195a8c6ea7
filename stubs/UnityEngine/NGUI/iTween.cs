// Stand-in for iTween, written from the game's calls: each tween lands on its final value at once.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// The tween lands at once, so callers that wait for motion to finish see the final transform
	/// in the same frame.
	/// </summary>
	public static void MoveTo(GameObject target, Vector3 position, float time) { target.transform.position = position; }

	// keys the game uses: "position", "islocal" ("time" is ignored)
	public static void MoveTo(GameObject target, Hashtable args)
	{
		// A Transform under "position" throws InvalidCastException here, unlike iTween, which
		// accepts either a Transform or a Vector3.
		Vector3 position = (Vector3)args["position"];
		if (args.ContainsKey("islocal") && (bool)args["islocal"]) target.transform.localPosition = position;
		else target.transform.position = position;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { target.transform.localScale = scale; }

	public static void RotateTo(GameObject target, Vector3 rotation, float time) { target.transform.eulerAngles = rotation; }
}
