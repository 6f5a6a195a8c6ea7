using UnityEngine;

/// <summary>
/// lack material info is prepare for drawing lack material dialog
/// </summary>
public class LackMaterialInfo {

	public string tip;
	public int lackNum;
	public int payType;
}
