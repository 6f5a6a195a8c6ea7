/*
 * Runs the starter plant choice screen. It reads the server's candidate list, fills the menu
 * items, and loads up to four evolution-form models of the selected plant into slots around a
 * rotatable magic array. Dragging turns the array, and Update shows details for the form in the
 * facing sector. Confirming sends a collect request; a successful reply then sends the game init
 * request, registers periodic tasks and drops the shared candidate list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIChoosePlant : MonoBehaviour {
	//conf
	private List<ChoosePlantInfo> m_plantList;
		
	public MenuGroup m_plantGroup;
	
	public Transform m_magicArray;
	
	public Transform[] m_plantEvolutionMapPos;

    List<const_evolution_roadmap> m_roadmapList;
	
	//current
    private int m_currentIdx;
	
	public GameObject m_detail;
	
	//detail
	public UILabel m_detailName;
	
	public UISprite m_detailFamilyIcon;
	
	public UILabel m_detailFamilyName;

    public Transform m_starParent;
	
	public UILabel m_detailDesc;
	
	/// <summary>
	/// Kept index-aligned with the loaded models and with m_plantEvolutionMapPos, so a slot index
	/// selects its plant.
	/// </summary>
	List<cap_plant> evolutionPlantList = new List<cap_plant>();
	
	// Use this for initialization
	void Start () 
	{
		m_plantList = ServerChoosePlantInfo.getInstance().getChoosePlantInfoList();

        SoundPlayer.getInstance().playBgMusicById(1001);
		
		showplantIcon();
		
		selectNewPlant(0);
	}
	
	void Update()
	{
		for(int i = 0; i < m_plantEvolutionMapPos.Length; i++)
		{
            Quaternion modelQuaternion = m_magicArray.localRotation;
            // Each slot gets the array's rotation with y negated, which for a pure yaw is the same
            // angle turned the opposite way.
            modelQuaternion = new Quaternion(modelQuaternion.x, -modelQuaternion.y, modelQuaternion.z, modelQuaternion.w);
            m_plantEvolutionMapPos[i].localRotation = modelQuaternion;
		}
	               
        // Details are redrawn only when the facing sector changes, and showDetailInfo stores the
        // new index in m_currentIdx.
        if (m_currentIdx == this.getPlantIdxByMagicRotation())
        {
            return;
        }
        showDetailInfo(this.getPlantIdxByMagicRotation());
	}
	
	private void showplantIcon()
	{
		// Assumes the server list has at least as many entries as there are menu items.
		for (int i = 0; i < m_plantGroup.m_MenuGroup.Count; i++)
		{
			m_plantGroup.m_MenuGroup[i].GetComponent<ChoosePlantItem>().showPlantInfo(m_plantList[i].plantIconId,m_plantList[i].family);
		}
	}
	
	private void selectNewPlant(int idx)
	{
		// Uses the menu group's stored old and current selection indexes.
		m_plantGroup.m_MenuGroup[m_plantGroup.GetOldSelectItem()].GetComponent<ChoosePlantItem>().notBeSelected();
		
		m_plantGroup.m_MenuGroup[m_plantGroup.m_currentSelectItem].GetComponent<ChoosePlantItem>().beSelected();
		
		showCurrentPlantEvolutionDetail();

		int family = m_plantList[m_plantGroup.m_currentSelectItem].family;
		m_detailFamilyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(family,0);
		m_detailFamilyName.text = GetNameColor(family)+CommonFunc.GetPlantFamilyTextByFamily(family);
		m_detailDesc.text = GetFamilyDesc(family);
        // The detail view starts on slot 0, which matches the array's reset to zero yaw.
        showDetailInfo(0);
	}
	
	void showCurrentPlantEvolutionDetail()
	{
		// Old models are removed and the array is reset to zero yaw before the new models load
		// into the emptied slots.
		destroyOldPlantEvolutionModel();
		
		repositionMagicArray();
		
		showEvolutionModel();
	}
	
	void destroyOldPlantEvolutionModel()
	{
        for (int i = 0; i < m_plantEvolutionMapPos.Length; i++)
        {
            if( m_plantEvolutionMapPos[i].childCount != 0 )
			{
				CommonFunc.DestroyAllChild(m_plantEvolutionMapPos[i]);
			}
        }
	}
	
	void repositionMagicArray()
	{
		m_magicArray.eulerAngles = new Vector3(0,0,0);
	}
	
	
	void showEvolutionModel()
	{
		// Stops a still-running load for a previously selected plant, so its models are not
		// attached after the slots were cleared.
		StopAllCoroutines ();
        m_roadmapList = PersistenceGameData.GetInstance().getPlantEvalRoadmap(m_plantList[m_plantGroup.m_currentSelectItem].plantId);
        List<ModelLoadInfo> modelList = new List<ModelLoadInfo>();
        // Keeps only the last four roadmap entries. For example, six forms load entries 2 to 5
        // into slots 0 to 3, and two forms fill only slots 0 and 1.
        for (int i = Mathf.Max(0, m_roadmapList.Count - 4); i < m_roadmapList.Count; ++i)
        {
            ModelLoadInfo modelInfo = new ModelLoadInfo();
            modelInfo.plantId = m_roadmapList[i].plant_id;
            modelList.Add(modelInfo);
        }
        
		StartCoroutine(loadEvolutionModel(modelList));
        getNewEvolutionPlantList(modelList);
	}

    void getNewEvolutionPlantList(List<ModelLoadInfo> modelList)
    {
        // Empties the list from the end, then refills it in the same order as modelList.
        for (int i = evolutionPlantList.Count - 1; i >= 0; --i)
        {
            evolutionPlantList.Remove(evolutionPlantList[i]);
        }
        for (int i = 0; i < modelList.Count; ++i)
        {
            cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(modelList[i].plantId);
            evolutionPlantList.Add(plant);
        }
    }

    void showDetailInfo(int idx)
    {
        m_currentIdx = idx;
        // A slot with no form, such as slot 3 for a two-form roadmap, shows a placeholder name and
        // hides the stars.
        if( idx >= evolutionPlantList.Count )
        {
            m_detailName.text = "？？？";
            m_starParent.gameObject.SetActive(false);
            return;
        }

        if (!m_starParent.gameObject.activeSelf)
        {
            m_starParent.gameObject.SetActive(true);
        }

        cap_plant plant = evolutionPlantList[idx];
        m_detailName.text = plant.plant_name + getEvolutionLevel();
        Vector3 starOffset = new Vector3(-130, 13, 0);
        PlantStarManager.GetInstance().ShowPlantStar(plant, m_starParent, starOffset);
    }

    string getEvolutionLevel()
    {
        string ret = string.Empty;
        // Searches the roadmap for the displayed plant. A form after the first gets a suffix
        // quoting the previous entry's min_plant_level as the level at which it evolves, while the
        // first form gets none. If the plant appears more than once, the last match wins.
        for (int i = 0; i < m_roadmapList.Count;++i )
        {
            if (m_roadmapList[i].plant_id == evolutionPlantList[m_currentIdx].plant_id)
            {
                if (i == 0)
                {
                    ret = string.Empty;
                }
                else
                {
                    ret = "（" + m_roadmapList[i-1].min_plant_level.ToString() + "级可进化成该形态）";
                }
            }
        }
        return ret;
    }
	IEnumerator loadEvolutionModel(List<ModelLoadInfo> modelList)
	{
		for(int i = 0; i< modelList.Count ; i++)
		{
			ModelLoader loader = new ModelLoader(modelList[i].plantId);
			// Waits for each model to finish loading before parenting it, so models attach to
			// slots in list order.
			yield return StartCoroutine(loader.createGameObject());
            loader.getGameObject().transform.parent = m_plantEvolutionMapPos[i];
			loader.getGameObject().transform.localPosition = new Vector3(0, 0, 0);
			loader.getGameObject().transform.localScale = new Vector3(1f, 1f, 1f);

            PlantAnimation plantAnim = loader.getGameObject().GetComponent<PlantAnimation>();
            plantAnim.CameraAnchorPoint.gameObject.SetActive(false);

            CommonFunc.AddMagicToPlant(m_plantEvolutionMapPos[i], modelList[i].plantId, 0.6f);
		}
	}
	
	public void stopOnDrag()
	{
        // Snaps to the facing sector's angle, m_currentIdx times 90 degrees, over half a second.
        // For example, releasing at 100 degrees, which Update already mapped to slot 1, tweens the
        // array back to 90.
        Vector3 rotate = new Vector3(0, (int)getAreaByMagicRotation(), 0);
        double duration = 0.5;
        iTween.RotateTo(m_magicArray.gameObject, rotate, (float)duration);
	}
    int getPlantIdxByMagicRotation()
    {
        // Splits yaw into four sectors centred on 0, 90, 180 and 270. 315 to 45 maps to 0, above
        // 45 and below 135 to 1, 135 up to 225 to 2, and 225 up to 315 to 3.
        double rotateY = m_magicArray.eulerAngles.y;
        if (rotateY <= 45 || rotateY >= 315)
        {
            return 0;
        }
        if (rotateY > 45 && rotateY < 135)
        {
            return 1;
        }
        else if (rotateY >= 135 && rotateY < 225)
        {
            return 2;
        }
        else if (rotateY >= 225 && rotateY < 315)
        {
            return 3;
        }
        return 0;
    }
    double getAreaByMagicRotation()
    {
        if(m_currentIdx == 0)
        {
            return 0;
        }
        else if( m_currentIdx == 1)
        {
            return 90;
        }
        else if( m_currentIdx == 2 )
        {
            return 180;
        }
        else if( m_currentIdx == 3)
        {
            return 270;
        }
        return 0;
    }

    string GetFamilyDesc(int family)
    {
        // A missing family entry returns text meaning unknown, and a present entry with no
        // description returns an empty string. The lookup runs up to three times.
        if (PersistenceGameData.GetInstance().GetFamilyDescByFamilyId(family) != null)
        {
            if (PersistenceGameData.GetInstance().GetFamilyDescByFamilyId(family).family_desc != null)
            {
                return PersistenceGameData.GetInstance().GetFamilyDescByFamilyId(family).family_desc;
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            return "未知";
        }  
    }

    string GetNameColor(int family)
    {
        if (family == 1)
        {
            return "[FFFFFF]";
        }
        else if (family == 2)
        {
            return "[A7CE59]";
        }
        else if (family == 3)
        {
            return "[FE7C1C]";
        }
        else if (family == 4)
        {
            return "[FFFFFF]";
        }
        else if (family == 5)
        {
            return "[FFFFFF]";
        }
        else if (family == 6)
        {
            return "[48EFCD]";
        }
        else if (family == 7)
        {
            return "[FFFFFF]";
        }
        else if (family == 8)
        {
            return "[FFFFFF]";
        }
        else
        {
            return "[FFFFFF]";
        }
    }

	void StartGame (GameObject item)
	{
         // Confirming while facing a slot with no form shows a toast asking the player to choose
         // again.
         if( m_currentIdx >= evolutionPlantList.Count )
        {
            Toast.showToast("请重新选择初始宠物！" , ToastConfig.ToastShowLength.minddleLen);
            return;
        }
		string infoString = "是否选择" +m_plantList[m_plantGroup.m_currentSelectItem].plantName+ "为你的第一只宠物？" ;
		DialogBtnDefine sureBtn = new DialogBtnDefine();
		sureBtn.BtnText = StringInfo.getString("确  定");
		// The confirm button calls selectCurrentPlant by name on this object; cancel names no
		// function and only closes the dialog.
		sureBtn.ClickBtnListener = this.gameObject;
		sureBtn.ClickFuncName = "selectCurrentPlant";
		sureBtn.closeDialog = true;
		DialogBtnDefine cancelBtn = new DialogBtnDefine();
		cancelBtn.BtnText = StringInfo.getString("取  消");
		cancelBtn.ClickBtnListener = this.gameObject;
		cancelBtn.ClickFuncName = null;
		cancelBtn.closeDialog = true;
		DialogManager.showTwoBtnTextCommonDialog(infoString, sureBtn,cancelBtn);
	}
	
	void selectCurrentPlant()
	{
		CollectPlantsReq requestMsg = new CollectPlantsReq ();
		
		requestMsg.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		requestMsg.token = UserData.GetInstance().GetPlayerInfoToken();
		
		requestMsg.plantId = m_plantList[m_plantGroup.m_currentSelectItem].plantId;

		// Request 20 carries the player id, token and chosen plant id. Replies come back to
		// onNetworkResponse, which also handles the init replies later sent by EnterGame.
		NetWorkManager.getInstance().sendRequest (20, requestMsg, onNetworkResponse);
		Waiting.ShowWaiting ();
	}
	
	void EnterGame ()
	{
        CommonFunc.SendGameInitReq(onNetworkResponse);
		
		// Registers periodic physical, mail and notice, and scroll message tasks, with intervals
		// taken from the auto-refresh config.
		TimeTaskManager.getInstance().addTask<PhysicalTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshPhysicalSecond());
		TimeTaskManager.getInstance().addTask<MailAndNoticeTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshMailSecond());
		TimeTaskManager.getInstance().addTask<ScrollMsgTimeTask>(AutoRefreshConfigData.GetInstance().GetAutoRefreshScrollMsgSecond());
		
		Waiting.ShowWaiting ();
	}
	
	void onNetworkResponse (TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		if (errorType == 0)
		{
			// Every reply hides the waiting indicator, and an error reply does nothing else.
			Waiting.HideWaiting ();
			
			if (  msg.head.code == 221602)
			{
				CollectPlantsResp collectPlantsResp = (CollectPlantsResp)msg.message;
				// On success, the init request is sent before the shared candidate list is
				// dropped, and this screen keeps its own reference in m_plantList.
				if (collectPlantsResp.errorCode == 0)
				{
					JNIHelper.getInstance().GetValidatedUser(1);
					JNIHelper.getInstance().LogEvent( UMengEventConfig.EVENT_CHOOSE_PET,UMengEventConfig.EVENT_LABEL );
					EnterGame ();
					ServerChoosePlantInfo.destroy();
				}
				else
				{
					Toast.showToast(collectPlantsResp.errorMessage,ToastConfig.ToastShowLength.longLen);
				}
			}
			else if (  msg.head.code == 221607)
			{
				// The two init reply codes pass their payloads to CommonFunc to be stored.
				GetPlayerGameInitialInfoResp getMsgResp = (GetPlayerGameInitialInfoResp)msg.message;
				CommonFunc.SetGetPlayerGameInitialInfoResp( getMsgResp );
			}
			else if (  msg.head.code == 221165)
			{
				GetPlayerGameInitialAddInfoResp getMsgResp = (GetPlayerGameInitialAddInfoResp)msg.message;
				CommonFunc.SetGetPlayerGameInitialAddInfoResp( getMsgResp );
			}
		}
		else
		{
			Waiting.HideWaiting ();
		}
	}
}
