/*
 * Builds the scrolling ranking list for one of five ranking kinds and keeps it in step with the
 * detail panel. Each addRankList_ method appends a page of entries. It reuses the template cell
 * itself as row 0, clones it under gridView for every further row, and tags each cell with a
 * CellIndex that points into the matching data list. It then moves the load-more entry and lays
 * out the grid again. The first page of a kind destroys the other four templates, and if nothing
 * is selected yet it selects row 0, whose click handler looks up the entry by index and fills
 * ManageDetail.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageRankList : MonoBehaviour {
	public ManageDetail detailManager;
	public Transform gridView;
	public GameObject heroRankCell;
	public GameObject powerRankCell;
	public GameObject levelRankCell;
	public GameObject battleRankCell;
	public GameObject caveRankCell;
	public GameObject loadMore;
	/// <summary>
	/// The kind of the most recent non-empty page; destroyOtherCell uses it to decide which
	/// template survives.
	/// </summary>
	private Rank.RankType currentType;

	//our data model about the list
	private List<HeroesListInfo> heroList;
	/// <summary>
	/// These lists stay null until the first non-empty page of their kind arrives, and that null
	/// check is what marks the first load; a cell's CellIndex.m_index is its position in its list.
	/// </summary>
	private List<CombatPowerDarenInfo> powerList;
	private List<PlayerLevelListInfo> levelList;
	private List<HonorIntegrationInfo> battleList;
	private List<PlayerCaveRank> caveList;
	/// <summary>
	/// Parallel to powerList: entry k holds the advance value for powerList[k], which is read
	/// through its m_i field and passed to ManageDetail.initDetail_plant.
	/// </summary>
	private List<SimpleInt> m_rankAdvanceList = new List<SimpleInt> ();

	//currently selected cell
	private GameObject selectedCell;

	//destroy all cells except the one of the showing list
	private void destroyOtherCell(){
		// Afterwards only the current kind's template is left to clone from. A kind not matched
		// here destroys nothing, and Unity's Object.Destroy takes effect at the end of the frame.
		if(currentType == Rank.RankType.HERO){
			Object.Destroy(powerRankCell);
			Object.Destroy(levelRankCell);
			Object.Destroy(battleRankCell);
			Object.Destroy(caveRankCell);
		}else if(currentType == Rank.RankType.POWER){
			Object.Destroy(heroRankCell);
			Object.Destroy(levelRankCell);
			Object.Destroy(battleRankCell);
			Object.Destroy(caveRankCell);
		}else if(currentType == Rank.RankType.LEVEL){
			Object.Destroy(heroRankCell);
			Object.Destroy(powerRankCell);
			Object.Destroy(battleRankCell);
			Object.Destroy(caveRankCell);
		}else if(currentType == Rank.RankType.BATTLE){
			Object.Destroy(heroRankCell);
			Object.Destroy(powerRankCell);
			Object.Destroy(levelRankCell);
			Object.Destroy(caveRankCell);
		}else if(currentType == Rank.RankType.CAVE){
			Object.Destroy(heroRankCell);
			Object.Destroy(powerRankCell);
			Object.Destroy(levelRankCell);
			Object.Destroy(battleRankCell);
		}
	}

	//add to the current HeroRankCell list
	public void addRankList_hero(List<HeroesListInfo> list, bool isLastPage){
		// An empty or null page changes nothing, not even currentType.
		if(list == null || list.Count == 0 ){
			Debug.Log("addRankList_hero->list is empty");
			return ;
		}
		currentType = Rank.RankType.HERO;
		// A null list means this is the first page of the hero kind.
		if(heroList == null){
			destroyOtherCell();
			heroList = new List<HeroesListInfo>();
		}
		// Index offset for this page: with 20 entries already held and a page of 10, the new cells
		// get m_index 20 to 29, which matches where Add puts their data.
		int heroListCount = heroList.Count;
		int count = list.Count;
		for(int i=0; i<count; i++){
			GameObject newHeroRankCell;
			// The very first row reuses the template itself; every other row is a clone parented
			// to gridView, with the template's scale copied over.
			if(i == 0 && heroListCount == 0){
				newHeroRankCell = heroRankCell;
			}else{
				newHeroRankCell = CommonFunc.CreateGameObject(gridView.gameObject, heroRankCell);
				newHeroRankCell.transform.localScale = heroRankCell.transform.localScale;
			}
			// Clones copy the template's current colour, which is green once row 0 is selected, so
			// each new cell is reset to the unselected colour.
			switchCellBg(newHeroRankCell,false);
			ManageHeroRankCell manageHeroRankCell = newHeroRankCell.GetComponent<ManageHeroRankCell>();
			manageHeroRankCell.initHeroRankCell(list[i]);
			CellIndex index = newHeroRankCell.GetComponent<CellIndex>();
			index.m_index = heroListCount+i;
			heroList.Add(list[i]);
		}
		// Runs after the cells exist, so the load-more entry ends up after them.
		repositionLoadMore(isLastPage);
		// Only the first page selects a row: row 0 is the template itself, and its click handler
		// fills the detail panel.
		if(selectedCell == null){
			OnHeroClicked(heroRankCell);
		}
	}

	//add to the current PowerRankCell list
	public void addRankList_power(List<CombatPowerDarenInfo> list, bool isLastPage,List<SimpleInt> rankAdvanceList){
		// Same steps as addRankList_hero, plus copying the advance values; rankAdvanceList needs
		// at least as many entries as list, because it is read at the same index.
		if(list == null || list.Count == 0 ){
			Debug.Log("addRankList_power->list is empty");
			return ;
		}
		currentType = Rank.RankType.POWER;
		if(powerList == null){
			destroyOtherCell();
			powerList = new List<CombatPowerDarenInfo>();
			// Reset together with powerList so their indices stay aligned.
			m_rankAdvanceList = new List<SimpleInt>();
		}
		int powerListCount = powerList.Count;
		int count = list.Count;
		for(int i=0; i<count; i++){
			GameObject newPowerRankCell;
			if(i == 0 && powerListCount == 0){
				newPowerRankCell = powerRankCell;			
			}else{
				newPowerRankCell = CommonFunc.CreateGameObject(gridView.gameObject, powerRankCell);
				newPowerRankCell.transform.localScale = powerRankCell.transform.localScale;
			}
			switchCellBg(newPowerRankCell,false);
			ManagePowerRankCell manageHeroRankCell = newPowerRankCell.GetComponent<ManagePowerRankCell>();
			manageHeroRankCell.initPowerRankCell(list[i]);
			CellIndex index = newPowerRankCell.GetComponent<CellIndex>();
			index.m_index = powerListCount+i;
			powerList.Add(list[i]);
            m_rankAdvanceList.Add(rankAdvanceList[i]);
		}
		repositionLoadMore(isLastPage);
		if(selectedCell == null){
			OnPowerClicked(powerRankCell);
		}
	}
	
	//add to the current LevelRankCell list
	public void addRankList_level(List<PlayerLevelListInfo> list, bool isLastPage){
		// Same page logic as addRankList_hero, applied to levelList and the level template.
		if(list == null || list.Count == 0 ){
			Debug.Log("addRankList_level->list is empty");
			return ;
		}
		currentType = Rank.RankType.LEVEL;
		if(levelList == null){
			destroyOtherCell();
			levelList = new List<PlayerLevelListInfo>();
		}
		int levelListCount = levelList.Count;
		int count = list.Count;
		for(int i=0; i<count; i++){
			GameObject newLevelRankCell;
			if(i == 0 && levelListCount == 0){
				newLevelRankCell = levelRankCell;
			}else{
				newLevelRankCell = CommonFunc.CreateGameObject(gridView.gameObject, levelRankCell);
				newLevelRankCell.transform.localScale = levelRankCell.transform.localScale;
			}
			switchCellBg(newLevelRankCell,false);
			ManageLevelRankCell manageHeroRankCell = newLevelRankCell.GetComponent<ManageLevelRankCell>();
			manageHeroRankCell.initLevelRankCell(list[i]);
			CellIndex index = newLevelRankCell.GetComponent<CellIndex>();
			index.m_index = levelListCount+i;
			levelList.Add(list[i]);
		} 
		repositionLoadMore(isLastPage);
		if(selectedCell == null){
			OnLevelClicked(levelRankCell);
		}
	}

	//add to the current BattleRankCell list
	public void addRankList_battle(List<HonorIntegrationInfo> list, bool isLastPage){
		// Same page logic as addRankList_hero, applied to battleList and the battle template.
		if(list == null || list.Count == 0 ){
			Debug.Log("addRankList_battle->list is empty");
			return ;
		}
		currentType = Rank.RankType.BATTLE;
		if(battleList == null){
			destroyOtherCell();
			battleList = new List<HonorIntegrationInfo>();
		}
		int battleListCount = battleList.Count;
		int count = list.Count;
		for(int i=0; i<count; i++){
			GameObject newBattleRankCell;
			if(i == 0 && battleListCount == 0){
				newBattleRankCell = battleRankCell;
			}else{
				newBattleRankCell = CommonFunc.CreateGameObject(gridView.gameObject, battleRankCell);
				newBattleRankCell.transform.localScale = battleRankCell.transform.localScale;
			}
			switchCellBg(newBattleRankCell,false);
			ManageBattleRankCell manageHeroRankCell = newBattleRankCell.GetComponent<ManageBattleRankCell>();
			manageHeroRankCell.initBattleRankCell(list[i]);
			CellIndex index = newBattleRankCell.GetComponent<CellIndex>();
			index.m_index = battleListCount+i;
			battleList.Add(list[i]);
		}
		repositionLoadMore(isLastPage);
		if(selectedCell == null){
			OnBattleClicked(battleRankCell);
		}
	}

	//add to the current CaveRankCell list
	public void addRankList_cave(List<PlayerCaveRank> list, bool isLastPage){
		// Same page logic as addRankList_hero, applied to caveList and the cave template.
		if(list == null || list.Count == 0 ){
			Debug.Log("addRankList_cave->list is empty");
			return ;
		}
		currentType = Rank.RankType.CAVE;
		if(caveList == null){
			destroyOtherCell();
			caveList = new List<PlayerCaveRank>();
		}
		int caveListCount = caveList.Count;
		int count = list.Count;
		for(int i=0; i<count; i++){
			GameObject newCaveRankCell;
			if(i == 0 && caveListCount == 0){
				newCaveRankCell = caveRankCell;
			}else{
				newCaveRankCell = CommonFunc.CreateGameObject(gridView.gameObject, caveRankCell);
				newCaveRankCell.transform.localScale = caveRankCell.transform.localScale;
			}
			switchCellBg(newCaveRankCell,false);
			ManageCaveRankCell manageHeroRankCell = newCaveRankCell.GetComponent<ManageCaveRankCell>();
			manageHeroRankCell.initCaveRankCell(list[i]);
			CellIndex index = newCaveRankCell.GetComponent<CellIndex>();
			index.m_index = caveListCount+i;
			caveList.Add(list[i]);
		}
		repositionLoadMore(isLastPage);
		if(selectedCell == null){
			OnCaveClicked(caveRankCell);
		}
	}

	//load to our next page
	public void repositionLoadMore(bool isLastPage){
		// On the last page the load-more entry is destroyed; otherwise, re-parenting it away and
		// back makes it gridView's last child, so it sits below the rows just added.
		if(isLastPage){
			Object.Destroy(loadMore);
		}else{
			loadMore.transform.parent = transform;
			loadMore.transform.parent = gridView;
		}
		// Tells NGUI's UIGrid to lay out its children again, picking up the new cells.
		gridView.GetComponent<UIGrid>().repositionNow = true;
	}

	//delegate methods
	//clicked hero rank cell
	public void OnHeroClicked(GameObject go){
		// go must carry a CellIndex whose m_index is valid for heroList; the level, battle and
		// cave handlers follow the same pattern and all show the player view.
		switchCellBg(go,true);
		CellIndex index = go.GetComponent<CellIndex>();
		HeroesListInfo info = heroList[index.m_index];
		detailManager.initDetail_player(info.playerRankListInfo, info.rank);
	}

	//clicked power rank cell
	public  void OnPowerClicked(GameObject go){
		switchCellBg(go,true);
		CellIndex index = go.GetComponent<CellIndex>();
		CombatPowerDarenInfo info = powerList[index.m_index];
		// The advance value at the same index decides the name colour and family icon in the plant
		// view.
		detailManager.initDetail_plant(info,m_rankAdvanceList[index.m_index].m_i);
	}

	//clicked level rank cell
	public void OnLevelClicked(GameObject go){
		switchCellBg(go,true);
		CellIndex index = go.GetComponent<CellIndex>();
		PlayerLevelListInfo info = levelList[index.m_index];
		detailManager.initDetail_player(info.playerRankListInfo, info.rank);
	}

	//clicked battle rank cell
	public void OnBattleClicked(GameObject go){
		switchCellBg(go,true);
		CellIndex index = go.GetComponent<CellIndex>();
		HonorIntegrationInfo info = battleList[index.m_index];
		detailManager.initDetail_player(info.playerRankListInfo, info.rank);
	}

	//clicked cave rank cell
	public void OnCaveClicked(GameObject go){
		switchCellBg(go,true);
		CellIndex index = go.GetComponent<CellIndex>();
		PlayerCaveRank info = caveList[index.m_index];
		detailManager.initDetail_player(info.playerRankListInfo, info.rank);
	}

	//when select one item or unselect,switch the bg color
	private void switchCellBg(GameObject go,bool isSelected){
		// When selecting, the new cell turns green and the previous selection goes back to the
		// unselected colour (0.15, 0.86, 1.0, 0.7), while reselecting the current cell does
		// nothing; when unselecting, only go is repainted and selectedCell is left as it is.
		if(go == null){
			return ;
		}
		if(isSelected){
			if(go == selectedCell){
				return ;
			}
			
			// Each cell needs a UISlicedSprite on itself or a child, and the first one found is
			// the one repainted.
			UISlicedSprite s = go.GetComponentInChildren<UISlicedSprite>();
			s.color =  Color.green;
			if(selectedCell != null){
				s = selectedCell.GetComponentInChildren<UISlicedSprite>() as UISlicedSprite;
				s.color = new Color(0.15f, 0.86f, 1.0f, 0.7f);
			}
			selectedCell = go;
		}else{
			UISlicedSprite s = go.GetComponentInChildren<UISlicedSprite>();
			s.color = new Color(0.15f, 0.86f, 1.0f, 0.7f);
		}
	}

}
