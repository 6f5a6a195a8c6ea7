/*
 * Builds the result screen after a fight in three variants. A single level shows stars and a win
 * or lose title, a batch shows win and lose counts, and a quick cave settle always shows the win
 * title. Each variant toggles the title and star objects, stores the close delegate, and lays out
 * one node per pet through showPlantNode. Where prizes apply, it also writes the reward line
 * through showPrize. The screen adds itself to LayerManager in Start and removes itself in
 * OnDestroy; onCloseClicked hands closing to the stored delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettleUI : MonoBehaviour {

	public delegate void SettleCloseDelegate();
	public GameObject UI_SingleTitle;
	public GameObject UI_BatchTitle;
	public UILabel UI_BatchTitleWin;
	public UILabel UI_BatchTitleLose;
	public GameObject UI_PlantSettleRoot;
	public GameObject PlantExpPrefab;
	public UILabel UI_LabelItem;
	public SettleStar UI_StarRoot;
	public GameObject UI_ItemRoot;
	public GameObject UI_SuggestRoot;
	
	//用来记录主场景中所有的摄像机，在进行引导的时候，需要将系统摄像机的对应的物体设为active(false)，防止有遮挡。
	public List<Camera> m_cameraList;
	
	/// <summary>
	/// Holds one close callback. Each init method assigns it, replacing any earlier one; when it is
	/// null, closing destroys this object instead.
	/// </summary>
	private event SettleCloseDelegate m_SettleCloseDelegate = null;
	
	void Start()
	{
		LayerManager.getInstance().addLayer(this.gameObject);
	}
	
	void OnDestroy()
	{
		LayerManager.removeLayer(this.gameObject);
	}
	
	// single-level settle
	public void initSingleSettle(int deltaNB, int deltaHonor, int start, bool win, List<SettlePlantInfo> plantList, List<PrizeInfo> prizeList, SettleCloseDelegate closeDelegate, bool showArrayPlantMaxLevel, bool showPropertyPlantMaxLevel)
	{
		//start guild
		GuideManager.GuideState state = GuideManager.getInstance().StartGuiding();
		// If guiding is just beginning, the guide is shown over the camera list. If it is already
		// running, a step is added with this object's camera.
		if(state == GuideManager.GuideState.BeginGuiding)
		{
			GuideManager.getInstance().ShowGuild(m_cameraList, 0);
		}
		else if(state == GuideManager.GuideState.Guiding)
		{
			GuideManager.getInstance().AddStep(camera);
		}
		
		UI_SingleTitle.SetActive(true);
		UI_BatchTitle.SetActive(false);
		
		UI_StarRoot.gameObject.SetActive(true);
		// start is passed to the star display coroutine, which runs on this component.
		StartCoroutine(UI_StarRoot.showStar(start));
		
		m_SettleCloseDelegate = closeDelegate;
		
		// A win shows the reward items and the prize line. A loss shows the suggestion area and
		// never writes the prize label.
		if (win)
		{
			UI_SingleTitle.GetComponent<UISprite>().spriteName = "Battle_Win";
			
			UI_ItemRoot.SetActive(true);
			UI_SuggestRoot.SetActive(false);
			showPrize(deltaNB, deltaHonor, prizeList);
			
			SoundPlayer.getInstance().playSoundEffectById(5);
		}
		else
		{
			UI_SingleTitle.GetComponent<UISprite>().spriteName = "Battle_Lose";
			
			UI_ItemRoot.SetActive(false);
			UI_SuggestRoot.SetActive(true);
			
			SoundPlayer.getInstance().playSoundEffectById(6);
		}
		
		showPlantNode(plantList);
		// Each flag has its own toast, so both toasts can appear.
		if(showArrayPlantMaxLevel)
		{
			Toast.showToast("出战的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
		if(showPropertyPlantMaxLevel)
		{
			Toast.showToast("出阵的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
	}
	
	// batch-level settle
	public void initBatchSettle(int deltaNB, int deltaHonor, int win, int lose, List<SettlePlantInfo> plantList, List<PrizeInfo> prizeList, SettleCloseDelegate closeDelegate, bool showArrayPlantMaxLevel, bool showPropertyPlantMaxLevel)
	{
		UI_SingleTitle.SetActive(false);
		UI_BatchTitle.SetActive(true);
		
		// Batch results show no stars.
		UI_StarRoot.gameObject.SetActive(false);
		
		m_SettleCloseDelegate = closeDelegate;
		
		UI_BatchTitleWin.text = win + string.Empty;
		UI_BatchTitleLose.text = lose + string.Empty;
		
		showPlantNode(plantList);
		showPrize(deltaNB, deltaHonor, prizeList);
		//funciton call : check task progress
		UserTaskData.GetInstance().checkCompleteToast();
		
		SoundPlayer.getInstance().playSoundEffectById(7);
		
		if(showArrayPlantMaxLevel)
		{
			Toast.showToast("出战的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
		if(showPropertyPlantMaxLevel)
		{
			Toast.showToast("出阵的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
	}
	
	//initCaveQuickSettle.
	public void initCaveQuickSettle(int deltaNB, int deltaHonor, List<SettlePlantInfo> plantList, List<PrizeInfo> prizeList, SettleCloseDelegate closeDelegate, bool showArrayPlantMaxLevel, bool showPropertyPlantMaxLevel)
	{
		UI_SingleTitle.SetActive(true);
		UI_BatchTitle.SetActive(false);
		
		UI_StarRoot.gameObject.SetActive(false);
		
		m_SettleCloseDelegate = closeDelegate;
		// The quick cave settle always uses the win title and always shows prizes.
		UI_SingleTitle.GetComponent<UISprite>().spriteName = "Battle_Win";
		
		UI_ItemRoot.SetActive(true);
		UI_SuggestRoot.SetActive(false);
		
		showPlantNode(plantList);
		showPrize(deltaNB, deltaHonor, prizeList);
		//function call : check task progress
		UserTaskData.GetInstance().checkCompleteToast();
		
		SoundPlayer.getInstance().playSoundEffectById(7);
		
		if(showArrayPlantMaxLevel)
		{
			Toast.showToast("出战的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
		if(showPropertyPlantMaxLevel)
		{
			Toast.showToast("出阵的宠物经验已满，请进化之后继续升级。", ToastConfig.ToastShowLength.minddleLen);
		}
	}
	
	void onCloseClicked()
	{
		// If no delegate was given, the screen destroys itself.
		if(m_SettleCloseDelegate != null)
		{
			m_SettleCloseDelegate();
		}
		else
		{
			DestroyObject(this.gameObject);
		}
	}
	
	void showPlantNode(List<SettlePlantInfo> plantList)
	{
		Vector3 pos = new Vector3();
		// The starting x centres nodes spaced 90 apart for one to five pets. One pet sits at 0,
		// and two at -45 and 45. Three sit at -90, 0 and 90; four start at -135 and five at -180.
		// Other odd counts start at 0, and other even counts start at -45.
		if(plantList.Count % 2 == 1)
		{
			pos = Vector3.zero;
			if(plantList.Count == 3)
			{
				pos.x -= 90;
			}
			else if(plantList.Count == 5)
			{
				pos.x -= 180;
			}
		}
		else
		{
			pos.x -= 45;
			if(plantList.Count == 4)
			{
				pos.x -= 90;
			}
		}
		for(int i = 0; i < plantList.Count; i++)
		{
			// Each node is added under UI_PlantSettleRoot, placed at the current x, and then x
			// moves right by 90.
			GameObject killEnemyNode = NGUITools.AddChild(UI_PlantSettleRoot, PlantExpPrefab);
			killEnemyNode.transform.localPosition = pos;
			pos.x += 90;
			
			killEnemyNode.GetComponent<SettlePlantNode>().initSettlePlantNode(plantList[i].plantIconId, plantList[i].plantName, plantList[i].plantFamily, plantList[i].plantLevel, plantList[i].plantExp);
		}
	}
	
	void showPrize(int deltaNB, int deltaHonor, List<PrizeInfo> prizeList)
	{
		string prizeWord = string.Empty;
		// Gold and honor appear only when they are positive, each followed by four spaces.
		if(deltaNB > 0)
		{
			prizeWord += StringInfo.getString(StringInfo.STR_SETTLE_GOLD) + " x" + deltaNB + "    ";
		}
		if(deltaHonor > 0)
		{
			prizeWord += StringInfo.getString(StringInfo.STR_SETTLE_HONOR) + " x" + deltaHonor + "    ";
		}

		// A null prize list is skipped.
		if(prizeList != null)
		{
			for(int i = 0; i < prizeList.Count; i++)
			{
				// Four more spaces go before each prize whenever the text is non-empty. Example:
				// gold 100 plus one prize A x2 gives the gold part, eight spaces, then Ax2.
				if(prizeWord.Length > 0)
				{
					prizeWord += "    ";
				}
				prizeWord += prizeList[i].prizeName + "x" + prizeList[i].prizeNum;
			}
		}
		
		UI_LabelItem.text = prizeWord;
	}
}
