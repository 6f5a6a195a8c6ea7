/*
 * Clicking this object raises the linked Slide's value by one step.
 */
using UnityEngine;

// 滑块控件

public class Add : MonoBehaviour {

    public Slide slide;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        slide.Add();
    }
}
