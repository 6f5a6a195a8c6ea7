/*
 * Shows one plant as an icon cell, used for grid slots (PlayerArrayInfo) or property slots
 * (PlayerPropertyArray). Each of the two Init methods copies its incoming info into a new object,
 * looks up the user_plant by player plant id and passes it to InitPlantCell. InitPlantCell fills
 * in whichever info object is still missing, but only when a manager is given. It then draws
 * background, icon, level and partner status. The other methods adjust visibility and z depth
 * during drags, or grey out the cell and disable its collider.
 */
using UnityEngine;

public class ManagePlantCell : MonoBehaviour
{
	#region  Constant

	private ManageArrayAndProperty m_manageArrayAndProperty;
	public UISprite plantBg;
	public UIIconManager plantIcon;
	public UITexture iconTexture;
	public UILabel plantLevel;
	public UISprite plantLevelBg;

	private PlayerArrayInfo m_CurrentArrayInfo;	
	private PlayerPropertyArray m_CurrentPropertyInfo;
	private user_plant currentPlantInfo;
	public UIPartnersActiveList m_partnersActiveList;
	private int m_InOwnedPlantListIdx = -1;
	private UIPlantCellUnavailableMaskManager m_UIPlantCellUnavailableMaskManager;
	#endregion
	
	#region  UI.plant

	/// <summary>
	/// Adds the mask script the first time it is needed and reuses it afterwards.
	/// </summary>
	private UIPlantCellUnavailableMaskManager GetUIPlantCellUnavailableMaskManager ()
	{
		if (m_UIPlantCellUnavailableMaskManager == null) {
			m_UIPlantCellUnavailableMaskManager = CommonFunc.AddPlantCellUnavailableMaskManagerScript (gameObject);
		}
		return m_UIPlantCellUnavailableMaskManager;
	}
	#endregion
	

	public void InitArrayPlantCell (PlayerArrayInfo playerArrayInfo , ManageArrayAndProperty manageArrayAndProperty)
	{
		// A copy is stored, so later SetArrayPosition calls change this cell's object and not the
		// caller's.
		m_CurrentArrayInfo = new PlayerArrayInfo ();
		m_CurrentArrayInfo.player_plant_id = playerArrayInfo.player_plant_id;
		m_CurrentArrayInfo.array_pos = playerArrayInfo.array_pos;
		
		user_plant userPlant = SpriteHouseData.GetInstance ().GetUserPlantByPlayerPlantId (m_CurrentArrayInfo.player_plant_id);
		InitPlantCell (userPlant , manageArrayAndProperty);
	}
	
	public void InitPropertyPlantCell (PlayerPropertyArray playerPropertyInfo , ManageArrayAndProperty manageArrayAndProperty)
	{
		m_CurrentPropertyInfo = new PlayerPropertyArray ();
		m_CurrentPropertyInfo.playerPlantId = playerPropertyInfo.playerPlantId;
		m_CurrentPropertyInfo.arrayLevel = playerPropertyInfo.arrayLevel;
		m_CurrentPropertyInfo.arrayType = playerPropertyInfo.arrayType;
		
		user_plant userPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId (m_CurrentPropertyInfo.playerPlantId);
		InitPlantCell (userPlant , manageArrayAndProperty);
	}
	
	public void InitPlantCell (user_plant userPlantInfo , ManageArrayAndProperty manageArrayAndProperty)
	{
		m_manageArrayAndProperty = manageArrayAndProperty;
		currentPlantInfo = userPlantInfo;
		
		// With a null manager, missing info objects stay null. When they are created here, only
		// playerPlantId is set and array_pos and arrayType stay 0.
		if (manageArrayAndProperty != null) {
			if (m_CurrentArrayInfo == null) {
				m_CurrentArrayInfo = new PlayerArrayInfo ();
				m_CurrentArrayInfo.player_plant_id = currentPlantInfo.plantInfo.playerPlantId;
			}
			if (m_CurrentPropertyInfo == null) {
				m_CurrentPropertyInfo = new PlayerPropertyArray ();
				m_CurrentPropertyInfo.playerPlantId = currentPlantInfo.plantInfo.playerPlantId;
			}
		}
		
		int iconId = userPlantInfo.plantInfo.plantIconId;
		int family = userPlantInfo.plantDetail.family;
		int plantLv = userPlantInfo.plantInfo.plantLevel;

		plantBg.spriteName = CommonFunc.GetPlantFamilyBg (family);
		plantIcon.ShowIconByIconId (Globe.ICON_TYPE.ICON_TYPE_CHARACTER , iconId);
		plantLevel.text = plantLv.ToString ();
		// Passes the plant id, the stored player array, whether plant_process has reached
		// max_plant_process, and a flag that is true when array_pos or arrayType is nonzero. It
		// also passes the manager and true.
		m_partnersActiveList.SetInfo (
			userPlantInfo.plantInfo.plantId , 
			UserInstanceData.GetInstance().GetPlayerArray () , 
			userPlantInfo.plantDetail.plant_process == userPlantInfo.plantDetail.max_plant_process , 
			(m_CurrentArrayInfo != null && m_CurrentArrayInfo.array_pos != 0) || (m_CurrentPropertyInfo != null && m_CurrentPropertyInfo.arrayType != 0) , 
			m_manageArrayAndProperty, 
			true);
	}
	
	/// <summary>
	/// Same call as in InitPlantCell, but it takes positions from the live grid via
	/// getPlantArrayInfo and passes false as the last argument.
	/// </summary>
	public void ReflashPartners(ManageArrayAndProperty manageArrayAndProperty)
    {
        m_manageArrayAndProperty = manageArrayAndProperty;

        m_partnersActiveList.SetInfo(currentPlantInfo.plantInfo.plantId,
        m_manageArrayAndProperty.m_managePlantArrayEx.getPlantArrayInfo(),
        currentPlantInfo.plantDetail.plant_process == currentPlantInfo.plantDetail.max_plant_process,
        (m_CurrentArrayInfo != null && m_CurrentArrayInfo.array_pos != 0) || (m_CurrentPropertyInfo != null && m_CurrentPropertyInfo.arrayType != 0),
        m_manageArrayAndProperty,
        false);
    }
	
	public void SetInOwnedPlantListPos (int positionIndex)
	{
		m_InOwnedPlantListIdx = positionIndex;
	}
	
	public int GetInOwnedPlantListPos ()
	{
		return m_InOwnedPlantListIdx;
	}
	
	/// <summary>
	/// The value is cast to byte, so 256 is stored as 0. The method needs m_CurrentArrayInfo to be
	/// set.
	/// </summary>
	public void SetArrayPosition (int positionIndex)
	{
		m_CurrentArrayInfo.array_pos = (byte)positionIndex;
	}
	
	public int GetArrayPosition ()
	{
		return m_CurrentArrayInfo.array_pos;
	}
	
	/// <summary>
	/// Stores the given reference, so later edits through either side are shared.
	/// </summary>
	public void SetArrayInfo (PlayerArrayInfo arrayInfo)
	{
		m_CurrentArrayInfo = arrayInfo;
	}
	
	public PlayerArrayInfo GetArrayInfo ()
	{
		return m_CurrentArrayInfo;
	}
	
	/// <summary>
	/// The position is cast to byte and the level to short; for example, a level of 40000 wraps to
	/// a negative short.
	/// </summary>
	public void SetPropertyPositionAndLevel (int positionIndex , int level)
	{
		m_CurrentPropertyInfo.arrayType = (byte)positionIndex;
		m_CurrentPropertyInfo.arrayLevel = (short)level;
	}
	
	/// <summary>
	/// Returns a two-element array: index 0 is arrayType and index 1 is arrayLevel.
	/// </summary>
	public int[] getPropertyPositionAndLevel ()
	{
		int arrayType = (int)m_CurrentPropertyInfo.arrayType;
		int arrayLevel = (int)m_CurrentPropertyInfo.arrayLevel;
		return new int[2]{arrayType , arrayLevel};
	}
	
	
	public void SetPropertyInfo (PlayerPropertyArray propertyInfo)
	{
		m_CurrentPropertyInfo = propertyInfo;
	}
	
	public PlayerPropertyArray GetPropertyInfo ()
	{
		return m_CurrentPropertyInfo;
	}
	
	public void SetPlantInfo (user_plant plantInfo)
	{
		currentPlantInfo = plantInfo;
	}
	
	public user_plant GetPlantInfo ()
	{
		return currentPlantInfo;
	}
	
	/// <summary>
	/// Hiding moves the icon 200 units in -z and lowers the texture depth by 200, and showing
	/// reverses both. Calls must alternate to return to the starting depth.
	/// </summary>
	public void ChangeLvAndBgAndZ (bool isVisible)
	{
		ChangeLvAndBgVisible(isVisible);
		int zOffset = isVisible ? 200 : -200;
		changeZDepth (zOffset);
	}
	
	private void ChangeLvAndBgVisible (bool isVisible)
	{
		plantBg.gameObject.SetActive (isVisible);
		plantLevel.gameObject.SetActive (isVisible);
		plantLevelBg.gameObject.SetActive (isVisible);
		// Partner status is hidden only when hiding; showing does not restore it here.
		if (isVisible == false) {
			m_partnersActiveList.HideAllPartnersStatus();
		}
	}
	
	private void changeZDepth (int zOffset)
	{
		if (zOffset == 0) {
			return;
		}
		plantIcon.transform.localPosition += new Vector3 (0 , 0 , zOffset);
		iconTexture.depth += zOffset;
	}
	
	/// <summary>
	/// The reason code goes to the mask. The icon is tinted to 0.2 grey and the collider is
	/// disabled, so the cell cannot be clicked until ResumePlantCell.
	/// </summary>
	public void SetPlantCellInCanNotClickState (int reason)
	{
			GetUIPlantCellUnavailableMaskManager ().ShowUnavailableMask (reason,
				m_manageArrayAndProperty.m_manageOwnedPlant.unavailableMaskPrefab);
		
			iconTexture.color = new Color (0.2f,0.2f,0.2f);
			ChangeLvAndBgVisible (false);
			ChangeColliderEnable (false);
	}
	
	/// <summary>
	/// Undoes SetPlantCellInCanNotClickState: hides the mask, restores white tint, shows level and
	/// background and re-enables the collider.
	/// </summary>
	public void ResumePlantCell ()
	{
			GetUIPlantCellUnavailableMaskManager ().Hide ();
			iconTexture.color = Color.white;
			ChangeLvAndBgVisible (true);
			ChangeColliderEnable (true);
	}
	
	public void ChangeColliderEnable (bool isEnable)
	{
		// Uses the Component.collider shortcut to the Collider on this GameObject.
		collider.enabled = isEnable;
	}
	
	/// <summary>
	/// Points every UIButtonMessage on this object at the receiver; ManagePlantArrayEx passes its
	/// own GameObject.
	/// </summary>
	public void SetButtonMsgTarget (GameObject receiver)
	{
		UIButtonMessage[] uiButtonMessageScripts = GetComponents <UIButtonMessage>();
		foreach (UIButtonMessage script in uiButtonMessageScripts) {
			script.target = receiver;
		}
	}
}
