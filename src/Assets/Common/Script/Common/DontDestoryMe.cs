/*
 * Keeps this object alive across scene loads and caps the frame rate at 30.
 */
using UnityEngine;

public class DontDestoryMe : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 30;
	}
}
