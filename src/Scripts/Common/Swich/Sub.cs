/*
 * Clicking this object lowers the linked Slide's value by one step.
 */
using UnityEngine;
// 滑块事件

public class Sub : MonoBehaviour {

    public Slide slide;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        slide.Sub();
    }
}
