/*
 * Shows a current/maximum pair as a slider fraction and an "a/b" label: for example, 30 and 120
 * give 0.25 and "30/120".
 */
using UnityEngine;

public class PhysicsBar : MonoBehaviour {
	public UISlider UI_PhysicsSlider;
	public UILabel UI_PhysicsLabel;
	
	public void setPhysics(int currect, int max) {		
		UI_PhysicsSlider.sliderValue = ((float)currect)/((float)max);
		UI_PhysicsLabel.text = currect + "" + "/" + max + "";
	}
}
