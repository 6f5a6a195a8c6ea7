/*
 * Builds the formation grid of plant cells and connects it to UIMove for dragging. initPlantArray
 * hands the camera and cell transforms to UIMove, then calls initBaseGrid, which sets the settings
 * UIMove keeps last, subscribes this class's two callbacks and places lock icons. After that it
 * creates one plant cell per in-range array entry. UIMove then reports drag phases through
 * MoveResult, which forwards them to ManageArrayAndProperty. getPlantArrayInfo reads the current
 * positions back from the created cells.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ManagePlantArrayEx : MonoBehaviour
{
	public ManageArrayAndProperty m_manageArrayAndProperty;
	public UIMove m_UIMove;
	
	public List<Transform> cellTransforms;
	public List<GameObject> plantArrayList;

	public int playerPlantMaxNum;
	#region  initdata
	
	public void initPlantArray (List<PlayerArrayInfo> plantList , int type)
	{
		m_UIMove.SetCamera (m_manageArrayAndProperty.GetCamera());
		m_UIMove.SetDstCellWorldPos (cellTransforms);
		
		playerPlantMaxNum = CommonFunc.getTeamMaxNum(type);
		
		initBaseGrid (type);
		
		plantArrayList = new List<GameObject> (9);
		
		foreach (PlayerArrayInfo playerArrayInfo in plantList) {
			// Entries whose array_pos falls outside the cell list are skipped; with 9 cells,
			// positions 0 to 8 are placed and 9 is dropped.
			if (playerArrayInfo.array_pos >= 0 && playerArrayInfo.array_pos <= cellTransforms.Count - 1) {
				GameObject plantCell = CommonFunc.CreateGameObject (gameObject, m_manageArrayAndProperty.plantCellPrefab);
				plantCell.transform.localScale = plantCell.transform.localScale;
                Debug.LogError(playerArrayInfo.array_pos);
				plantCell.transform.position = cellTransforms [playerArrayInfo.array_pos].position;
				// The cell is placed at the grid cell's world position first, then moved 20 units
				// back in local z relative to that spot.
				plantCell.transform.localPosition += new Vector3 (0, 0, -20);
				plantArrayList.Add (plantCell);
				ManagePlantCell managePlantCell = plantCell.GetComponent<ManagePlantCell>();
				managePlantCell.InitArrayPlantCell (playerArrayInfo, m_manageArrayAndProperty);
                managePlantCell.SetButtonMsgTarget (this.gameObject);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Callback for UIMove that reports the dragged item's grid position, or -1 when the item has
	/// no ManagePlantCell.
	/// </summary>
	private int GetMovingCellPosition (GameObject item)
	{
		ManagePlantCell managePlantCell = item.GetComponent<ManagePlantCell>();
		if (managePlantCell != null) {
			return managePlantCell.GetArrayPosition ();
		}
		return -1;
	}
	
	#region  dragPlant;
	
	/// <summary>
	/// Moving toward DST calls plant_prepare_resume with false and toward SRC with true. A Press
	/// with NONE clears the selection by passing -1 and shows the plant's info, while
	/// HIDE_EXCEPTION_ICON hides level and background. A Release with SHOW_EXCEPTION_ICON restores
	/// them; any other Release direction goes to PlantRelease.
	/// </summary>
	private void MoveResult (UIMove.MoveState moveState , UIMove.MovePosition direction , Transform MoveTo ,  GameObject plantCellMoving  , Transform MoveFrom)
	{
		if (moveState == UIMove.MoveState.Moving) {
			if (direction == UIMove.MovePosition.DST) {
				m_manageArrayAndProperty.plant_prepare_resume(plantCellMoving , false);
			} else if (direction == UIMove.MovePosition.SRC ) {
				m_manageArrayAndProperty.plant_prepare_resume(plantCellMoving , true);
			}
		} else if (moveState == UIMove.MoveState.Press) {
			if (direction == UIMove.MovePosition.NONE) {
				// 自由移动，取消所有其他图标的选中状态，选择当前item
				ManagePlantCell managePlantCellScript = plantCellMoving.GetComponent<ManagePlantCell>();
                
                    m_manageArrayAndProperty.m_manageOwnedPlant.updateSelectedPlantCellBg (-1);
                        
					m_manageArrayAndProperty.desplayPlantInfo(managePlantCellScript.GetPlantInfo());
			}else if (direction == UIMove.MovePosition.HIDE_EXCEPTION_ICON){
				ManagePlantCell managePlantCellScript = plantCellMoving.GetComponent<ManagePlantCell>();
				managePlantCellScript.ChangeLvAndBgAndZ(false);
			}
		} else if (moveState == UIMove.MoveState.Release) {
			if (direction == UIMove.MovePosition.SHOW_EXCEPTION_ICON){
				ManagePlantCell managePlantCellScript = plantCellMoving.GetComponent<ManagePlantCell>();
				managePlantCellScript.ChangeLvAndBgAndZ(true);
			}else {
				m_manageArrayAndProperty.PlantRelease (MoveTo , plantCellMoving , MoveFrom );
			}
		}
	}
	#endregion

	/// <summary>
	/// Collects the cells the player may use for this team type, hands them to UIMove and puts lock
	/// icons on the rest.
	/// </summary>
	private void initBaseGrid (int type)
	{
		List<Transform> tempCellTransforms = new List<Transform>(9);
		
		List<int> posIndexList = UserInstanceData.GetInstance().GetCanUsedPlayerArray(type);
		
		foreach (int index in posIndexList) {
			Transform transform = cellTransforms[index];
			// Index 5 is put at the front so that tempCellTransforms[0] becomes the center below.
			// If 5 is not usable, the first usable index is the center, and an empty list makes
			// the [0] read throw.
			if (index == 5) {
				tempCellTransforms.Insert(0, transform);
			} else {
				tempCellTransforms.Add(transform);
			}
		}
		
		m_UIMove.SetCamera (m_manageArrayAndProperty.GetCamera ());
		m_UIMove.SetDstCellWorldPos (tempCellTransforms);
		m_UIMove.SetCenterPos (tempCellTransforms [0]);
		// Both delegates are added with +=, so each call of this method adds another subscription.
		m_UIMove.m_MoveResult += new UIMove.MoveResult (MoveResult);
		m_UIMove.m_GetMovingCellPosition += new UIMove.GetMovingCellPosition (GetMovingCellPosition);
		// The loop starts at 1, so cell 0 never gets a lock icon, even when it is not in the
		// usable list.
		for (int i = 1; i < cellTransforms.Count; i++) {
			if (posIndexList.Contains (i)) {
				continue;
			}
			GameObject LockIcon = CommonFunc.CreateGameObject (gameObject, m_manageArrayAndProperty.lockIconPrefab);
			LockIcon.transform.localScale = m_manageArrayAndProperty.lockIconPrefab.transform.localScale;
			LockIcon.transform.position = cellTransforms[i].position;
		}
	}

	/// <summary>
	/// Returns each cell's own PlayerArrayInfo object, not a copy, in the order the cells were
	/// created.
	/// </summary>
	public List<PlayerArrayInfo> getPlantArrayInfo () 
	{
		List<PlayerArrayInfo> tempList = new List<PlayerArrayInfo> (9);
		foreach (GameObject plantCell in plantArrayList) {
			ManagePlantCell managePlantCellScript = plantCell.GetComponent <ManagePlantCell>();
			tempList.Add (managePlantCellScript.GetArrayInfo ());
		}
		return tempList;
	}
}
