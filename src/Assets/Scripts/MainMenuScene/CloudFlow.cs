/*
 * Rotates this object about its Y axis by 0.005 degrees each frame.
 */
using UnityEngine;

public class CloudFlow : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {

		transform.Rotate (0.0f, 0.005f, 0.0f);

	}
}
