/*
 * Builds and runs the paged grid of the player's plants in the plant-array and property screens,
 * with six slots per page. initOwnedPlant joins the available plants with the unusable ones, lays
 * out page slots and page indicators, and creates one cell per plant, masking unusable ones and
 * disabling ones already placed. It then highlights the first free plant. The left and right
 * handlers slide the grid one page at a time with a tween. A plant press highlights the cell and
 * shows its info, and after a short hold it clones the cell as a drag icon handed to
 * ManageArrayAndProperty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManageOwnedPlant : MonoBehaviour
{
	public ManageArrayAndProperty m_manageArrayAndProperty;

	public UIGrid plantGrid;
	public GameObject pagePrefab;
	public GameObject plantCellPrefab;
	public GameObject unavailableMaskPrefab;
	public Transform PageControllGrid;
	public Transform arrayParentTransform;
	public Transform propertyParentTransform;
	
	/// <summary>
	/// True while a page tween runs, so page clicks are ignored until TweenFinished.
	/// </summary>
	private bool isPageMoving ;
	/// <summary>
	/// One-based index of the visible page.
	/// </summary>
	private int currentPageNum;
	private int m_TotalPageNum;
	private TweenPosition positonScript;
	/// <summary>
	/// Slot anchors for every page in order, so index i is the slot for the plant at index i of
	/// m_PlantList.
	/// </summary>
	private List<Transform> baseCellTransforms;
	/// <summary>
	/// Parallel to m_PlantList, so methods given only a playerPlantId can find the plant's index.
	/// </summary>
	private List<string> m_ownedplantIdList;
	private List<GameObject> ownedplantCellList;
	/// <summary>
	/// Index of the highlighted cell, or -1 before any cell is highlighted.
	/// </summary>
	private int selectedPlantCellPos = -1;
	public UIPanel clippingPanel;
	
	public GameObject m_selectAnimObject;
	private List<user_plant> m_PlantList;

	#region  initData

	/// <summary>
	/// Appends the players' plants for the unusable IDs after the available ones, so every index at
	/// or beyond the available count is an unusable plant.
	/// </summary>
	private List<user_plant> GetPlantList (List<user_plant> availablePlantList , List<IllegalPlantInfo> illegalPlantIdList)
	{
		List<user_plant> list = availablePlantList;
		if (list == null) {
			Debug.LogError ("initOwnedPlant $ availablePlantList is null");
			return null;
		}
		List<user_plant> list2 = new List<user_plant>();
		if (illegalPlantIdList != null && illegalPlantIdList.Count > 0) {
			list2 = SpriteHouseData.GetInstance ().GetPlayerPlantListByPlantIdList (illegalPlantIdList);
		}
		// AddRange changes the caller's list in place, which is why initOwnedPlant reads the
		// available count before calling this.
		list.AddRange (list2);
		return list;
	}
	
	private void SetOwnedPlantIdList(List<user_plant> plantList)
	{
		int count = plantList.Count;
		m_ownedplantIdList = new List<string> (count);
		for (int i = 0; i < count; i++) {
			string playerPlantId = plantList [i].plantInfo.playerPlantId;
			m_ownedplantIdList.Add (playerPlantId);
		}
	}
	
	/// <summary>
	/// Must run before any other public method, since it fills the lists and slots the rest index
	/// into.
	/// </summary>
	public void initOwnedPlant (List<user_plant> availablePlantList ,List<IllegalPlantInfo> illegalPlantIdList , List<PlayerArrayInfo> plantArrayList ,  
	                            List<PlayerPropertyArray> playerPropertyList ,ManageArrayAndProperty manager)
	{
		int availablePlantCount = availablePlantList.Count;

		m_PlantList = GetPlantList (availablePlantList, illegalPlantIdList);
		m_manageArrayAndProperty = manager;

		SetOwnedPlantIdList(m_PlantList);
		int plantShowNum = m_PlantList.Count;
		ownedplantCellList = new List<GameObject> (plantShowNum);
		InitBaseCellAndTipList (plantShowNum);
		
		// Set once a cell has been highlighted as the first free plant, so later free plants are
		// not picked.
		bool isFirstAvailableItem = false;
		user_plant firstAvailablePlantInfo = null;
		
		for (int i = 0; i < plantShowNum; i++) {
			user_plant plantInfo = m_PlantList [i];
			string playerPlantId = plantInfo.plantInfo.playerPlantId;
			GameObject plantCell = CommonFunc.CreateGameObject (plantGrid.transform.parent.gameObject, plantCellPrefab);
			plantCell.transform.localScale = plantCellPrefab.transform.localScale;
			plantCell.transform.position = baseCellTransforms [i].position;
			ownedplantCellList.Add (plantCell);
			
			ManagePlantCell managePlantCell = plantCell.GetComponent<ManagePlantCell> ();
			
			managePlantCell.InitPlantCell (plantInfo, m_manageArrayAndProperty);
			managePlantCell.SetButtonMsgTarget (this.gameObject);
			managePlantCell.SetInOwnedPlantListPos (i);

			// Only an available plant is a candidate. The array and property loops below clear it
			// if the plant is already used, so the first free plant wins: if cell 0 sits in an
			// array and cell 1 is free, cell 1 is highlighted.
			if (!isFirstAvailableItem && i < availablePlantCount) {
				firstAvailablePlantInfo = plantInfo;
			}
			
			foreach (PlayerArrayInfo plantArrayInfo in plantArrayList) {
				if (playerPlantId == plantArrayInfo.player_plant_id) {
					managePlantCell.SetPlantCellInCanNotClickState (user_plant.PLANT_STUTAS_IN_PLANT_ARRAY);
					firstAvailablePlantInfo = null;
				}
			}
			
			foreach (PlayerPropertyArray playerPropertyInfo in playerPropertyList) {
				if (playerPlantId == playerPropertyInfo.playerPlantId && i < availablePlantCount) {
					managePlantCell.SetPlantCellInCanNotClickState (user_plant.PLANT_STUTAS_IN_PROPERTY);
					firstAvailablePlantInfo = null;
				}
			}
			
			// illegal plant show mask
			if (i >= availablePlantCount) {
				managePlantCell.ChangeColliderEnable (false);

				GameObject unavailableMask = CommonFunc.CreateGameObject(plantGrid.transform.parent.gameObject, unavailableMaskPrefab);
				unavailableMask.transform.localScale = unavailableMaskPrefab.transform.localScale;
				unavailableMask.transform.position = baseCellTransforms [i].position;
				unavailableMask.transform.localPosition += new Vector3(0,0,-100);
				
				UISprite tipSprite = unavailableMask.transform.FindChild("Tip").GetComponent<UISprite>();
				// Assumes the appended plants follow the order and count of illegalPlantIdList, so
				// cell i maps to entry i minus the available count. Reason 1 picks the first tip
				// sprite and any other value picks the second.
				tipSprite.spriteName = illegalPlantIdList[i - availablePlantCount].illegalReason == 
					1 ? "Text_Team_Disabled_1" : "Text_Team_Disabled_2";

				tipSprite.MakePixelPerfect ();
			}

			if (firstAvailablePlantInfo != null) {
				desplayFirstPlant(firstAvailablePlantInfo , i);
				isFirstAvailableItem = true;
				firstAvailablePlantInfo = null;
			}
		}
		
		// With no free plant, null is passed so the info panel still gets cleared or updated.
		if (!isFirstAvailableItem) {
			desplayFirstPlant (null , -1);
		}
		currentPageNum = 1;
		refleshPageIndicator(currentPageNum);
	}
	#endregion
	
	//  Initialize the pageControll  Grid
	private void CreatePageTipList () 
	{
		// Page 0 uses the indicator already in the grid, and each later page clones child 0.
		for (int i = 0; i < m_TotalPageNum; i++) {
			if (i != 0) {
				GameObject pageControll = CommonFunc.CreateGameObject (PageControllGrid.gameObject,
				                                                       PageControllGrid.GetChild (0).gameObject);
				pageControll.transform.localScale = PageControllGrid.GetChild (0).localScale;
			}
		}
		// Shifts the indicator row left by half its width. With 3 pages that is -(2*13)/2 = -13,
		// and with 2 pages integer division gives -6.
		PageControllGrid.localPosition += new Vector3 ((-(m_TotalPageNum - 1) * 13) / 2, 0, 0);
		PageControllGrid.GetComponent<UIGrid> ().Reposition ();
	}
	
	// Initialize the plant Baseline 
	private void CreateBaseCellList ()
	{
		baseCellTransforms = new List<Transform> (m_TotalPageNum * 6);
		for (int i = 0; i < m_TotalPageNum; i++) {
			// Page 0 reuses the object pagePrefab refers to, and later pages are clones under
			// plantGrid.
			GameObject basePage = pagePrefab;
			if (i != 0) {
				basePage = CommonFunc.CreateGameObject (plantGrid.gameObject, pagePrefab);
			}
			List<Transform> pageTransformList = basePage.GetComponent<OwnedPlantPage> ().celltransforms;
			for (int j = 0; j < pageTransformList.Count; j++) {
				baseCellTransforms.Add (pageTransformList [j]);
				// Offsets each slot from the matching slot of page 0 by 276 per page. For page 0,
				// j and the new entry are the same transform, so the offset is zero.
				pageTransformList [j].localPosition = baseCellTransforms [j].localPosition + new Vector3 (i * 276, 0, 0);
			}
		}
		plantGrid.Reposition ();
	}
	
	private void SetTotalPageNum (int plantNum)
	{
		// Rounds up, so 13 plants give 2 full pages plus 1, making 3.
		m_TotalPageNum = plantNum / 6;
		if (plantNum % 6 != 0) {
			m_TotalPageNum++;
		}
	}
	
	private void InitBaseCellAndTipList (int plantNum)
	{
		SetTotalPageNum (plantNum);
		CreateBaseCellList ();
		CreatePageTipList ();
	}
	
	#region  Change the color of selected border
	/// <summary>
	/// Highlights the given slot when a plant is given. The info panel is only updated on the
	/// plant-array tab.
	/// </summary>
	private void desplayFirstPlant (user_plant firstPlantInfo , int position)
	{
		if (firstPlantInfo != null) {
			changePlantCellBg (null , position , true);
		}
		if (m_manageArrayAndProperty.selectTab == SelectTab.PLANTARRAY) {
		    m_manageArrayAndProperty.desplayPlantInfo (firstPlantInfo);
		}
	}
	
	public void updateSelectedPlantCellBg (int position)
	{
		// Drops the old highlight before placing the new one. A position of -1 only clears it.
		if (selectedPlantCellPos != -1) {
			changePlantCellBg (null, selectedPlantCellPos , false);
		}				
		if (position != -1) {
			changePlantCellBg (null , position , true);
		}		
	}
	
	/// <summary>
	/// A position of -1 means look the index up by playerPlantId. One highlight object is created
	/// on first use, moved to the slot 50 units toward negative z, and destroyed when deselected.
	/// </summary>
	public void changePlantCellBg (string playerPlantId , int OriginalPosition , bool isSelected)
	{
		if (OriginalPosition == -1) {
			OriginalPosition = m_ownedplantIdList.IndexOf (playerPlantId);
		}
		if (isSelected) {
			if (m_selectAnimObject == null) {
				m_selectAnimObject = CommonFunc.CreateGameObjectByPath ("Prefab/Common/List/SelectAnim", 
				                                                        plantGrid.transform.parent, Vector3.zero);
				m_selectAnimObject.transform.localScale = new Vector3 (100, 100, 1);
			}
			m_selectAnimObject.transform.position = baseCellTransforms [OriginalPosition].position;
			m_selectAnimObject.transform.localPosition += new Vector3 (0, 0, -50);
			selectedPlantCellPos = OriginalPosition;
		} else if (m_selectAnimObject != null) {
			Destroy (m_selectAnimObject);
			m_selectAnimObject = null;
		}		
	}
	#endregion
	
	#region  Change the state of the plant
	/// <summary>
	/// Restores a cell's normal state and points its button messages back at this object. Pass the
	/// index, or -1 with the ID.
	/// </summary>
	public void enablePlant (string playerPlantId , int OriginalPosition)
	{
		if (OriginalPosition == -1) {
			OriginalPosition = m_ownedplantIdList.IndexOf (playerPlantId);
		}
		ManagePlantCell managePlantCellScript = ownedplantCellList [OriginalPosition].GetComponent<ManagePlantCell>();
		managePlantCellScript.SetButtonMsgTarget (this.gameObject);
		managePlantCellScript.ResumePlantCell();		
	}

	/// <summary>
	/// Puts the cell in its disabled state with the given reason code. The position works as in
	/// enablePlant.
	/// </summary>
	public void resetPlantUnableReason (string playerPlantId , int OriginalPosition , int reason)
	{
		if (OriginalPosition == -1) {
			OriginalPosition = m_ownedplantIdList.IndexOf (playerPlantId);
		}
		ManagePlantCell managePlantCellScript = ownedplantCellList [OriginalPosition].GetComponent<ManagePlantCell>();
		managePlantCellScript.SetPlantCellInCanNotClickState (reason);	
	}
	#endregion
	
	#region  PageAnim
	private void OnLeftClicked (GameObject go)
	{
		if (!isPageMoving && currentPageNum > 1){
			TweenBegin(false);
		}
	}

	private void OnRightClicked (GameObject go)
	{
		if (!isPageMoving && currentPageNum < m_TotalPageNum){
			TweenBegin(true);
		}		
	}
	
	/// <summary>
	/// Forward moves the grid parent 275 units left and back moves it right. Adding a TweenPosition
	/// starts it, and it reports back through callWhenFinished.
	/// </summary>
	private void TweenBegin (bool forward)
	{
		isPageMoving = true;
		float posoffset = -275;
		if (forward){
			currentPageNum++;			
		} else {
			currentPageNum--;
			posoffset = -posoffset;
		}
		positonScript = plantGrid.transform.parent.gameObject.AddComponent<TweenPosition>();
		positonScript.callWhenFinished = "TweenFinished";
		positonScript.eventReceiver = this.gameObject;
		positonScript.from.x = plantGrid.transform.parent.localPosition.x;
		positonScript.to.x = plantGrid.transform.parent.localPosition.x + posoffset;
		positonScript.duration = 0.3f;
		positonScript.method = UITweener.Method.EaseInOut;
	}
	
	private void TweenFinished ()
	{
		isPageMoving = false;
		// Removing the finished tween lets the next page turn add a fresh one.
		Destroy (positonScript);
		refleshPageIndicator (currentPageNum);
	}
	
	/// <summary>
	/// Page turns move one page at a time, so only the current indicator and its two neighbours can
	/// need changes. Indices out of range are skipped by swichPageIndicatorState.
	/// </summary>
	private void refleshPageIndicator (int pageNum)
	{
		swichPageIndicatorState (pageNum-1, true);
		swichPageIndicatorState (pageNum-2, false);
		swichPageIndicatorState (pageNum, false);
	}
	
	private void swichPageIndicatorState (int indicatorIndex , bool isSelected)
	{
		if (indicatorIndex < 0 || indicatorIndex > m_TotalPageNum - 1) {
			return;
		}
		Transform TipTransform = PageControllGrid.GetChild (indicatorIndex);
		UISprite TipSprite = TipTransform.GetComponent<UISprite>();
		
		if (isSelected) {
			TipSprite.spriteName = "Common_Page_CurrentNum";
		} else {
			TipSprite.spriteName = "Common_Page_Num";
		}
	}
	#endregion
	
	#region  pressPlant;


	/// <summary>
	/// Reached through cell buttons whose message target is this object. Starts a 0.1 s timer
	/// before dragging, so a quick release only selects and shows the plant.
	/// </summary>
	private void OnPlantPressed (GameObject go)
	{
		if (m_manageArrayAndProperty.selectTab == SelectTab.PROPERTY) {
			m_manageArrayAndProperty.m_managePlantProperty.setUpdatePropertyButtonEnable (false);
		}
        ManagePlantCell managePlantCellScript = go.GetComponent<ManagePlantCell> ();
		updateSelectedPlantCellBg (managePlantCellScript.GetInOwnedPlantListPos());
        m_manageArrayAndProperty.GetMove().HideAnim();
        m_manageArrayAndProperty.desplayPlantInfo(managePlantCellScript.GetPlantInfo());
		StartCoroutine ("ownedPlantPressEnabled", go);
	}

	private void OnPlantReleased (GameObject go)
	{
		// Stopping by name works because the coroutine was started by name. A release inside 0.1 s
		// stops the drag from starting.
		StopCoroutine ("ownedPlantPressEnabled");
		plant_released (go);
	}
	
	IEnumerator ownedPlantPressEnabled (GameObject go)
	{
		yield return new WaitForSeconds (0.1f);
		plant_pressed(go);
	}
	#endregion
	
	private void plant_pressed (GameObject plantCell)
	{
		// Nothing starts while another plant is being moved.
		if (m_manageArrayAndProperty.GetMove ().isPlantMoving()) {
			return;
		}
		
		ManagePlantCell managePlantCellScript = plantCell.GetComponent<ManagePlantCell> ();
		
		int positionIndex = managePlantCellScript.GetInOwnedPlantListPos ();
		// Only cells on the visible page can be dragged. On page 2 that is indices 6 to 11.
		if (positionIndex < (currentPageNum-1) * 6 || positionIndex > currentPageNum * 6 - 1) {
			return;
		}
		
		Transform parentTransform = null;
		if (m_manageArrayAndProperty.selectTab == SelectTab.PLANTARRAY) {
			parentTransform = arrayParentTransform;
		} else {
			parentTransform = propertyParentTransform;
		}
		
		// The drag icon is a copy of the cell under the parent for the current tab. The original
		// is disabled with state 0 while it is dragged.
		GameObject plantIconInMove = CommonFunc.CreateGameObject (parentTransform.gameObject, plantCell);
		plantIconInMove.transform.localScale = plantCell.transform.localScale;
		plantIconInMove.transform.position = plantCell.transform.position;
		
        managePlantCellScript.SetPlantCellInCanNotClickState (0);
		
		ManagePlantCell ManagePlantCellMoneyScript = plantIconInMove.GetComponent<ManagePlantCell> ();
		// Sends the copy's button messages to the mover, so the drag is run there and not here.
		ManagePlantCellMoneyScript.SetButtonMsgTarget (m_manageArrayAndProperty.GetMove ().gameObject);
		ManagePlantCellMoneyScript.ChangeLvAndBgAndZ (false);

		copyPlantCellInfo (managePlantCellScript , ManagePlantCellMoneyScript);
		m_manageArrayAndProperty.ownedPlantPressed (plantIconInMove);
	}

	private void plant_released (GameObject plantCell)
	{
		m_manageArrayAndProperty.ownedPlantReleased();
	}
	
	/// <summary>
	/// Copies only the array or property data for the current tab and resets its slot fields to 0,
	/// since the copy is not yet placed.
	/// </summary>
	private void copyPlantCellInfo (ManagePlantCell fromManager , ManagePlantCell toManager)
	{
		if (m_manageArrayAndProperty.selectTab == SelectTab.PLANTARRAY) {
			toManager.SetArrayInfo (fromManager.GetArrayInfo ());
			toManager.SetArrayPosition (0);
		}else{
			toManager.SetPropertyInfo(fromManager.GetPropertyInfo());
			toManager.SetPropertyPositionAndLevel(0 , 0);
		}
		toManager.SetPlantInfo (fromManager.GetPlantInfo ());
		toManager.SetInOwnedPlantListPos (fromManager.GetInOwnedPlantListPos());
	}

}
