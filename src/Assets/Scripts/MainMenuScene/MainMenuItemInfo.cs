/*
 * Holds a target key for a 3D menu item; guide setup removes this component from every item whose
 * key does not match.
 */
using UnityEngine;

public class MainMenuItemInfo : MonoBehaviour {


	public string m_itemInfo;

}
