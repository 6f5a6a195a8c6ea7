/*
 * Turns horizontal drags into yaw of the chooser's magic array at one degree per five drag units,
 * and asks the chooser to snap to a slot on release.
 */
using UnityEngine;

public class ChoosePlantDrag : MonoBehaviour {
	
	
	public UIChoosePlant m_choosePlant;
	private Transform m_magicArray;
	// Use this for initialization
	void Start ()
	{
		m_magicArray = m_choosePlant.m_magicArray;
	}
	
	void OnDrag(Vector2 delta)  
	{  
		m_magicArray.Rotate(0,-delta.x/5,0);
	}
	
	void OnPress(bool pressd)
	{
        if( !pressd )
        {
            m_choosePlant.stopOnDrag();
        }
	}
	
}
