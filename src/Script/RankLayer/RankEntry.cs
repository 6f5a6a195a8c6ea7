/*
 * Menu screen that opens a Rank layer for a chosen board and takes back control when that layer
 * exits. showRankList hides this menu's content and exit button, instantiates the Rank prefab and
 * calls initRank with this object, so Rank can call showContent when it closes. The back key and
 * OnExit both leave for the main menu scene.
 */
using UnityEngine;

public class RankEntry : BackDeal {
	
	public GameObject contentView;
	public GameObject exitView;
	
	/// <summary>
	/// Most recent Rank object created by showRankList.
	/// </summary>
	private GameObject rank;

	// Use this for initialization
	void Start () 
	{
		BackDealManager.getInstance().Add(this);
		SoundPlayer.getInstance().playBgMusicById(1015);
		LayerManager.getInstance().addLayer(this.gameObject);
	}

	public void showContent()
	{
		contentView.SetActive(true);
		exitView.SetActive(true);
	}
	
	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
	}
	
	override public void DealBackKey()
	{
		OnExit(null);
	}
	
	void OnExit(GameObject go)
	{
		CommonFunc.LoadNewLevel("MainMenuScene");
	}
	
	//根据榜单类型，展示对应的排行榜
	private void showRankList(Rank.RankType type)
	{
		contentView.SetActive(false);
		exitView.SetActive(false);
		GameObject objRank = Resources.Load("Prefab/RankLayer/Rank") as GameObject;
		if(objRank != null)
		{
			rank = Instantiate(objRank) as GameObject;
			LayerManager.getInstance().addLayerWithoutChangeDepth(rank);
			// Passing this object lets the Rank layer restore this menu when it exits.
			Rank rankScript =  rank.GetComponent<Rank>();
			rankScript.initRank(type,this);
		}
	}
	
	//处理宠物总战力榜
	private void OnPowerClicked(GameObject go)
	{
		showRankList(Rank.RankType.POWER);
	}
	
	//处理通关英雄榜点击事件
	private void OnHeroClicked(GameObject go)
	{
		showRankList(Rank.RankType.HERO);
	}
	
	//等级飞升榜点击事件。
	private void OnLevelClicked(GameObject go)
	{
		showRankList(Rank.RankType.LEVEL);
	}
	
	//竞技达人按钮点击事件
	private void OnBattleClicked(GameObject go)
	{
		showRankList(Rank.RankType.BATTLE);
	}
}
